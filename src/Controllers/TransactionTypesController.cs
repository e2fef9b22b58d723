/*
 * Provides list, details, create, edit and delete pages for transaction types. A type's code
 * serves as the voucher prefix and its name as a stock report filter. Records are read and written
 * through the model's own static lookups and its instance insert, update and delete methods.
 * Details, Edit and Delete answer 404 when the id is missing or no record matches.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using AppOne.Data;
using AppOne.Models;
using Microsoft.EntityFrameworkCore;

namespace AppOne.Controllers
{
    public class TransactionTypesController : Controller
    {
        // GET: TransactionTypes
        public async Task<IActionResult> Index()
        {
            return View(await TransactionType.GetAsync());
        }

        // GET: TransactionTypes/Details/5
        public async Task<IActionResult> Details(int? id)
        {
            if (id == null)
            {
                return NotFound();
            }

            var transactionType = await TransactionType.GetByIdAsync(id ?? 0);
            if (transactionType == null)
            {
                return NotFound();
            }

            return View(transactionType);
        }

        // GET: TransactionTypes/Create
        public IActionResult Create()
        {
            return View();
        }

        // POST: TransactionTypes/Create
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Create([Bind("TransactionTypeId,TransactionTypeCode,TransactionTypeName,Operator,Aaonymn")] TransactionType transactionType)
        {
            // Only the fields named in the Bind list reach the model; invalid input redisplays the
            // form with its validation messages.
            if (ModelState.IsValid)
            {
                await transactionType.InsertAsync();
                return RedirectToAction(nameof(Index));
            }
            return View(transactionType);
        }

        // GET: TransactionTypes/Edit/5
        public async Task<IActionResult> Edit(int id)
        {
            // This id is not nullable, so a request without one binds as 0 and is rejected here
            // like an absent record.
            if (id == 0)
            {
                return NotFound();
            }

            var transactionType = await TransactionType.GetByIdAsync(id);
            if (transactionType == null)
            {
                return NotFound();
            }

            return View(transactionType);
        }

        // POST: TransactionTypes/Edit/5
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Edit(int id, [Bind("TransactionTypeId,TransactionTypeCode,TransactionTypeName,Operator,Aaonymn")] TransactionType transactionType)
        {
            // The route id must match the posted key before anything is saved.
            if (id != transactionType.TransactionTypeId)
            {
                return NotFound();
            }

            if (ModelState.IsValid)
            {
                try
                {
                    await transactionType.UpdateAsync();
                }
                catch (Exception)
                {
                    // A row that no longer exists is answered with 404; any other failure is rethrown.
                    if (await TransactionType.GetByIdAsync(id) != null)
                    {
                        throw;
                    }
                    return NotFound();
                }
                return RedirectToAction(nameof(Index));
            }
            return View(transactionType);
        }

        // GET: TransactionTypes/Delete/5
        public async Task<IActionResult> Delete(int? id)
        {
            if (id == null)
            {
                return NotFound();
            }

            var transactionType = await TransactionType.GetByIdAsync(id ?? 0);
            if (transactionType == null)
            {
                return NotFound();
            }

            return View(transactionType);
        }

        // POST: TransactionTypes/Delete/5
        [HttpPost, ActionName("Delete")]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> DeleteConfirmed(int id)
        {
            // An id with no matching record is not an error; the user is still sent back to the
            // list.
            var transactionType = await TransactionType.GetByIdAsync(id);
            if (transactionType != null)
            {
                await transactionType.DeleteAsync();
            }

            return RedirectToAction(nameof(Index));
        }

    }
}
