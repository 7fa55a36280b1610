/*
 * Output pair of an IP address and its location text, both nullable.
 */
namespace Valrelio.Entity
{
    public class IPRepositoryOutputDto
    {
        public string? IP { get; set; }
        public string? IPLocation { get; set; }
    }

}
