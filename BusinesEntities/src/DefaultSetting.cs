namespace BusinesEntities
{
    /// <summary>
    /// Table DefaultSettings. No code reads its columns (settings live in SoftwareSettings).
    /// </summary>
    public class DefaultSetting
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int Id { get; set; }
    }
}
