/*
 * Builds the stock report page. It first fills five filter dropdowns with names taken from the
 * catalogue tables. It then queries the stored item lines together with their voucher header,
 * party, department, transaction type, item and category. Every filter matches by name, not by id,
 * and is applied only when a value is given; for the lists that carry a leading placeholder, the
 * value must also not start with "--". Each matching line becomes one report row, ordered by
 * organisation, category and item. The rows and any error text reach the view through ViewData and
 * ViewBag, not through a view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AppOne.Data;
using AppOne.Models;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.EntityFrameworkCore;

namespace AppOne.Controllers
{
    // ReportsController.cs – Controller for the stock-wise report page.
    // All filters are optional.
    public class ReportsController : Controller
    {
        /// <summary>
        /// Parameter names must match the query-string keys sent by the view's filter form; an
        /// absent or blank value leaves that filter off.
        /// </summary>
        public async Task<IActionResult> Index(
            string? dependentOrganizationName,
            string? departmentName,
            string? transactionType,
            string? categoryName,
            string? itemName)
        {
            // ── Load filter dropdown lists ────────────────────────

            // The organisation list gets no placeholder entry, so its filter below is skipped only
            // on a blank value, not on "--".
            ViewData["DependentOrganizationNames"] = new SelectList(
                (await DependentOrg.GetAsync()).Select(o => o.DependentOrgname).Where(p => p != null),
                "Party");

            // Include a blank "-- All --" option for Department
            var departments = (await Department.GetAsync())
                .Select(d => d.DepartmentName)
                .Where(n => n != null)
                .ToList();
            // The placeholder sits at index 0 so it shows first and is the default; its leading
            // "--" is what the filters below use to tell it apart from a real name.
            departments.Insert(0, "-- All Departments --");
            ViewData["DepartmentNames"] = new SelectList(departments, "Department");

            // Include a blank "-- All --" option for Transaction Type
            var transactionTypes = (await TransactionType.GetAsync())
                .Select(t => t.TransactionTypeName)
                .Where(n => n != null)
                .ToList();
            transactionTypes.Insert(0, "-- All Transaction Types --");
            ViewData["TransactionTypes"] = new SelectList(transactionTypes, "TransactionType");

            // Include a blank "-- All --" option for Category
            var categories = (await Category.GetAsync())
                .Select(c => c.CategoryName)
                .Where(n => n != null)
                .ToList();
            categories.Insert(0, "-- All Categories --");
            ViewData["CategoryNames"] = new SelectList(categories, "Category");

            // Include a blank "-- All --" option for Item
            var items = (await Item.GetAsync())
                .Select(i => i.ItemName)
                .Where(n => n != null)
                .ToList();
            items.Insert(0, "-- All Items --");
            ViewData["ItemNames"] = new SelectList(items, "Item");

            // ── Build and populate report table ──────────────────
            try
            {
                // Query the database for stock details
                var query = Context.MaterialInwardDetails
                    .AsNoTracking()
                    .Include(d => d.MaterialInwardMaster).ThenInclude(m => m.PartyNavigation)
                    .Include(d => d.MaterialInwardMaster).ThenInclude(m => m.DepartmentCodeNavigation)
                    .Include(d => d.MaterialInwardMaster).ThenInclude(m => m.TransactionType)
                    .Include(d => d.Items).ThenInclude(i => i.Category)
                    .AsQueryable();

                // Apply filters to query
                if (!string.IsNullOrWhiteSpace(dependentOrganizationName))
                {
                    // Each applied filter narrows the same query, so the filters combine as AND
                    // and run together when ToListAsync executes.
                    query = query.Where(d => d.MaterialInwardMaster.PartyNavigation.DependentOrgname != null && d.MaterialInwardMaster.PartyNavigation.DependentOrgname == dependentOrganizationName);
                }

                // With departmentName "Stores", only lines whose header department is named Stores
                // remain; with "-- All Departments --" the condition is skipped and every
                // department stays.
                if (!string.IsNullOrWhiteSpace(departmentName) && !departmentName.StartsWith("--"))
                {
                    query = query.Where(d => d.MaterialInwardMaster.DepartmentCodeNavigation.DepartmentName != null && d.MaterialInwardMaster.DepartmentCodeNavigation.DepartmentName == departmentName);
                }

                if (!string.IsNullOrWhiteSpace(transactionType) && !transactionType.StartsWith("--"))
                {
                    query = query.Where(d => d.MaterialInwardMaster.TransactionType.TransactionTypeName != null && d.MaterialInwardMaster.TransactionType.TransactionTypeName == transactionType);
                }

                if (!string.IsNullOrWhiteSpace(categoryName) && !categoryName.StartsWith("--"))
                {
                    // Category is reached through the line's item, not the header, so one voucher
                    // can match for some of its lines and not others.
                    query = query.Where(d => d.Items.Category.CategoryName != null && d.Items.Category.CategoryName == categoryName);
                }

                if (!string.IsNullOrWhiteSpace(itemName) && !itemName.StartsWith("--"))
                {
                    query = query.Where(d => d.Items.ItemName != null && d.Items.ItemName == itemName);
                }

                // Execute the query and select necessary columns for the report
                var results = await query
                    .Select(d => new StockWiseReportItem
                    {
                        SeqNo = d.MaterialInwardMaster.VoucherNumber,
                        VchNo = d.MaterialInwardMaster.Date.ToString("dd/MM/yyyy"),
                        DependentOrganizationName = d.MaterialInwardMaster.PartyNavigation.DependentOrgname ?? "-",
                        DepartmentName = d.MaterialInwardMaster.DepartmentCodeNavigation.DepartmentName ?? "-",
                        TransactionType = d.MaterialInwardMaster.TransactionType.TransactionTypeName ?? "-",
                        CategoryName = d.Items.Category.CategoryName ?? "-",
                        ItemNameFull = d.Items.ItemName ?? "-",
                        MeasureName = d.Items.MeasurementUnit ?? "-",
                        OpeningBalance = 0m,
                        InwardQty = d.Quantity ?? 0m,
                        OutwardQty = 0m,
                        ConsumptionQty = 0m,
                        Rate = d.RateOfUnit ?? 0m
                    })
                    .OrderBy(r => r.DependentOrganizationName)
                    .ThenBy(r => r.CategoryName)
                    .ThenBy(r => r.ItemNameFull)
                    .ToListAsync();

                // Each row carries the voucher number as SeqNo and the header date formatted
                // dd/MM/yyyy as VchNo. Opening balance, outward and consumption are fixed at 0,
                // missing names become "-", and a missing quantity or rate becomes 0.
                ViewData["ReportData"] = results;
            }
            catch (Exception ex)
            {
                // On any failure the page still renders, with its dropdowns, an empty table and
                // the message in ViewBag.Error.
                ViewBag.Error = "Error loading report data: " + ex.Message;
                ViewData["ReportData"] = new List<StockWiseReportItem>();
            }

            // No model is passed; the view reads the lists and rows from ViewData.
            return View();
        }
    }
}
