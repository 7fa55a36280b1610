/*
 * Carries one Path string, the same shape as RedirectPDFRequestModel.
 */
namespace Valrelio.Entity
{
    public class RedirectPDFGetModel
    {
        public string Path { get; set; }
    }
}
