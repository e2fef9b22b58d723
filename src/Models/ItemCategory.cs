/*
 * Item category lookup referenced by ItemMaster and MaterialInwardDetail through ItemCategoryId.
 */
namespace AppOne.Models
{
    public class ItemCategory
    {
        public int ItemCategoryId { get; set; }
        public string? CategoryName { get; set; }
    }
}
