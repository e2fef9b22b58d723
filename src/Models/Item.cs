/*
 * Item master entity linking each item to a department, a category and a transaction type through
 * integer keys, each paired with an optional navigation that EF Core fills when loaded.
 */
using AppOne.Data;
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace AppOne.Models
{
    public class Item
    {
        [Key]
        public int ItemsId { get; set; }

        [Required]
        [StringLength(100)]
        public string ItemName { get; set; }

        [ForeignKey("Department")]
        [Required]
        public int DepartmentCode { get; set; }
        public Department? Department { get; set; }

        [ForeignKey("Category")]
        [Required]
        public int ItemCategoryId { get; set; }
        public Category? Category { get; set; }

        public int? Quantity { get; set; }

        /// <summary>
        /// A null ItemRate passes validation, since Range skips null values.
        /// </summary>
        [Range(0, double.MaxValue, ErrorMessage = "Rate must be a non-negative value")]
        public decimal? ItemRate { get; set; }

        public decimal? MinimumOrderQuantity { get; set; }

        [StringLength(20)]
        public string? MeasurementUnit { get; set; }

        /// <summary>
        /// A non-nullable int key makes this link required under EF Core conventions even without
        /// Required.
        /// </summary>
        [ForeignKey("TransactionType")]
        public int TransactionTypeId { get; set; }
        public TransactionType? TransactionType { get; set; }

        public static Task<List<Item>> GetAsync() => Context.Query(db => db.Items.ToListAsync());

        public static Task<Item?> GetByIdAsync(int id) => Context.Query(db => db.Items.FindAsync(id).AsTask());
    }
}
