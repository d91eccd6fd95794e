/*
 * ICategory implementation that adds a BookCategory to the database inside a short-lived context
 * of its own.
 */
using System;

namespace FirstTry.Models
{
    public class Category : ICategory
    {
        public void save(BookCategory bc)
        {
            // A fresh context for each call, disposed by using, so the save shares no tracked
            // state with any controller's context.
            using (var db = new Database1Entities3())
            {
                try
                {
                    db.BookCategories.Add(bc);
                    db.SaveChanges();
                }

                catch (System.Data.Entity.Validation.DbEntityValidationException EX)
                {
                    // Rethrows every entity validation message as a chain of
                    // InvalidOperationExceptions. Each new exception wraps the previous one, with
                    // the original exception at the bottom, so the messages appear through
                    // InnerException.
                    System.Exception raise = EX;
                    foreach (var validationErrors in EX.EntityValidationErrors)
                    {
                        foreach (var validationError in validationErrors.ValidationErrors)
                        {
                            string error = string.Format("{0}:{1}", validationErrors.Entry.Entity.ToString(),
                              validationError.ErrorMessage);
                            // Raising of exception     
                            raise = new System.InvalidOperationException(error, raise);
                        }
                    }
                    throw raise;
                }
            }
        }
    }
}
