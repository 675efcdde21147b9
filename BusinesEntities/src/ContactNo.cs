namespace BusinesEntities
{
    /// <summary>
    /// Table ContactNoes. No code reads its columns.
    /// </summary>
    public class ContactNo
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int Id { get; set; }
    }
}
