/*
 * Branch row keyed by id, holding its name, address, phone number and a deleteStatus flag.
 */
using System.ComponentModel.DataAnnotations;

namespace BusinesEntities
{
    public class Branch
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int id { get; set; }
        public string name { get; set; }
        public string address { get; set; }
        public string phoneNo { get; set; }
        public bool deleteStatus { get; set; }
    }
}
