using LoginContext.Helper;
using MySqlConnector;
using Polly.CircuitBreaker;
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;

// Calls the service that ./start serves.
public class JobTests
{
    /// <summary>
    /// The login, throttling and Swagger tests all go through this client.
    /// </summary>
    private readonly HttpClient service = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:8080/") };

    private async Task<string> Login(string username, string password)
    {
        var form = new MultipartFormDataContent { { new StringContent(username), "Username" }, { new StringContent(password), "Password" } };
        // The raw body is returned, so a refused login shows up as the JSON text null.
        return await (await service.PostAsync("api/login/user", form)).Content.ReadAsStringAsync();
    }

    [Fact]
    public async Task LoginAnswersTheUserForItsPassword()
    {
        using (var connection = new MySqlConnection(ConfigurationManager.ConnectionStrings["LoginContext"].ConnectionString))
        {
            // HashKey is set to the username, so the stored hash is SHA-256 of the password
            // followed by the username. RoleId becomes 6 from an Id of 5.
            var sql = new MySqlCommand("INSERT INTO Users (EmployeeId, RoleId, Username, HashKey, Password) VALUES (@Id, @Id + 1, @Username, @Username, SHA2(CONCAT(@Password, @Username), 256))", connection);
            sql.Parameters.AddWithValue("@Id", 5);
            sql.Parameters.AddWithValue("@Username", "Zoë Test");
            sql.Parameters.AddWithValue("@Password", "pässwört 1");
            connection.Open();
            sql.ExecuteNonQuery();
            try
            {
                // Id is only checked to be a number, since the table assigns it. A password
                // missing its last character must not log in.
                Assert.Matches("^{\"Id\":\\d+,\"EmployeeId\":5,\"RoleId\":6,\"Username\":\"Zoë Test\"}$", await Login("Zoë Test", "pässwört 1"));
                Assert.Equal("null", await Login("Zoë Test", "pässwört"));
            }
            finally
            {
                // The test user is removed even when an assertion fails.
                sql.CommandText = "DELETE FROM Users WHERE Username = @Username";
                sql.ExecuteNonQuery();
            }
        }
    }

    [Fact]
    public void AFailedCallOpensTheBreakerAndNotificationsAreLoggedApart()
    {
        string run = Guid.NewGuid().ToString();
        // One failure opens the shared breaker: this call rethrows the timeout, and the next call
        // is refused without running. Reset then closes the breaker for later calls.
        Assert.Throws<TimeoutException>(() => AllPolicy.breaker.Execute(() => throw new TimeoutException(run)));
        Assert.Throws<BrokenCircuitException>(() => AllPolicy.breaker.Execute(() => 0));
        AllPolicy.breaker.Reset();
        Logger.NotificationError("mail " + run);
        // Both files are named by today's date, as Log_dd_MM_yyyy.txt and
        // Notification_dd_MM_yyyy.txt. The general log must hold the run id from the breaker
        // exception, and the notification text may appear only in the Notification file.
        string today = DateTime.Now.ToString("_dd_MM_yyyy") + ".txt", log = File.ReadAllText("Logs/Log" + today);
        Assert.Contains(run + ":00:00:05", log);
        Assert.DoesNotContain("mail " + run, log);
        Assert.Contains("mail " + run, File.ReadAllText("Logs/Notification" + today));
    }

    [Fact]
    public async Task RequestsPastTheLimitAnswer429()
    {
        // A new path each run. Of 25 calls in a row, the second must pass and at least one must be
        // refused.
        string endpoint = "api/" + Guid.NewGuid();
        var codes = new HttpStatusCode[25];
        for (int i = 0; i < 25; i++)
            codes[i] = (await service.GetAsync(endpoint)).StatusCode;
        Assert.NotEqual((HttpStatusCode)429, codes[1]);
        Assert.Contains((HttpStatusCode)429, codes);
        // After the burst on the other path, login still answers, giving null for empty
        // credentials.
        for (int i = 0; i < 5; i++)
            Assert.Equal("null", await Login("", ""));
    }

    [Fact]
    public async Task SwaggerConfigRunsAtStart()
    {
        // The document must show the version and title set at start, and an operationId for the
        // login action built from its controller and action names.
        Assert.Contains("\"info\":{\"version\":\"v1\",\"title\":\"LoginContext\"},\"paths\":{\"/api/login/user\":{\"post\":{\"operationId\":\"Login_UserLogin\"", await service.GetStringAsync("swagger/docs/v1"));
    }
}
