/*
 * Contract for adding and updating Sys_test entity records.
 */
namespace Valrelio.Domain
{
    public interface ISys_testService : IAppService
    {
        void Add(Entity.Sys_test model);

        void Update(Entity.Sys_test model);
    }
}
