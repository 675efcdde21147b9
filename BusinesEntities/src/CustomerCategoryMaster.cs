namespace BusinesEntities
{
    /// <summary>
    /// Table CustomerCategoryMasters. No code reads its columns.
    /// </summary>
    public class CustomerCategoryMaster
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int Id { get; set; }
    }
}
