namespace BusinesEntities
{
    /// <summary>
    /// Table TypeMasters (RateMaster.TypeMaster). No code reads its columns.
    /// </summary>
    public class TypeMaster
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int TypeMasterId { get; set; }
    }
}
