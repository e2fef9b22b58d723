/*
 * Department entity keyed by DepartmentId with a required name of at most 100 characters;
 * ItemMasters lists the items whose DepartmentCode points here.
 */
using AppOne.Data;
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace AppOne.Models
{
    public class Department
    {
        [Key]
        public int DepartmentId { get; set; }

        [Required]
        [StringLength(100)]
        public string DepartmentName { get; set; }

        [StringLength(100)]
        public string? OrganizationName { get; set; }

        [StringLength(100)]
        public string DependentOrganizationName { get; set; }

        [StringLength(100)]
        public string DependentDepartment { get; set; }

        /// <summary>
        /// Filled by EF Core only when loaded, e.g. with Include.
        /// </summary>
        public ICollection<Item> ItemMasters { get; set; }

        public static Task<List<Department>> GetAsync() => Context.Query(db => db.Departments.ToListAsync());
    }
}
