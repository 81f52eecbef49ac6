/*
 * Plain data for a user account record. UpdatedOn and DeletedOn stay null until set, and IsDeleted
 * is a separate flag beside DeletedOn.
 */
using System;

namespace LoginContext.Model
{
    public class User
    {
        public long Id { get; set; }
        public long EmployeeId { get; set; }
        public long RoleId { get; set; }
        public string Username { get; set; }
        public string HashKey { get; set; }
        public string Password { get; set; }
        public DateTime InsertedOn { get; set; }
        public DateTime? UpdatedOn { get; set; }
        public DateTime? DeletedOn { get; set; }
        public bool IsDeleted { get; set; }
    }
}
