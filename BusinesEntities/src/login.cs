/*
 * Row keyed by Id holding an Email and a Password string.
 */
namespace BusinesEntities
{
    public class login
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int Id { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
    }
}
