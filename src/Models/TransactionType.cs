/*
 * Lookup of transaction kinds, each with a required code, name and a single-character sign.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace AppOne.Models
{
    public class TransactionType
    {
        [Key]
        public int TransactionTypeId { get; set; }

        [Required]
        public string TransactionTypeCode { get; set; } // "D", "I", "T", "R"

        [Required]
        public string TransactionTypeName { get; set; }

        /// <summary>
        /// Exactly one character is accepted: "+" or "-" passes, while "-+" fails validation.
        /// </summary>
        [Required]
        [RegularExpression("^[+-]$")]
        public string Operator { get; set; } // "+" or "-"

        public string? Aaonymn { get; set; }
    }

}
