/*
 * Gift voucher entity. Its required fields are checked during model binding and by EF on save.
 */
using System.ComponentModel.DataAnnotations;

namespace FirstTry.Models
{
    [MetadataType(typeof(GiftVoucher))]
    public class GiftVoucher
    {
        public int Id { get; set; }

        [Required(ErrorMessage="Book Name is required")]
        public string BookName { get; set; }

        [Required]
        public string RecepientAddress { get; set; }

        /// <summary>
        /// DataType only hints at rendering and input type. Required is the attribute that rejects
        /// a missing value.
        /// </summary>
        [DataType(DataType.EmailAddress)]
        [Required]
        public string Your_Email { get; set; }
    }
}
