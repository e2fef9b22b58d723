/*
 * Data access that the models and ReportsController go through. Every call opens its own
 * AppDbContext, since requests run at once.
 */
using AppOne.Models;
using Microsoft.EntityFrameworkCore;

namespace AppOne.Data
{
    public static class Context
    {
        /// <summary>
        /// A query on a fresh context; EF closes its connection when the query has run.
        /// </summary>
        public static IQueryable<MaterialInwardDetail> MaterialInwardDetails => new AppDbContext().MaterialInwardDetails;

        public static async Task<T> Query<T>(Func<AppDbContext, Task<T>> query)
        {
            using var db = new AppDbContext();
            return await query(db);
        }

        /// <summary>
        /// Stores one entity in the given state (Added, Modified or Deleted) without its related
        /// rows; the database's cascade removes a deleted voucher's lines.
        /// </summary>
        public static async Task Save(object entity, EntityState state)
        {
            using var db = new AppDbContext();
            db.Entry(entity).State = state;
            await db.SaveChangesAsync();
        }
    }
}
