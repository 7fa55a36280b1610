/*
 * Holds OAuth API names, client credentials and the authority as static strings taken from the
 * "openBom" configuration section, all read when the class is first used.
 */
using Microsoft.Extensions.Configuration;
using TALVARIO.Util;

namespace BELRIVEL.Identity
{
    public static class OAuthUserApi
    {
        /// <summary>
        /// These initializers run once, at first access, so Globals.Configuration must be loaded
        /// before then, and later configuration changes are not seen.
        /// </summary>
        public static string ApiName = Globals.Configuration["openBom:ApiName"];
        public static string ApiName2 = Globals.Configuration["openBom:ApiName2"];
        public static string ClientId = Globals.Configuration["openBom:ClientId"];
        public static string Secret = Globals.Configuration["openBom:Secret"];
        public static string ClientId2 = Globals.Configuration["openBom:ClientId2"];
        public static string Secret2 = Globals.Configuration["openBom:Secret2"];
        public static string Description = "my user api";
        public static string Authority = Globals.Configuration["openBom:Authority"];
    }
}
