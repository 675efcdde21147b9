namespace BusinesEntities
{
    /// <summary>
    /// Table DeletedStocks. No code reads its columns; deleted tags are logged in StockDeleteLogs.
    /// </summary>
    public class DeletedStock
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int Id { get; set; }
        public int BranchId { get; set; }
    }
}
