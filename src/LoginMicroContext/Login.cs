/*
 * Checks a username and password against the Users table, in the database that the LoginContext
 * connection string names. The salting and hashing happen inside MySQL. A matching row becomes an
 * AuthenticatedUser.
 */
using LoginMicroContext.Model;
using MySqlConnector;
using System.Configuration;

namespace LoginMicroContext
{
    public class Login
    {
        // The live user whose Password is the SHA-256 of Password and its HashKey, else null.
        public static AuthenticatedUser UserLogin(string Username, string Password)
        {
            using (var connection = new MySqlConnection(ConfigurationManager.ConnectionStrings["LoginContext"].ConnectionString))
            using (var command = new MySqlCommand("SELECT Id, EmployeeId, RoleId, Username FROM Users WHERE Username = @Username AND Password = SHA2(CONCAT(@Password, HashKey), 256) AND NOT IsDeleted", connection))
            {
                command.Parameters.AddWithValue("@Username", Username);
                command.Parameters.AddWithValue("@Password", Password);
                connection.Open();
                var reader = command.ExecuteReader();
                // Only the first row is read, and the query has no ORDER BY. If several undeleted
                // rows share the username and hash, which one comes back is up to the database.
                return reader.Read() ? new AuthenticatedUser { Id = reader.GetInt64(0), EmployeeId = reader.GetInt64(1), RoleId = reader.GetInt64(2), Username = reader.GetString(3) } : null;
            }
        }
    }
}
