/*
 * Line item of a material inward voucher: each row belongs to one MaterialInwardMaster through
 * MaterialInwardMasterId and names a category, item and department by key. Every ForeignKey
 * attribute names its scalar key, so EF Core uses those ints as the relationship columns.
 */
using AppOne.Data;
using Microsoft.EntityFrameworkCore;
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
        public int ItemsId { get; set; }

        /// <summary>
        /// Quantity and RateOfUnit are nullable decimals and Amount a double, unlike the int and
        /// decimal used in MaterialInventory, so values moved between the two need conversion.
        /// </summary>
        [Required]
        public decimal? Quantity { get; set; }

        [Required]
        public decimal? RateOfUnit { get; set; }

        public double Amount { get; set; }

        [Required]
        public int DepartmentCode { get; set; }

        public int Passforsave { get; set; }

       [ForeignKey("MaterialInwardMasterId")]
        public MaterialInwardMaster MaterialInwardMaster { get; set; }

        [ForeignKey("ItemCategoryId")]
        public Category ItemCategory { get; set; }

        [ForeignKey("ItemsId")]
        public Item Items { get; set; }

        [ForeignKey("DepartmentCode")]
        public Department Department { get; set; }

        /// <summary>
        /// Null is allowed; MaxLength caps both the column size and validated input at 50
        /// characters.
        /// </summary>
        [MaxLength(50)]
        public string? UnitOfMeasurement { get; set; } // This maps to the database column

        public static Task<MaterialInwardDetail?> GetByIdAsync(int id) => Context.Query(db => db.MaterialInwardDetails.FindAsync(id).AsTask());

        public Task InsertAsync() => Context.Save(this, EntityState.Added);

        public Task DeleteAsync() => Context.Save(this, EntityState.Deleted);
    }
}
