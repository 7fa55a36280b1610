namespace Valrelio.Entity
{
    /// <summary>
    /// Lower-case names match the form field names of the reCAPTCHA siteverify request.
    /// </summary>
    public class SiteVerifyParam
    {
        /// <summary> google secret key  </summary>
        public string secret { get; set; }

        /// <summary> google g-recaptcha-response </summary>
        public string response { get; set; }

        /// <summary> google user ip </summary>
        public string remoteip { get; set; }

    }
}
