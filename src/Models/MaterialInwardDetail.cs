/*
 * Line item of a material inward voucher: each row belongs to one MaterialInwardMaster through
 * MaterialInwardMasterId and names a category, item and department by key. Every ForeignKey
 * attribute names its scalar key, so EF Core uses those ints as the relationship columns.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace AppOne.Models
{
    public class MaterialInwardDetail
    {
        [Key]
        public int MaterialInwardDetailId { get; set; }

        [Required] // This property is required
        public int MaterialInwardMasterId { get; set; }

        [Required]
        public int UserId { get; set; }

        [Required]
        public int SrNo { get; set; }

        [Required]
        public int ItemCategoryId { get; set; }

        [Required]
        public int ItemMasterId { get; set; }

        /// <summary>
        /// Quantity, Rate and Amount are double here, unlike the int and decimal used in
        /// MaterialInventory, so values moved between the two need conversion.
        /// </summary>
        [Required]
        public double Quantity { get; set; }

        [Required]
        public double Rate { get; set; }

        public double Amount { get; set; }

        [Required]
        public int DepartmentCode { get; set; }

       [ForeignKey("MaterialInwardMasterId")]
        public MaterialInwardMaster MaterialInwardMaster { get; set; }

        [ForeignKey("ItemCategoryId")]
        public ItemCategory ItemCategory { get; set; }

        [ForeignKey("ItemMasterId")]
        public ItemMaster ItemMaster { get; set; }

        [ForeignKey("DepartmentCode")]
        public Department Department { get; set; }

        /// <summary>
        /// Null is allowed; MaxLength caps both the column size and validated input at 50
        /// characters.
        /// </summary>
        [MaxLength(50)]
        public string? UnitOfMeasurement { get; set; } // This maps to the database column
    }
}
