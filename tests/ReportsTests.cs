/*
 * Checks the report page against a database holding exactly two vouchers, reading rows out of the
 * rendered HTML. Because the vouchers are stored before any test in the class runs and no test
 * here writes, row counts and order can be asserted exactly.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace AppOne.Tests
{
    /// <summary>
    /// North Depot / Stores / Receipt, and Central Workshop / Maintenance / Issue, each with a
    /// stationery and a hardware line.
    /// </summary>
    public class ReportData : AppFactory
    {
        public ReportData()
        {
            // A constructor cannot await, so each insert is waited on synchronously. The helper
            // numbers both vouchers 50.
            Voucher(1, 2, 1, (3, 2, 7m), (2, 1, 5m)).GetAwaiter().GetResult();
            Voucher(2, 1, 2, (4, 2, 2m), (1, 1, 1m)).GetAwaiter().GetResult();
        }
    }

    public class ReportsTests : IClassFixture<ReportData>
    {
        readonly ReportData app;

        public ReportsTests(ReportData app) => this.app = app;

        /// <summary>
        /// Each match covers eight consecutive cells of one row, joined with "|" in the order
        /// number, date, organisation, department, type, category, item and unit. The \s* allows
        /// whitespace between the fifth and sixth cells. An empty query loads the unfiltered
        /// report, and the page's error text fails the test at once.
        /// </summary>
        async Task<string[]> Items(string query = "")
        {
            var html = await app.Client.GetStringAsync("/Reports" + query);
            Assert.DoesNotContain("Error loading report data", html);
            return Regex.Matches(html, "<td>([^<]*)</td><td>([^<]*)</td><td>([^<]*)</td><td>([^<]*)</td><td>([^<]*)</td>\\s*<td>([^<]*)</td><td>([^<]*)</td><td>([^<]*)</td>")
                .Select(m => string.Join("|", m.Groups.Values.Skip(1))).ToArray();
        }

        [Fact]
        public async Task ReportListsOneRowPerLineOrderedByOrganisationCategoryItem()
        {
            // Each stored line must give one row. Rows are sorted by organisation, then category,
            // then item, so Central Workshop precedes North Depot and Hardware precedes
            // Stationery.
            Assert.Equal(new[]
            {
                "50|04/03/2026|Central Workshop|Maintenance|Issue|Hardware|Copper Wire|Kg",
                "50|04/03/2026|Central Workshop|Maintenance|Issue|Stationery|A4 Paper Ream|Ream",
                "50|04/03/2026|North Depot|Stores|Receipt|Hardware|Hex Bolt M10|Nos",
                "50|04/03/2026|North Depot|Stores|Receipt|Stationery|Ball Pen|Nos",
            }, await Items());
        }

        [Fact]
        public async Task FiltersNarrowByNameAndPlaceholdersLeaveThemOff()
        {
            Assert.All(await Items("?dependentOrganizationName=North+Depot"), r => Assert.Contains("North Depot", r));
            Assert.Equal(2, (await Items("?dependentOrganizationName=North+Depot")).Length);
            // Index 6 of a split row is the item name.
            Assert.Equal(new[] { "Copper Wire" }, (await Items("?transactionType=Issue&categoryName=Hardware")).Select(r => r.Split('|')[6]));
            Assert.Equal(new[] { "Ball Pen" }, (await Items("?departmentName=Stores&itemName=Ball+Pen")).Select(r => r.Split('|')[6]));
            // An empty organisation and the "-- All ... --" placeholders must each count as no
            // filter, so all four lines come back.
            Assert.Equal(4, (await Items("?dependentOrganizationName=&departmentName=--+All+Departments+--&categoryName=--+All+Categories+--")).Length);
        }
    }
}
