/*
 * IGift implementation that saves one GiftVoucher in a new context opened and disposed inside each
 * call.
 */
using System;

namespace FirstTry.Models
{
    public class Gift : IGift
    {
        public void save(GiftVoucher g)
        {
            using (var db = new Database1Entities3())
            {
                try
                {
                    db.GiftVouchers.Add(g);
                    db.SaveChanges();
                }

                catch (System.Data.Entity.Validation.DbEntityValidationException EX)
                {
                    // Every validation message is wrapped in a new InvalidOperationException
                    // around the previous one. With three messages there are three wrappers, and
                    // the last one holds the third message.
                    System.Exception raise = EX;
                    foreach (var validationErrors in EX.EntityValidationErrors)
                    {
                        foreach (var validationError in validationErrors.ValidationErrors)
                        {
                            string error = string.Format("{0}:{1}", validationErrors.Entry.Entity.ToString(),
                              validationError.ErrorMessage);
                            raise = new System.InvalidOperationException(error, raise);
                        }
                    }
                    throw raise;
                }
            }
        }
    }
}
