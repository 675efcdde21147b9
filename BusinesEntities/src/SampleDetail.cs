/*
 * One item line of a sample, carrying a SampleNo field of the same int type as Sample's, a tag
 * number, an item id string and a sample date. ReturnDate stays null until set. The Stock object
 * is NotMapped and is not stored with the row.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace BusinesEntities
{
    public class SampleDetail
    {
        [Key]
        public long Id { get; set; }
        public int SampleNo { get; set; }
        public string SItemId { get; set; }

        public string TagNo { get; set; }
        public DateTime SampleDate { get; set; }
        public DateTime? ReturnDate { get; set; }
        public string Status { get; set; }
        public int BranchId { get; set; }
        public string UserId { get; set; }

        [NotMapped]
        public virtual Stock Stock { get; set; }
    }
}
