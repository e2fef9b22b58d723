/*
 * Report row for views with the same names and totals as ReportDTO, but using double for quantity
 * and money and adding a unit of measurement.
 */
namespace AppOne.Models
{
    public class ReportViewModel
    {
        public string OrganizationName { get; set; }
        public string DepartmentName { get; set; }
        public string TransactionTypeName { get; set; }
        public string CategoryName { get; set; }
        public string ItemName { get; set; }

        public string  DependentOrgDependentOrganizationName { get; set; }
        public double Quantity { get; set; }
        public double AverageRate { get; set; }
        public double TotalAmount { get; set; }
        public string Operator { get; set; }

        /// <summary>
        /// Get-only, so object initializers and model binding cannot set it.
        /// </summary>
        public string DependentOrganizationName { get; }

        public string UnitOfMeasurement { get; set; }
    }

}
