namespace BusinesEntities
{
    /// <summary>
    /// A sub item attached to a stock tag: SubItemName holds the tag number it belongs to.
    /// </summary>
    public class SubItem
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int SubItemId { get; set; }
        public int ItemId { get; set; }
        public string SubItemName { get; set; }
    }
}
