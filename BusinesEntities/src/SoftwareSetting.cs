using System.ComponentModel.DataAnnotations;

namespace BusinesEntities
{
  /// <summary>
  /// A plain setting row with free-form settingDetail text.
  /// </summary>
  public  class SoftwareSetting
    {
      /// <summary>
      /// The attribute marks the primary key.
      /// </summary>
      [Key]
      public int Id { get; set; }
      public string settingDetail { get; set; }
      public int BranchId { get; set; }
      public string UserId { get; set; }
    }
}
