namespace BusinesEntities
{
    /// <summary>
    /// The bank and account holder picked for an online payment line (OnlineDetail.BankDetail).
    /// Not an entity.
    /// </summary>
    public class BankDetail
    {
        public Bank Bank { get; set; }
        public BankAccountHolder BankAccountHolder { get; set; }
    }
}
