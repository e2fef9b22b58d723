/*
 * One row of the stock-wise report: a stored item line with its voucher, names and quantities.
 */
namespace AppOne.Models
{
    public class StockWiseReportItem
    {
        public int SeqNo { get; set; }
        public string VchNo { get; set; }
        public string DependentOrganizationName { get; set; }
        public string DepartmentName { get; set; }
        public string TransactionType { get; set; }
        public string CategoryName { get; set; }
        public string ItemNameFull { get; set; }
        public string MeasureName { get; set; }
        public decimal OpeningBalance { get; set; }
        public decimal InwardQty { get; set; }
        public decimal OutwardQty { get; set; }
        public decimal ConsumptionQty { get; set; }
        public decimal Rate { get; set; }
    }
}
