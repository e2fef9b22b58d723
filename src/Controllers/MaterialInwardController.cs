/*
 * Handles material inward vouchers: listing, creating, editing and deleting a voucher header, and
 * adding or removing its item lines. Data access goes through static lookups and instance insert,
 * update and delete methods on the model types, not through a context held by the controller. A
 * new header is saved first and the user is then sent to its Edit page. Item lines are posted from
 * that page to AddDetail and DeleteDetail, which both redirect back to it. Item rates reach the
 * form through GetItemRate and are filled in again on the server when a posted line arrives
 * without one.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using AppOne.Data;
using AppOne.Models;
using Microsoft.EntityFrameworkCore;

namespace AppOne.Controllers
{
    public class MaterialInwardController : Controller
    {
        // GET: MaterialInward
        public async Task<IActionResult> Index()
        {
            var materialInwards = await MaterialInwardMaster.GetAsync();
            return View(materialInwards);
        }

        // GET: MaterialInward/Create
        public async Task<IActionResult> Create()
        {
            // A blank header pre-filled with today's date from the server's local clock; the
            // voucher number and prefix are left for the POST action to assign.
            var materialInwardMaster = new MaterialInwardMaster
            {
                Date = DateOnly.FromDateTime(DateTime.Now)
            };
            ViewData["Party"] = new SelectList(await DependentOrg.GetAsync(), "DepndentOrgnameId", "DependentOrgname", materialInwardMaster.Party);
            ViewData["DepartmentCode"] = new SelectList(await Department.GetAsync(), "DepartmentId", "DepartmentName", materialInwardMaster.DepartmentCode);
            ViewData["TransactionTypeId"] = new SelectList(await TransactionType.GetAsync(), "TransactionTypeId", "TransactionTypeCode", materialInwardMaster.TransactionTypeId);
            return View(materialInwardMaster);
        }

        // POST: MaterialInward/Create
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Create(MaterialInwardMaster materialInwardMaster)
        {
            // Only a valid model is saved. Otherwise the dropdown lists are rebuilt below, because
            // ViewData does not survive the round trip and the form would render without its
            // choices.
            if (ModelState.IsValid)
            {
                // Generate voucher number
                var transactionType = await TransactionType.GetByIdAsync(materialInwardMaster.TransactionTypeId);
                // The next voucher number is one past the highest across all stored headers,
                // whatever their transaction type or prefix: with headers numbered 3 and 7 the new
                // one gets 8, and with none it gets 1.
                var vouchers = await MaterialInwardMaster.GetAsync();
                // Max throws on an empty sequence, so the empty case is handled first and falls
                // back to 0.
                var maxVoucherNumber = vouchers.Count > 0 ? vouchers.Max(m => m.VoucherNumber) : 0;

                materialInwardMaster.VoucherNumber = maxVoucherNumber + 1;
                // The prefix copies the chosen transaction type's code; when no type is found for
                // the id, or its code is null, the literal "MI" is used.
                materialInwardMaster.Prefix = transactionType?.TransactionTypeCode ?? "MI";

                await materialInwardMaster.InsertAsync();
                // Goes to Edit rather than Index so the user can add item lines, using the
                // MaterialInwardMasterId read from the object after the insert.
                return RedirectToAction(nameof(Edit), new { id = materialInwardMaster.MaterialInwardMasterId });
            }
            // Each SelectList pairs a value property with a display property and preselects the
            // posted value, so the user's earlier choice stays selected.
            ViewData["Party"] = new SelectList(await DependentOrg.GetAsync(), "DepndentOrgnameId", "DependentOrgname", materialInwardMaster.Party);
            ViewData["DepartmentCode"] = new SelectList(await Department.GetAsync(), "DepartmentId", "DepartmentName", materialInwardMaster.DepartmentCode);
            ViewData["TransactionTypeId"] = new SelectList(await TransactionType.GetAsync(), "TransactionTypeId", "TransactionTypeCode", materialInwardMaster.TransactionTypeId);
            
            return View(materialInwardMaster);
        }

        // GET: MaterialInward/Edit/5
        public async Task<IActionResult> Edit(int? id)
        {
            // A missing id in the route or query gives 404 before any lookup.
            if (id == null)
            {
                return NotFound();
            }

            var materialInwardMaster = await MaterialInwardMaster.GetByIdAsync(id ?? 0);
            if (materialInwardMaster == null)
            {
                return NotFound();
            }

            ViewData["Party"] = new SelectList(await DependentOrg.GetAsync(), "DepndentOrgnameId", "DependentOrgname", materialInwardMaster.Party);
            ViewData["DepartmentCode"] = new SelectList(await Department.GetAsync(), "DepartmentId", "DepartmentName", materialInwardMaster.DepartmentCode);
            ViewData["TransactionTypeId"] = new SelectList(await TransactionType.GetAsync(), "TransactionTypeId", "TransactionTypeCode", materialInwardMaster.TransactionTypeId);
            // Items and Categories have no preselected value; they feed the line-entry part of the
            // form.
            ViewData["Items"] = new SelectList(await Item.GetAsync(), "ItemsId", "ItemName");
            ViewData["Categories"] = new SelectList(await Category.GetAsync(), "CategoryId", "CategoryName");
            return View(materialInwardMaster);
        }

        // POST: MaterialInward/Edit/5
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Edit(int id, [Bind("MaterialInwardMasterId,TransactionTypeId,VoucherNumber,Date,Party,DepartmentCode,Prefix")] MaterialInwardMaster materialInwardMaster)
        {
            // Only the header fields in the Bind list are taken from the form, and the route id
            // must match the posted key. Item lines are changed only through AddDetail and
            // DeleteDetail.
            if (id != materialInwardMaster.MaterialInwardMasterId)
            {
                return NotFound();
            }

            if (ModelState.IsValid)
            {
                try
                {
                    // Any failure is written to the console and rethrown, so the request fails
                    // with the exception instead of redisplaying the form.
                    await materialInwardMaster.UpdateAsync();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    throw;
                }
                return RedirectToAction(nameof(Index));
            }
            
            // Same lists as the GET Edit, rebuilt so the redisplayed form keeps its choices and
            // the user's selections.
            ViewData["Party"] = new SelectList(await DependentOrg.GetAsync(), "DepndentOrgnameId", "DependentOrgname", materialInwardMaster.Party);
            ViewData["DepartmentCode"] = new SelectList(await Department.GetAsync(), "DepartmentId", "DepartmentName", materialInwardMaster.DepartmentCode);
            ViewData["TransactionTypeId"] = new SelectList(await TransactionType.GetAsync(), "TransactionTypeId", "TransactionTypeCode", materialInwardMaster.TransactionTypeId);
            ViewData["Items"] = new SelectList(await Item.GetAsync(), "ItemsId", "ItemName");
            ViewData["Categories"] = new SelectList(await Category.GetAsync(), "CategoryId", "CategoryName");

            return View(materialInwardMaster);
        }

        // GET: MaterialInward/Delete/5
        public async Task<IActionResult> Delete(int? id)
        {
            if (id == null)
            {
                return NotFound();
            }

            var materialInwardMaster = await MaterialInwardMaster.GetByIdAsync(id ?? 0);
            if (materialInwardMaster == null)
            {
                return NotFound();
            }

            return View(materialInwardMaster);
        }

        // POST: MaterialInward/Delete/5
        [HttpPost, ActionName("Delete")]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> DeleteConfirmed(int id)
        {
            // An id that no longer exists is not an error; the user is still sent to the list.
            var materialInwardMaster = await MaterialInwardMaster.GetByIdAsync(id);
            if (materialInwardMaster != null)
            {
                await materialInwardMaster.DeleteAsync();
            }

            return RedirectToAction(nameof(Index));
        }

        // POST: MaterialInward/AddDetail
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> AddDetail(MaterialInwardDetail detail)
        {
            // Passforsave is set to 0 on every posted line, whatever the form sent.
            detail.Passforsave = 0;

            // Safety net: resolve rate server-side from database
            if ((detail.RateOfUnit ?? 0) <= 0 && detail.ItemsId > 0)
            {
                // Runs only when the posted rate is empty, zero or negative and an item was chosen.
                // The catalogue rate replaces it, or 0 when the item has none: a line posted with
                // rate 0 for an item rated 12.50 is stored at 12.50, while a posted rate of 9 is
                // kept as given.
                var item = await Item.GetByIdAsync(detail.ItemsId);
                if (item != null)
                    detail.RateOfUnit = item.ItemRate ?? 0;
            }

            // Logs each call to the console, showing the rate after the fill-in above.
            Console.WriteLine($"AddDetail called - MasterId: {detail.MaterialInwardMasterId}, ItemId: {detail.ItemsId}, Qty: {detail.Quantity}, Rate: {detail.RateOfUnit}");

            // A line without a positive master id is refused with 400 before any insert. This
            // check runs after the rate lookup, so that lookup happens even for refused lines.
            if (detail.MaterialInwardMasterId <= 0)
            {
                Console.WriteLine("Error: Invalid MaterialInwardMasterId");
                return BadRequest("Invalid Material Inward ID");
            }

            try
            {
                await detail.InsertAsync();
                Console.WriteLine("Insert successful");
                return RedirectToAction(nameof(Edit), new { id = detail.MaterialInwardMasterId });
            }
            catch (Exception ex)
            {
                Console.WriteLine("Insert failed: " + ex.Message);
                // Insert errors come back as 400 carrying the exception message rather than as an
                // error page.
                return BadRequest(ex.Message);
            }
        }

        // GET: MaterialInward/GetItemRate?itemId=5
        public async Task<IActionResult> GetItemRate(int itemId)
        {
            // Returns JSON shaped as { rate: n }. An unknown item and an item without a rate both
            // give 0, so the caller always receives a number.
            var item = await Item.GetByIdAsync(itemId);
            if (item == null)
                return Json(new { rate = 0m });
            return Json(new { rate = item.ItemRate ?? 0m });
        }

        // POST: MaterialInward/DeleteDetail/5
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> DeleteDetail(int id)
        {
            var detail = await MaterialInwardDetail.GetByIdAsync(id);
            if (detail != null)
            {
                await detail.DeleteAsync();
            }

            // When the line was not found, the redirect carries a null id and the Edit action
            // answers 404.
            return RedirectToAction(nameof(Edit), new { id = detail?.MaterialInwardMasterId });
        }
    }
}
