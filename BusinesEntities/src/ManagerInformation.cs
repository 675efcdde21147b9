namespace BusinesEntities
{
    /// <summary>
    /// The manager a user belongs to.
    /// </summary>
    public class ManagerInformation
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
