/*
 * Account head keyed by HeadAccountId; its HeadCode number is also carried by ParentAccount and
 * ParentAccount1.
 */
namespace BusinesEntities
{
    public class HeadAccount
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int HeadAccountId { get; set; }
        public int HeadCode { get; set; }
        public string HeadName { get; set; }
    }
}
