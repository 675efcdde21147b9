namespace BusinesEntities
{
    /// <summary>
    /// A user row as UsersControl reads and writes it through the sp_*Users procedures. Not an
    /// EF entity. EmployeId and ManagerId are null when the user has no employee or manager.
    /// </summary>
    public class User
    {
        public int Id { get; set; }
        public int? EmployeId { get; set; }
        public int? ManagerId { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public int Active { get; set; }
        public int Role { get; set; }
        public EmployeInformation EmployeInf { get; set; }
        public ManagerInformation ManagerInf { get; set; }
    }
}
