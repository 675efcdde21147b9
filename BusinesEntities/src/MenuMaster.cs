namespace BusinesEntities
{
    /// <summary>
    /// A menu entry of a role (User_Roll holds the role name). Rows go to the client as they are.
    /// </summary>
    public class MenuMaster
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int Id { get; set; }
        public string User_Roll { get; set; }
        public int BranchId { get; set; }
        public string UserId { get; set; }
    }
}
