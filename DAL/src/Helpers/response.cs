/*
 * Carries many optional values in one object: a status string, a file name and image path, a tag
 * number, and a set of nullable quantities, weights and amounts.
 */
using BusinesEntities;

namespace DAL.Helpers
{
    public class response
    {
        public string Status { get; set; }
        public string Filename { get; set; }
        public string ImagePath { get; set; }
        /// <summary>
        /// The numeric fields are nullable, so a value that was never set stays null instead of
        /// reading as zero.
        /// </summary>
        public decimal? Weight { get; set; }
        public int? Quantity { get; set; }
        public decimal? GWeight { get; set; }
        public string TagNo { get; set; }
        public decimal? OpCash { get; set; }
        public decimal? OpGold { get; set; }
        public decimal? Bank { get; set; }
        public decimal? BCash { get; set; }
        public decimal? BGold { get; set; }
        public decimal? BOnline { get; set; }
        public decimal? OpOnline { get; set; }
        public decimal? Amount { get; set; }
        public decimal? SBOnline { get; set; }
        public decimal? SOpOnline { get; set; }
        public decimal? SBank { get; set; }

        public decimal? ThirdBOnline { get; set; }
        public decimal? ThirdOpOnline { get; set; }
        public decimal? ThirdBank { get; set; }


    }
}
