namespace BusinesEntities
{
    /// <summary>
    /// A route a role may open, with its permission text.
    /// </summary>
    public class UserPermission
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int Id { get; set; }
        public string RoleName { get; set; }
        public string Route { get; set; }
        public string Permission { get; set; }
        public int BranchId { get; set; }
        public string UserId { get; set; }
    }
}
