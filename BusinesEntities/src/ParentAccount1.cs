/*
 * Same account fields as ParentAccount without its key, with GroupCode and SubGroupCode as
 * ordinary properties.
 */
namespace BusinesEntities
{
    public class ParentAccount1
    {
        public int HeadCode { get; set; }
        public string GroupCode { get; set; }
        public string SubGroupCode { get; set; }
        public string ParentCode { get; set; }
        public string ParentName { get; set; }
    }
}
