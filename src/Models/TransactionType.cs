/*
 * Lookup of transaction kinds, each with a required code, name and a single-character sign.
 */
using AppOne.Data;
using Microsoft.EntityFrameworkCore;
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

        public static Task<List<TransactionType>> GetAsync() => Context.Query(db => db.TransactionTypes.ToListAsync());

        public static Task<TransactionType?> GetByIdAsync(int id) => Context.Query(db => db.TransactionTypes.FindAsync(id).AsTask());

        public Task InsertAsync() => Context.Save(this, EntityState.Added);

        public Task UpdateAsync() => Context.Save(this, EntityState.Modified);

        public Task DeleteAsync() => Context.Save(this, EntityState.Deleted);
    }

}
