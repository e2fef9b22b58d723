/*
 * Drives the material inward screens over HTTP against one AppFactory database shared by the whole
 * class. It covers the voucher list, create, edit and delete, adding and removing lines, the item
 * rate lookup, not-found answers and the error page. Since the test order is not fixed and all
 * tests share one database, each test adds its own vouchers and compares against counts or maxima
 * read just before acting. Form posts go through AppFactory.Post, which takes the antiforgery
 * token from the page named first.
 */
using System.Net;
using AppOne.Models;
using Xunit;

namespace AppOne.Tests
{
    public class MaterialInwardTests : IClassFixture<AppFactory>
    {
        readonly AppFactory app;

        public MaterialInwardTests(AppFactory app) => this.app = app;

        /// <summary>
        /// These are the header fields of a voucher form: type 2 is the seeded Issue type and
        /// department 1 is Stores. An empty party is used to trigger validation.
        /// </summary>
        static Dictionary<string, string> Header(string party) => new()
        {
            ["Date"] = "2026-12-20", ["TransactionTypeId"] = "2", ["Party"] = party, ["DepartmentCode"] = "1"
        };

        /// <summary>
        /// The line posts item 2, Ball Pen (seed rate 12.50), with quantity 5 in category 1 and
        /// department 1. The rate is passed as text so that "0" can be posted.
        /// </summary>
        static Dictionary<string, string> Line(int masterId, string rate) => new()
        {
            ["MaterialInwardMasterId"] = masterId.ToString(), ["DepartmentCode"] = "1", ["ItemCategoryId"] = "1",
            ["ItemsId"] = "2", ["Quantity"] = "5", ["RateOfUnit"] = rate
        };

        [Fact]
        public async Task HomePageListsStoredVoucher()
        {
            // This voucher uses type 1 Receipt, party 3 South Depot and department 2 Maintenance,
            // with no lines; the asserts below look for those names on the list page.
            await AppFactory.Voucher(1, 3, 2);

            var html = await app.Client.GetStringAsync("/");

            Assert.Contains("South Depot", html);
            Assert.Contains("Maintenance", html);
            Assert.Contains("04/03/2026", html);
        }

        [Fact]
        public async Task CreateNumbersPastTheHighestTakesTheTypeCodeAndOpensEdit()
        {
            var form = await app.Client.GetStringAsync("/MaterialInward/Create");
            // Type options show the type code, so option 2 reads I, while party and department
            // options show names.
            Assert.Contains("<option value=\"2\">I</option>", form);
            Assert.Contains("<option value=\"2\">North Depot</option>", form);
            Assert.Contains("<option value=\"2\">Maintenance</option>", form);
            await AppFactory.Voucher(1, 1, 1);
            // Other tests may already have stored vouchers, so the highest number is read now
            // rather than assumed to be 50.
            var highest = (await MaterialInwardMaster.GetAsync()).Max(m => m.VoucherNumber);

            var response = await app.Post("/MaterialInward/Create", "/MaterialInward/Create", Header("2"));

            Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
            // Location has the form /MaterialInward/Edit/{id}, so its last segment is the new
            // voucher's id.
            var id = int.Parse(response.Headers.Location!.ToString().Split('/').Last());
            var created = await MaterialInwardMaster.GetByIdAsync(id);
            // For example, if the highest stored number is 50, the new voucher must be 51, and its
            // prefix must be the code of type 2, "I".
            Assert.Equal(highest + 1, created!.VoucherNumber);
            Assert.Equal("I", created.Prefix);
            Assert.Equal("/MaterialInward/Edit/" + id, response.Headers.Location.ToString());
        }

        [Fact]
        public async Task CreateWithoutPartyRedisplaysWithMessageAndChoices()
        {
            var count = (await MaterialInwardMaster.GetAsync()).Count;

            // A missing party must return the form with status 200, a message beside Party and the
            // party list refilled, and no row may be added.
            var response = await app.Post("/MaterialInward/Create", "/MaterialInward/Create", Header(""));
            var html = await response.Content.ReadAsStringAsync();

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Contains("field-validation-error\" data-valmsg-for=\"Party\"", html);
            Assert.Contains("North Depot", html);
            Assert.Equal(count, (await MaterialInwardMaster.GetAsync()).Count);
        }

        [Fact]
        public async Task EditSavesHeaderAndKeepsNumberAndPrefix()
        {
            var voucher = await AppFactory.Voucher(1, 1, 1);
            // Party 3 and type 2 replace the voucher's party 1 and type 1, while number 50 and
            // prefix T are posted back unchanged.
            var fields = Header("3");
            fields["MaterialInwardMasterId"] = voucher.MaterialInwardMasterId.ToString();
            fields["VoucherNumber"] = "50";
            fields["Prefix"] = "T";

            var page = "/MaterialInward/Edit/" + voucher.MaterialInwardMasterId;
            var response = await app.Post(page, page, fields);

            Assert.Equal("/", response.Headers.Location!.ToString());
            var saved = await MaterialInwardMaster.GetByIdAsync(voucher.MaterialInwardMasterId);
            Assert.Equal((3, 2, 50, "T", new DateOnly(2026, 12, 20)), (saved!.Party, saved.TransactionTypeId, saved.VoucherNumber, saved.Prefix, saved.Date));
        }

        [Fact]
        public async Task AddDetailFillsRateFromItemOnlyWhenPostedAsZero()
        {
            var voucher = await AppFactory.Voucher(1, 1, 1);
            var page = "/MaterialInward/Edit/" + voucher.MaterialInwardMasterId;

            // A rate of "0" is expected to be replaced by the item's own rate, while "9" is
            // expected to be kept as posted. Each add redirects back to the voucher's edit page.
            var response = await app.Post(page, "/MaterialInward/AddDetail", Line(voucher.MaterialInwardMasterId, "0"));
            await app.Post(page, "/MaterialInward/AddDetail", Line(voucher.MaterialInwardMasterId, "9"));

            Assert.Equal(page, response.Headers.Location!.ToString());
            var rates = (await MaterialInwardMaster.GetByIdAsync(voucher.MaterialInwardMasterId))!.MaterialInwardDetails.Select(d => d.RateOfUnit).Order();
            // Ordering sorts the rates ascending, so 9 comes before Ball Pen's 12.50.
            Assert.Equal(new decimal?[] { 9m, 12.50m }, rates);
            Assert.Contains("Ball Pen", await app.Client.GetStringAsync(page));
        }

        [Fact]
        public async Task AddDetailRefusesMasterIdZero()
        {
            // No voucher page exists for id 0, so the token is taken from the Create page, and the
            // add must be refused with 400.
            var response = await app.Post("/MaterialInward/Create", "/MaterialInward/AddDetail", Line(0, "3"));

            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
        }

        [Fact]
        public async Task GetItemRateAnswersItemRateOrZero()
        {
            // Item 2's seeded rate of 12.50 is expected to serialise as 12.5, while an unknown
            // item answers a rate of 0 instead of an error.
            Assert.Equal("{\"rate\":12.5}", await app.Client.GetStringAsync("/MaterialInward/GetItemRate?itemId=2"));
            Assert.Equal("{\"rate\":0}", await app.Client.GetStringAsync("/MaterialInward/GetItemRate?itemId=999"));
        }

        [Fact]
        public async Task DeleteDetailRemovesLineAndReturnsToEdit()
        {
            // The voucher gets two lines, for items 2 and 3, so deleting item 2's line must leave
            // only item 3's.
            var voucher = await AppFactory.Voucher(1, 1, 1, (2, 1, 4m), (3, 2, 6m));
            var id = voucher.MaterialInwardMasterId;
            var lineId = (await MaterialInwardMaster.GetByIdAsync(id))!.MaterialInwardDetails.First(d => d.ItemsId == 2).MaterialInwardDetailId;
            var page = "/MaterialInward/Edit/" + voucher.MaterialInwardMasterId;

            var response = await app.Post(page, "/MaterialInward/DeleteDetail/" + lineId, new());

            Assert.Equal(page, response.Headers.Location!.ToString());
            Assert.Equal(new[] { 3 }, (await MaterialInwardMaster.GetByIdAsync(id))!.MaterialInwardDetails.Select(d => d.ItemsId));
        }

        [Fact]
        public async Task DeleteAfterConfirmationRemovesVoucherWithLinesOfTheSameItem()
        {
            var voucher = await AppFactory.Voucher(1, 1, 1, (2, 1, 4m), (2, 1, 6m));
            var page = "/MaterialInward/Delete/" + voucher.MaterialInwardMasterId;

            // The post carries no fields except the antiforgery token that Post adds.
            var response = await app.Post(page, page, new());

            Assert.Equal("/", response.Headers.Location!.ToString());
            Assert.Null(await MaterialInwardMaster.GetByIdAsync(voucher.MaterialInwardMasterId));
            // Context.MaterialInwardDetails queries a fresh context, so it sees only what the
            // delete committed, including the cascade of both lines.
            Assert.DoesNotContain(AppOne.Data.Context.MaterialInwardDetails, d => d.MaterialInwardMasterId == voucher.MaterialInwardMasterId);
        }

        [Theory]
        [InlineData("/MaterialInward/Edit")]
        [InlineData("/MaterialInward/Edit/999")]
        [InlineData("/MaterialInward/Delete")]
        [InlineData("/MaterialInward/Delete/999")]
        public async Task MissingVoucherIsNotFound(string url)
        {
            // A missing id and an unknown id must both answer 404.
            Assert.Equal(HttpStatusCode.NotFound, (await app.Client.GetAsync(url)).StatusCode);
        }

        [Fact]
        public async Task FailedActionShowsErrorPageWithRequestId()
        {
            var fields = Header("1");
            fields["MaterialInwardMasterId"] = "999";

            // Editing a voucher that does not exist is expected to fail with 500, and the
            // Production exception handler turns that into the Error view showing a request id.
            var response = await app.Post("/MaterialInward/Create", "/MaterialInward/Edit/999", fields);

            Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
            Assert.Contains("Request ID:", await response.Content.ReadAsStringAsync());
        }
    }
}
