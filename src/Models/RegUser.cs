/*
 * Holds one registered user's account fields, card details and a Role, which the tests below set
 * to Admin to allow admin login.
 */
namespace FirstTry.Models
{
    public class RegUser
    {
        public int Id { get; set; }
        public string FullName { get; set; }
        public string Username { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string ConformPassword { get; set; }
        public string CardType { get; set; }
        public string CardNumber { get; set; }
        public string Role { get; set; }
    }
}
