/*
 * Carries only the Path string of a PDF redirect request.
 */
namespace Valrelio.Entity
{
    public class RedirectPDFRequestModel
    {
        public string Path { get; set; }
    }
}
