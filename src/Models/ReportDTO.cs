/*
 * Flat report row with organization, department, transaction type, category and item names beside
 * quantity, average rate and total amount per item. Quantity is an int and money values are
 * decimal; nothing here computes the average or the total.
 */
namespace AppOne.Models
{
    public class ReportDTO
    {
        public string OrganizationName { get; set; }  // Organization Name
        public string DepartmentName { get; set; }    // Department Name
        public string DependentOrganizationName { get; set; }  // Dependent Organization Name
        public string TransactionTypeName { get; set; }  // Transaction Type Name
        public string CategoryName { get; set; }  // Category Name
        public string ItemName { get; set; }  // Item Name
        public int Quantity { get; set; }  // Quantity of the item
        public decimal AverageRate { get; set; }  // Average rate of the item
        public decimal TotalAmount { get; set; }  // Total amount for the item
        public string Operator { get; set; }  // Operator (e.g., + or -)
    }
}
