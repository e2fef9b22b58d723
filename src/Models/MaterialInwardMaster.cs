/*
 * Header of a material inward voucher holding prefix, voucher number, date, party, department and
 * transaction type, plus its line items in MaterialInwardDetails. Each detail row points back
 * through MaterialInwardMasterId, so that collection is the inverse side of that key.
 */
using AppOne.Data;
using Microsoft.EntityFrameworkCore;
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
        /// Not required from the form: the Create action assigns it from the transaction type.
        /// </summary>
        [StringLength(10)]
        public string Prefix { get; set; }  // 'D', 'I', 'T', 'R'

        [Required]
        public int VoucherNumber { get; set; }

        [Required]
        public DateOnly Date { get; set; }

        [Required]
        public int Party { get; set; }

        [Required]
        public int DepartmentCode { get; set; }

        // Navigation properties
        [ForeignKey("TransactionTypeId")]
        public TransactionType TransactionType { get; set; }
        [ForeignKey("DepartmentCode")]
        public Department DepartmentCodeNavigation { get; set; }  // Navigation for DepartmentCode
        [ForeignKey("Party")]
        public DependentOrg PartyNavigation { get; set; }
        /// <summary>
        /// Null until the details are loaded, e.g. with Include.
        /// </summary>
        public ICollection<MaterialInwardDetail> MaterialInwardDetails { get; set; }

        public static Task<List<MaterialInwardMaster>> GetAsync() => Context.Query(db => db.MaterialInwardMasters
            .Include(m => m.PartyNavigation).Include(m => m.DepartmentCodeNavigation).Include(m => m.TransactionType)
            .ToListAsync());

        public static Task<MaterialInwardMaster?> GetByIdAsync(int id) => Context.Query(db => db.MaterialInwardMasters
            .Include(m => m.MaterialInwardDetails).ThenInclude(d => d.Items)
            .Include(m => m.MaterialInwardDetails).ThenInclude(d => d.ItemCategory)
            .FirstOrDefaultAsync(m => m.MaterialInwardMasterId == id));

        public Task InsertAsync() => Context.Save(this, EntityState.Added);

        public Task UpdateAsync() => Context.Save(this, EntityState.Modified);

        public Task DeleteAsync() => Context.Save(this, EntityState.Deleted);
    }
}
