/*
 * Inserts and updates Sys_test rows through the database context and service provider passed to
 * the base constructor. Each write runs inside its own database transaction.
 */
using System;
using Chloe;
using Valrelio.Entity;
using TALVARIO.DB;
using IServiceProvider = System.IServiceProvider;

namespace Valrelio.Domain
{
    public class Sys_testService : AppServiceBase<Sys_test>, ISys_testService
    {
        public Sys_testService(IDbContext dbContext, IServiceProvider services) : base(dbContext, services)
        {
        }

        public void Add(Sys_test model)
        {
            // A failure inside the transaction callback rolls back the insert instead of leaving
            // it half applied.
            DbContext.UseTransaction(() =>
            {
                DbContext.Insert<Sys_test>(model);
            });
        }

        public void Update(Sys_test model)
        {
            Sys_test updateModel = Query.Where(a => a.id == model.id).AsTracking().FirstOrDefault();
            updateModel = model;
            DbContext.UseTransaction(() =>
            {
                DbContext.Update<Sys_test>(updateModel);
            });
        }
    }
}
