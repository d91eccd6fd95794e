/*
 * Saving contract for gift vouchers, implemented by Gift.
 */
namespace FirstTry.Models
{
    public interface IGift
    {
        void save(GiftVoucher gv);
    }
}
