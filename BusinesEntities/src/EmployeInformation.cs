namespace BusinesEntities
{
    /// <summary>
    /// The employee a user belongs to.
    /// </summary>
    public class EmployeInformation
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string LastName { get; set; }
    }
}
