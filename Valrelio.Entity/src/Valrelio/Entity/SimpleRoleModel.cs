/*
 * A reduced role that holds only an Id and a Name, built from a Sys_Role by Create.
 */
namespace Valrelio.Entity
{
    public class SimpleRoleModel
    {
        public string Id { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Copies Id and Name from role. A null role throws when its members are read.
        /// </summary>
        public static SimpleRoleModel Create(Sys_Role role)
        {
            SimpleRoleModel roleModel = new SimpleRoleModel();
            roleModel.Id = role.Id;
            roleModel.Name = role.Name;
            return roleModel;
        }
    }
}
