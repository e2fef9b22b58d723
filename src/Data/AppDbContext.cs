/*
 * The program's one DbContext over the SQLite file named by ConnectionString, with the seed rows
 * (parties, departments, categories, transaction types and items) that no screen creates.
 */
using AppOne.Models;
using Microsoft.EntityFrameworkCore;

namespace AppOne.Data
{
    public class AppDbContext : DbContext
    {
        /// <summary>
        /// Program.cs overwrites this default with the "AppOne" connection string before it builds
        /// a context. Because the field is static, every context in the process reads the same
        /// value.
        /// </summary>
        public static string ConnectionString = "Data Source=appone.db";

        public DbSet<DependentOrg> DependentOrgs { get; set; }
        public DbSet<Department> Departments { get; set; }
        public DbSet<Category> Categories { get; set; }
        public DbSet<Item> Items { get; set; }
        public DbSet<TransactionType> TransactionTypes { get; set; }
        public DbSet<MaterialInwardMaster> MaterialInwardMasters { get; set; }
        public DbSet<MaterialInwardDetail> MaterialInwardDetails { get; set; }

        /// <summary>
        /// Each context reads ConnectionString when it is first configured, so a change to the
        /// field affects only contexts configured after it.
        /// </summary>
        protected override void OnConfiguring(DbContextOptionsBuilder options) => options.UseSqlite(ConnectionString);

        protected override void OnModelCreating(ModelBuilder model)
        {
            // HasData rows carry fixed keys, and EnsureCreated in Program.cs inserts them only
            // when it creates the database. Screens and tests can therefore rely on ids 1 to 3 for
            // parties and departments, and on 1 and 2 for categories and types.
            model.Entity<DependentOrg>().HasData(
                new DependentOrg { DepndentOrgnameId = 1, DependentOrgname = "Central Workshop" },
                new DependentOrg { DepndentOrgnameId = 2, DependentOrgname = "North Depot" },
                new DependentOrg { DepndentOrgnameId = 3, DependentOrgname = "South Depot" });
            model.Entity<Department>().HasData(
                new Department { DepartmentId = 1, DepartmentName = "Stores" },
                new Department { DepartmentId = 2, DepartmentName = "Maintenance" },
                new Department { DepartmentId = 3, DepartmentName = "Production" });
            model.Entity<Category>().HasData(
                new Category { CategoryId = 1, CategoryName = "Stationery" },
                new Category { CategoryId = 2, CategoryName = "Hardware" });
            // The operator is stored as the text "+" or "-". Items and vouchers point at these
            // rows by TransactionTypeId.
            model.Entity<TransactionType>().HasData(
                new TransactionType { TransactionTypeId = 1, TransactionTypeCode = "R", TransactionTypeName = "Receipt", Operator = "+" },
                new TransactionType { TransactionTypeId = 2, TransactionTypeCode = "I", TransactionTypeName = "Issue", Operator = "-" });
            // Each item's DepartmentCode, ItemCategoryId and TransactionTypeId refer to the seed
            // keys above. For example, item 4, Copper Wire, sits in department 2 Maintenance,
            // category 2 Hardware and type 2 Issue, and ItemRate is the rate a voucher line can
            // fall back on.
            model.Entity<Item>().HasData(
                new Item { ItemsId = 1, ItemName = "A4 Paper Ream", DepartmentCode = 1, ItemCategoryId = 1, TransactionTypeId = 1, ItemRate = 250m, MeasurementUnit = "Ream" },
                new Item { ItemsId = 2, ItemName = "Ball Pen", DepartmentCode = 1, ItemCategoryId = 1, TransactionTypeId = 1, ItemRate = 12.50m, MeasurementUnit = "Nos" },
                new Item { ItemsId = 3, ItemName = "Hex Bolt M10", DepartmentCode = 2, ItemCategoryId = 2, TransactionTypeId = 1, ItemRate = 8m, MeasurementUnit = "Nos" },
                new Item { ItemsId = 4, ItemName = "Copper Wire", DepartmentCode = 2, ItemCategoryId = 2, TransactionTypeId = 2, ItemRate = 640m, MeasurementUnit = "Kg" });
        }
    }
}
