/*
 * Saving contract for book categories, implemented by Category.
 */
namespace FirstTry.Models
{
    public interface ICategory
    {
        void save(BookCategory c);
    }
}
