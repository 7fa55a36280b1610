/*
 * Contract for department management, covering the tree and option lists, single-department fetch,
 * save and delete, and gathering the ids of departments below a given one.
 */
using Valrelio.Entity;
using System;
using System.Collections.Generic;

namespace Valrelio.Domain
{
    public interface IDeptService : IAppService
    {
        List<DeptEx> GetTreeList();
        void BindTreeChildren(DeptEx dept, List<DeptEx> list);
        List<DeptOption> GetOptionList();
        void BindOptionChildren(DeptOption dept, List<Dept> list);
        List<Dept> GetDeptList();
        Dept GetDept(Guid? id);
        Guid? SaveDept(Guid? id, DeptInputDto model);
        string DelDept(Guid? id);
        List<Guid?> GetDeptIds(Guid? id);
        /// <summary>
        /// It returns nothing, so the ids it gathers come back only through the idList argument.
        /// </summary>
        void GetChildrenDeptIds(List<Dept> departmentList, Guid?[] parentIds, List<Guid?> idList);
    }
}
