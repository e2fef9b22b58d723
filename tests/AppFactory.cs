/*
 * Hosts the real program in memory for tests in the Production environment, with each factory
 * instance on its own temporary SQLite file. It exposes a client that leaves redirects unfollowed,
 * a form post that behaves like a browser's, and a helper that stores a voucher and its lines
 * directly through the models. Disposing the factory clears the SQLite pools and deletes the file.
 */
using System.Text.RegularExpressions;
using AppOne.Models;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Data.Sqlite;
using Xunit;

// The program keeps its connection string in a static, so the test classes run one at a time,
// each on the real program with its own temporary database.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AppOne.Tests
{
    public class AppFactory : WebApplicationFactory<Program>
    {
        /// <summary>
        /// A new GUID for each instance keeps every fixture's database file apart from the others.
        /// </summary>
        readonly string database = Path.Combine(Path.GetTempPath(), $"appone-test-{Guid.NewGuid():N}.db");

        public HttpClient Client { get; }

        public AppFactory()
        {
            // Creating the client starts the host, so Program.cs sets the connection string and
            // creates the database here, before any test runs. Redirects stay unfollowed so tests
            // can check status codes and Location headers.
            Client = CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
        }

        protected override void ConfigureWebHost(IWebHostBuilder builder)
        {
            // Outside Development the program installs the exception handler, so a failing action
            // renders /Home/Error instead of the developer page.
            builder.UseEnvironment("Production");
            // Program.cs reads this setting through GetConnectionString("AppOne").
            builder.UseSetting("ConnectionStrings:AppOne", $"Data Source={database}");
        }

        /// <summary>Posts a form the way a browser does: the antiforgery token is read from the form's page.</summary>
        public async Task<HttpResponseMessage> Post(string formPage, string action, Dictionary<string, string> fields)
        {
            var html = await Client.GetStringAsync(formPage);
            fields["__RequestVerificationToken"] = Regex.Match(html, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;
            return await Client.PostAsync(action, new FormUrlEncodedContent(fields));
        }

        public static async Task<MaterialInwardMaster> Voucher(int type, int party, int department, params (int item, int category, decimal quantity)[] lines)
        {
            // Every helper voucher gets prefix T, number 50 and one fixed date, which tests look
            // for as "50" and "04/03/2026".
            var voucher = new MaterialInwardMaster { TransactionTypeId = type, Party = party, DepartmentCode = department, Prefix = "T", VoucherNumber = 50, Date = new DateOnly(2026, 3, 4) };
            await voucher.InsertAsync();
            foreach (var (item, category, quantity) in lines)
            {
                // The master is inserted first so its generated id is known here. Each line takes
                // the voucher's department and a rate of 1.
                await new MaterialInwardDetail { MaterialInwardMasterId = voucher.MaterialInwardMasterId, ItemsId = item, ItemCategoryId = category, DepartmentCode = department, Quantity = quantity, RateOfUnit = 1m }.InsertAsync();
            }
            return voucher;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Pooled SQLite connections can hold the file open, so the pools are cleared before
            // File.Delete runs.
            SqliteConnection.ClearAllPools();
            File.Delete(database);
        }
    }
}
