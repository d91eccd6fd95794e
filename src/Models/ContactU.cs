/*
 * Holds one contact message: a name, email, phone and text, keyed by Id.
 */
namespace FirstTry.Models
{
    public class ContactU
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string Text { get; set; }
    }
}
