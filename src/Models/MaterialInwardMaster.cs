/*
 * Header of a material inward voucher holding prefix, voucher number, date, party, department and
 * transaction type, plus its line items in MaterialInwardDetails. Each detail row points back
 * through MaterialInwardMasterId, so that collection is the inverse side of that key.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema; // Ensure this is included for ForeignKey

namespace AppOne.Models
{
    public class MaterialInwardMaster
    {
        [Key]
        public int MaterialInwardMasterId { get; set; }

        [Required]
        public int UserId { get; set; }

        [Required]
        public int TransactionTypeId { get; set; }

        /// <summary>
        /// Required also rejects empty or whitespace-only strings during model validation.
        /// </summary>
        [Required]
        [StringLength(10)]
        public string Prefix { get; set; }  // 'D', 'I', 'T', 'R'

        [Required]
        [StringLength(50)]
        public string VoucherNumber { get; set; }

        [Required]
        public DateTime Date { get; set; }

        [Required]
        [StringLength(100)]
        public string Party { get; set; }

        [Required]
        public int DepartmentCode { get; set; }

        // Navigation properties
        [ForeignKey("TransactionTypeId")]
        public TransactionType TransactionType { get; set; }
        [ForeignKey("DepartmentCode")]
        public Department Department { get; set; }  // Navigation for DepartmentCode
        /// <summary>
        /// Null until the details are loaded, e.g. with Include.
        /// </summary>
        public ICollection<MaterialInwardDetail> MaterialInwardDetails { get; set; }
    }
}
