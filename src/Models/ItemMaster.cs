/*
 * Item master entity linking each item to a department, a category and a transaction type through
 * integer keys, each paired with an optional navigation that EF Core fills when loaded.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace AppOne.Models
{
    public class ItemMaster
    {
        [Key]
        public int ItemMasterId { get; set; }

        [Required]
        [StringLength(100)]
        public string ItemName { get; set; }

        [ForeignKey("Department")]
        [Required]
        public int DepartmentCode { get; set; }
        public Department? Department { get; set; }

        [ForeignKey("ItemCategory")]
        [Required]
        public int ItemCategoryId { get; set; }
        public ItemCategory? ItemCategory { get; set; }

        public int? Quantity { get; set; }

        /// <summary>
        /// A null Rate passes validation, since Range skips null values.
        /// </summary>
        [Range(0, double.MaxValue, ErrorMessage = "Rate must be a non-negative value")]
        public decimal? Rate { get; set; }

        public decimal? MinimumOrderQuantity { get; set; }

        /// <summary>
        /// A non-nullable int key makes this link required under EF Core conventions even without
        /// Required.
        /// </summary>
        [ForeignKey("TransactionType")]
        public int TransactionTypeId { get; set; }
        public TransactionType? TransactionType { get; set; }
    }
}
