/*
 * Declares an empty internal class, visible only within its assembly.
 */
namespace Valrelio.Entity.Models
{
    class TestA
    {

    }
}
