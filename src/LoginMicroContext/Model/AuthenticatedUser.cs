/*
 * Holds the Users fields that Login.UserLogin returns for a successful login.
 */
namespace LoginMicroContext.Model
{
    public class AuthenticatedUser
    {
        public long Id { get; set; }
        public long EmployeeId { get; set; }
        public long RoleId { get; set; }
        public string Username { get; set; }
    }
}
