/*
 * Dependent organisation that a material inward voucher names as its party.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using AppOne.Data;

namespace AppOne.Models
{
    public class DependentOrg
    {
        [Key]
        public int DepndentOrgnameId { get; set; }

        [StringLength(100)]
        public string? DependentOrgname { get; set; }

        public static Task<List<DependentOrg>> GetAsync() => Context.Query(db => db.DependentOrgs.ToListAsync());
    }
}
