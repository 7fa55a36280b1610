/*
 * Wraps a CustomIdentity and answers IsInRole from its admin flag. The flag is read once at
 * construction, so later changes to the identity's IsAdmin are not seen.
 */
using System.Security.Principal;
using System.Security.Claims;

using TALVARIO.Util;

namespace Valrelio.Entity
{
    public class CustomPrincipal : ClaimsPrincipal
    {
        private IIdentity identity;
        private bool isAdmin;

        public CustomPrincipal(CustomIdentity identity)
        {
            this.identity = identity;
            this.isAdmin = identity.IsAdmin.ToBooleanHasNull();
        }

        public override IIdentity Identity
        {
            get
            {
                return identity;
            }
        }

        public override bool IsInRole(string role)
        {
            // "Admin" needs an authenticated admin. "User" matches any authenticated non-admin.
            // Any other role returns false.
            if ((identity.IsAuthenticated) && (((role == "Admin") && (isAdmin)) || ((role == "User") && !isAdmin)))
            {
                return true;
            }
            return false;
        }
    }
}
