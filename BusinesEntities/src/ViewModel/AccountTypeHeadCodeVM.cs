namespace BusinesEntities.ViewModel
{
    /// <summary>
    /// An account type with the head account its HeadCode points to.
    /// </summary>
    public class AccountTypeHeadCodeVM
    {
        public HeadAccount HeadAccount { get; set; }
        public AccountType AccountType { get; set; }
    }
}
