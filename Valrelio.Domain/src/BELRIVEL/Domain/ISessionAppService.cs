/*
 * Contract that exposes a readable and writable ISession for services that need one.
 */
using BELRIVEL.Entity;

namespace BELRIVEL.Domain
{
    public interface ISessionAppService
    {
        ISession Session { get; set; }
    }
}
