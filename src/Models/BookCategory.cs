/*
 * Book category entity stored in BookCategories. Its Required attributes are checked by MVC model
 * binding and again by EF when changes are saved.
 */
using System.ComponentModel.DataAnnotations;
using System;

namespace FirstTry.Models
{
    [MetadataType(typeof(BookCategory))]
    public class BookCategory
    {
        [Required]
        public int CategoryId { get; set; }

        [Required]
        public string Writer { get; set; }

        [Required]
        public string Publisher { get; set; }

        [Required]
        public Nullable<double> Price { get; set; }

        [Required]
        public string Edition { get; set; }

        [Required]
        public string Name { get; set; }


    }
}
