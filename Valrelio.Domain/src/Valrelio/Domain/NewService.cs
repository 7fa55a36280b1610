/*
 * An empty public class in the domain namespace, with no members.
 */
namespace Valrelio.Domain
{
   public class NewService
    {
    }
}
