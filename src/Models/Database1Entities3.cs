/*
 * Entity Framework context for the application's four entity sets. It reads its connection from
 * the configuration entry Database1Entities3.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace FirstTry.Models
{
    public class Database1Entities3 : DbContext
    {
        public Database1Entities3()
            : base("name=Database1Entities3")
        {
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // The model comes from EDMX metadata named in the connection string. If EF ever tries
            // to build it code-first, this throws instead.
            throw new UnintentionalCodeFirstException();
        }
    
        public DbSet<ContactU> ContactUs {get;set;}
        public DbSet<RegUser> RegUsers {get;set;}
        public DbSet<GiftVoucher> GiftVouchers {get;set;}
        public DbSet<BookCategory> BookCategories {get;set;}
    }
}
