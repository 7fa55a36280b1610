/*
 * Only inherits AddOrUpdatePermissionInputBase, adding nothing but an empty public constructor.
 */
namespace BELRIVEL.Entity
{
    public class AddPermissionInput : AddOrUpdatePermissionInputBase
    {
        public AddPermissionInput()
        {           
        }
    }
}
