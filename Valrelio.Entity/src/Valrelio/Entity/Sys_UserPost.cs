/*
 * Link row joining a user to a post by string IDs.
 */
namespace Valrelio.Entity;
public class Sys_UserPost
{
    public string Id { get; set; }
    public string UserId { get; set; }
    public string PostId { get; set; }
}
