namespace BusinesEntities
{
    /// <summary>
    /// Table DefulatTbls. No code reads its columns.
    /// </summary>
    public class DefulatTbl
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int Id { get; set; }
    }
}
