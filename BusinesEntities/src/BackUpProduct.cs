namespace BusinesEntities
{
    /// <summary>
    /// A row of the back-up listing (sp_selectBackupAllRoles). Visib is null when the row has no
    /// visibility set.
    /// </summary>
    public class BackUpProduct
    {
        public int ProdId { get; set; }
        public string Name { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string BrandName { get; set; }
        public int Status { get; set; }
        public bool? Visib { get; set; }
    }
}
