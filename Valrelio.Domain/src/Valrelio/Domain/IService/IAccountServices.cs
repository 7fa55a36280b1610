/*
 * Service contracts of the account, user-admin and system services. No caller calls a member through them,
 * so they only mark the services (IAppService) for registration.
 */
namespace Valrelio.Domain
{
    public interface IAccountService : IAppService { }

    public interface IAdminService : IAppService { }

    public interface IBadRequestInfoService : IAppService { }

    public interface IBlackSessionService : IAppService { }

    public interface IChatService : IAppService { }

    public interface ICompanyBlackService : IAppService { }

    public interface ICompanyService : IAppService { }

    public interface ILogService : IAppService { }

    public interface IMailboxService : IAppService { }

    public interface IMenuService : IAppService { }

    public interface IMessageTemplateService : IAppService { }

    public interface IOrgService : IAppService { }

    public interface IReferrerRecordService : IAppService { }

    public interface IRegionService : IAppService { }

    public interface IRoleService : IAppService { }

    public interface ISettingService : IAppService { }

    public interface ISysMessageService : IAppService { }
}

namespace Valrelio.Domain.IService
{
    public interface IAuditService : IAppService { }

    public interface ISequenceService : IAppService { }
}
