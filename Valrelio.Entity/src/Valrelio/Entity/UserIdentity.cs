/*
 * Session data for a signed-in user, built on BaseSession with a nullable Guid key, carrying
 * identity, company, last login, admin flag, an access token with its expiry and the UserType.
 */
using Valrelio.Mapper.Json;

namespace Valrelio.Entity;
public class UserIdentity : BaseSession<Guid?>
{
    public Guid? UserID { get; set; }
    public string UserName { get; set; }
    public string NickName { get; set; }
    public Guid? CompanyID { get; set; }
    public string CompanyName { get; set; }
    public DateTime? LastLogInTime { get; set; } = null;
    public bool? IsAdmin { get; set; }

    public string AccessToken { get; set; }

    public DateTime? TokenExpiredDate { get; set; }
    public UserType UserType { get; set; }
}
