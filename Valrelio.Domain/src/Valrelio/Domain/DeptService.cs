/*
 * Reads and maintains the Dept hierarchy, where a department with no ParentID is a root.
 * GetTreeList and GetOptionList each load every department once and build nested trees in memory
 * by recursing down from the roots. The tree list also fills each node's leader nickname and a
 * type label from the DeptType dictionary, fetched through _dictService. SaveDept inserts or
 * updates one department. DelDept collects a department and all its descendants with GetDeptIds,
 * deletes them and clears the department of their users.
 */
using TALVARIO.AutoMapper;
using Chloe.SqlServer;
using Valrelio.Entity;
using Valrelio.Entity.Service;
using Valrelio.Util;
using System;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Linq;
using TALVARIO.Util;
using TALVARIO.DB;

namespace Valrelio.Domain
{
    public class DeptService : AppServiceBase, IDeptService
    {
        /// <summary>
        /// Assigned from outside; GetTreeList needs it for the type labels.
        /// </summary>
        public DictService _dictService { get; set; }

        public List<DeptEx> GetTreeList()
        {
            var list = DbContext.Query<Dept>().ToList();
            var exList = new List<DeptEx>();
            list.MapTo(exList);

            var leaderIds = list.Where(a=>a.LeaderID.HasValue).Select(a => a.LeaderID).ToArray();
            // leaderList is not turned into a list, so each FirstOrDefault in the loop below runs
            // against this query again for each department.
            var leaderList = DbContext.Query<AdminUser>().Where(a => leaderIds.Contains(a.UserID));
            var dictLineList = _dictService.GetDictLineList(DictCode.DeptType.ToString());
            exList.ForEach(a =>
            {
                a.Leader = leaderList.FirstOrDefault(l => l.UserID == a.LeaderID)?.NickName;
                // The type label is matched by comparing FunctionType's string form with
                // DictValue. With no match, TypeN stays null, and the same goes for Leader.
                a.TypeN = dictLineList.FirstOrDefault(d => d.DictValue == a.FunctionType.ToString())?.DictText;
            });

            var resultList = exList.Where(a => !a.ParentID.HasValue).ToList();
            List<DeptEx> resultEx = new List<DeptEx>();
            resultList.MapTo(resultEx);
            resultEx.ForEach(a =>
            {
                BindTreeChildren(a, exList);
            });
            return resultEx;
        }
        /// <summary>
        /// Recursion stops only at a department with no children, so ParentID links must not form a
        /// cycle. A leaf's Children is not set here.
        /// </summary>
        public void BindTreeChildren(DeptEx dept, List<DeptEx> list)
        {
            var children = list.Where(a => a.ParentID == dept.DeptID);
            if (children != null && children.Any())
            {
                dept.Children = new List<DeptEx>();
                // For A as a root, B under A and C under B, the result is A.Children = [B] and
                // B.Children = [C].
                children.MapTo(dept.Children);
                dept.Children.ForEach(a =>
                {
                    BindTreeChildren(a, list);
                });
            }

        }
        /// <summary>
        /// Builds the same shape as GetTreeList, but matches against the raw Dept list and adds no
        /// leader or type labels.
        /// </summary>
        public List<DeptOption> GetOptionList()
        {
            var list = DbContext.Query<Dept>().ToList();
            var resultList = list.Where(a => !a.ParentID.HasValue).ToList();
            List<DeptOption> resultEx = new List<DeptOption>();
            resultList.MapTo(resultEx);
            resultEx.ForEach(a =>
            {
                BindOptionChildren(a, list);
            });
            return resultEx;
        }
        public void BindOptionChildren(DeptOption dept, List<Dept> list)
        {
            var children = list.Where(a => a.ParentID == dept.DeptID);
            if (children != null && children.Any())
            {
                dept.Children = new List<DeptOption>();
                children.MapTo(dept.Children);
                dept.Children.ForEach(a =>
                {
                    BindOptionChildren(a, list);
                });
            }
        }

        public List<Dept> GetDeptList()
        {
            // Only ID, name and FunctionType are read; all other properties keep their defaults.
            return DbContext.Query<Dept>().Select(a => new Dept
            {
                DeptID = a.DeptID,
                DeptName = a.DeptName,
                FunctionType = a.FunctionType,

            }).ToList();
        }
        public Dept GetDept(Guid? id)
        {
            // Both a null and an empty id lead to this Warning.
            if (id.ToGuid() == Guid.Empty) { throw new Warning("未获取到部门ID"); }
            return DbContext.Query<Dept>().FirstOrDefault(a => a.DeptID == id);
        }
        public Guid? SaveDept(Guid? id, DeptInputDto model)
        {
            if (model == null) { throw new Warning("未获取到需要保存的对象!"); }
            if (string.IsNullOrEmpty(model.DeptName)) { throw new Warning("请填写部门名称"); }
            Dept obj = null;
            SQLAction action = SQLAction.Insert;
            // A non-empty id means update and must match an existing row. Otherwise a new ID and
            // CreateTime are set before model is mapped on.
            if (id.ToGuid() != Guid.Empty)
            {
                obj = DbContext.Query<Dept>().FirstOrDefault(p => p.DeptID == id);
                if (obj == null) { throw new Warning("未查询到当前记录"); }

                // The row is tracked before model is mapped onto it and before the Update call.
                DbContext.TrackEntity(obj);
                action = SQLAction.Update;
            }
            else
            {
                obj = new Dept();
                obj.DeptID = Guid.NewGuid();
                obj.CreateTime = DateTime.Now;
            }
            model.MapTo(obj);
            if (action == SQLAction.Insert)
            {
                obj = DbContext.Insert(obj);
            }
            else
            {
                DbContext.Update(obj);
            }
            return obj.DeptID;
        }
        public string DelDept(Guid? id)
        {
            // Throws through GetDeptIds on a null or empty id. Users whose DeptID is any removed
            // department get a null DeptID.
            var ids = GetDeptIds(id);
            DbContext.Delete<Dept>(a => ids.Contains(a.DeptID));

            DbContext.Update<AdminUser>(a => ids.Contains(a.DeptID), a => new AdminUser
            {
                DeptID = null,
            });

            return "删除成功";
        }

        public List<Guid?> GetDeptIds(Guid? id)
        {
            if (id.ToGuid() == Guid.Empty) { throw new Warning("未获取到部门ID"); }
            var departmentList = DbContext.Query<Dept>().ToList();
            var deptList = new List<Guid?>();
            deptList.Add(id);
            // Descendants are gathered level by level. If A has B and C, and B has D, the first
            // pass adds B and C, the next adds D and the third finds none and stops, giving A, B,
            // C, D.
            var parentIds = new Guid?[] { id };
            GetChildrenDeptIds(departmentList, parentIds, deptList);
            return deptList;
        }

        public void GetChildrenDeptIds(List<Dept> departmentList, Guid?[] parentIds, List<Guid?> idList)
        {
            // Works on the list already loaded, so the recursion adds no database queries.
            var nextParentIds = departmentList.Where(a => parentIds.Contains(a.ParentID)).Select(a => a.DeptID)
                .ToArray();
            if (nextParentIds.Any())
            {
                idList.AddRange(nextParentIds);
                GetChildrenDeptIds(departmentList, nextParentIds, idList);
            }
        }
    }
}
