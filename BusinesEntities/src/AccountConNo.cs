namespace BusinesEntities
{
    /// <summary>
    /// Table AccountConNo (named in ApplicationDbContext). No code reads its columns.
    /// </summary>
    public class AccountConNo
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int Id { get; set; }
    }
}
