/*
 * Item category lookup referenced by Item and MaterialInwardDetail through ItemCategoryId.
 */
using AppOne.Data;
using Microsoft.EntityFrameworkCore;

namespace AppOne.Models
{
    public class Category
    {
        public int CategoryId { get; set; }
        public string? CategoryName { get; set; }

        public static Task<List<Category>> GetAsync() => Context.Query(db => db.Categories.ToListAsync());
    }
}
