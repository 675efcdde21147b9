/*
 * Plain shop record keyed by ShopId, with a name and a creation time.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace BusinesEntities
{
    public class Shop
    {
        [Key]
        public int ShopId { get; set; }
        public string ShopName { get; set; }
        public DateTime Createdon { get; set; }
    }
}
