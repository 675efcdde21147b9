namespace BusinesEntities
{
    /// <summary>
    /// A new password for the user with this Id.
    /// </summary>
    public class PasswordChange
    {
        public int Id { get; set; }
        public string Password { get; set; }
    }
}
