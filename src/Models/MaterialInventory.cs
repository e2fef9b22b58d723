/*
 * Stock record keyed by SrNo that ties a voucher number and date to one department and one item,
 * with an integer quantity and decimal rate and amount.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace AppOne.Models
{
    public class MaterialInventory
    {
        [Key]
        public int SrNo { get; set; }

        [Required]
        public string VoucherNo { get; set; }

        [Required]
        public DateTime Date { get; set; }

        [Required]
        public int DepartmentCode { get; set; }

        /// <summary>
        /// ForeignKey names the DepartmentCode property, so the int and this navigation share one
        /// column.
        /// </summary>
        [ForeignKey("DepartmentCode")]
        public Department Department { get; set; }

        [Required]
        public int ItemMasterId { get; set; }

        [ForeignKey("ItemMasterId")]
        public Item ItemMaster { get; set; }

        [Required]
        public int Quantity { get; set; }

        [Range(0, double.MaxValue, ErrorMessage = "Rate must be a positive number")]
        [Required]
        public decimal Rate { get; set; }
        /// <summary>
        /// No validation; nothing in this class derives it from Quantity and Rate.
        /// </summary>
        public decimal Amount { get; set; }
    }
}
