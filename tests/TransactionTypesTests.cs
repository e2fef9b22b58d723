/*
 * Exercises the transaction type screens over HTTP: create, details, edit, delete, validation
 * failures and not-found answers. It also checks that a new type appears in the voucher form and
 * the report filter. All tests share one AppFactory database, so each test stores its own type
 * under a distinct name and finds it again by name, because the database assigns the id. The
 * seeded Receipt and Issue types are only read.
 */
using System.Net;
using AppOne.Models;
using Xunit;

namespace AppOne.Tests
{
    public class TransactionTypesTests : IClassFixture<AppFactory>
    {
        readonly AppFactory app;

        public TransactionTypesTests(AppFactory app) => this.app = app;

        /// <summary>
        /// Only the name and operator vary; the code X and the Aaonymn value XFR are the same for
        /// every post.
        /// </summary>
        static Dictionary<string, string> Fields(string name, string op) => new()
        {
            ["TransactionTypeCode"] = "X", ["TransactionTypeName"] = name, ["Operator"] = op, ["Aaonymn"] = "XFR"
        };

        /// <summary>
        /// Single throws when no type or more than one type has the name, so the names used across
        /// this class must stay distinct.
        /// </summary>
        async Task<TransactionType> Stored(string name) => (await TransactionType.GetAsync()).Single(t => t.TransactionTypeName == name);

        [Fact]
        public async Task CreatedTypeIsListedAndOfferedToVouchersAndReport()
        {
            var response = await app.Post("/TransactionTypes/Create", "/TransactionTypes/Create", Fields("Transfer", "-"));

            Assert.Equal("/TransactionTypes", response.Headers.Location!.ToString());
            Assert.Contains("XFR", await app.Client.GetStringAsync("/TransactionTypes"));
            // The voucher form lists types by their code, while the report filter lists them by
            // name.
            Assert.Contains(">X</option>", await app.Client.GetStringAsync("/MaterialInward/Create"));
            Assert.Contains(">Transfer</option>", await app.Client.GetStringAsync("/Reports"));
        }

        [Fact]
        public async Task DetailsShowsType()
        {
            Assert.Contains("Receipt", await app.Client.GetStringAsync("/TransactionTypes/Details/1"));
        }

        [Fact]
        public async Task EditChangesStoredType()
        {
            // The type is inserted through the model rather than the form, so only the edit path
            // is under test.
            await new TransactionType { TransactionTypeCode = "A", TransactionTypeName = "Adjust", Operator = "+" }.InsertAsync();
            var fields = Fields("Adjustment", "-");
            var id = (await Stored("Adjust")).TransactionTypeId.ToString();
            fields["TransactionTypeId"] = id;

            var response = await app.Post("/TransactionTypes/Edit/" + id, "/TransactionTypes/Edit/" + id, fields);

            Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
            // Finding the type under its new name with operator "-" shows that both the rename and
            // the operator change were stored.
            Assert.Equal("-", (await Stored("Adjustment")).Operator);
        }

        [Fact]
        public async Task DeleteAfterConfirmationRemovesType()
        {
            await new TransactionType { TransactionTypeCode = "S", TransactionTypeName = "Scrap", Operator = "-" }.InsertAsync();
            var page = "/TransactionTypes/Delete/" + (await Stored("Scrap")).TransactionTypeId;

            var response = await app.Post(page, page, new());

            Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
            Assert.DoesNotContain(await TransactionType.GetAsync(), t => t.TransactionTypeName == "Scrap");
        }

        [Theory]
        [InlineData("Wrong operator", "x", "data-valmsg-for=\"Operator\"")]
        [InlineData("", "+", "data-valmsg-for=\"TransactionTypeName\"")]
        public async Task InvalidTypeRedisplaysWithMessageAndIsNotSaved(string name, string op, string message)
        {
            var count = (await TransactionType.GetAsync()).Count;

            var response = await app.Post("/TransactionTypes/Create", "/TransactionTypes/Create", Fields(name, op));

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Contains("field-validation-error\" " + message, await response.Content.ReadAsStringAsync());
            Assert.Equal(count, (await TransactionType.GetAsync()).Count);
        }

        [Theory]
        [InlineData("/TransactionTypes/Details")]
        [InlineData("/TransactionTypes/Details/999")]
        [InlineData("/TransactionTypes/Edit")]
        [InlineData("/TransactionTypes/Edit/999")]
        [InlineData("/TransactionTypes/Delete")]
        [InlineData("/TransactionTypes/Delete/999")]
        public async Task MissingTypeIsNotFound(string url)
        {
            // For details, edit and delete alike, a missing id and an unknown id must both answer
            // 404.
            Assert.Equal(HttpStatusCode.NotFound, (await app.Client.GetAsync(url)).StatusCode);
        }

        [Fact]
        public async Task EditOfVanishedTypeIsNotFound()
        {
            var fields = Fields("Gone", "+");
            fields["TransactionTypeId"] = "999";

            // The token comes from the seeded type 1 edit page. Posting an edit for id 999 must
            // give 404, not the 500 that a voucher edit gives.
            var response = await app.Post("/TransactionTypes/Edit/1", "/TransactionTypes/Edit/999", fields);

            Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
        }
    }
}
