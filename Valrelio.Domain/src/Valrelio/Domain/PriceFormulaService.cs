/*
 * Provides paged listing, lookup, save and delete for PriceFormula rows through DbContext. Save
 * chooses insert or update by whether the incoming FormulaID is empty. A non-empty ID must match
 * an existing row, which is then overwritten from the input. An empty ID creates a new row with a
 * fresh GUID and the current time. Lookup and delete reject an empty ID with a Warning, and lookup
 * also throws when no row matches.
 */
using System;
using Valrelio.Entity;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;

namespace Valrelio.Domain
{
    /// <summary>
    /// 阶梯定价表
    /// </summary>
    public class PriceFormulaService : AppServiceBase<PriceFormula>, IPriceFormulaService
	{
        #region 获取视图对象

        /// <summary>
        /// 分页获取记录
        /// </summary>
        /// <returns></returns>
        public PageResult<PriceFormula> GetList(PriceFormulaQuery query)
        {         
			var queryResult = DbContext.Query<PriceFormula>();   
			
			// The name filter is a substring match and applies only when FormulaName is non-empty.
			if (!string.IsNullOrEmpty(query.FormulaName))
			{
				queryResult = queryResult.Where(a => a.FormulaName.Contains(query.FormulaName));
			}
			queryResult = queryResult.OrderBy(p => p.SerialNo);//根据序号进行升序
			
            // Ordering is applied before paging, so each page is a slice of the SerialNo order.
            var pageList = queryResult.ToPageList(query);

            PageResult<PriceFormula> result = new PageResult<PriceFormula>();
            pageList.MapTo(result);
            return result;
        }

        /// <summary>
        /// 获取
        /// </summary>
        /// <returns></returns>
        public PriceFormula GetPriceFormula(Guid? formulaID)
        {
            // The ID is compared after ToGuid, and Guid.Empty is rejected before any query runs.
            if (formulaID.ToGuid()== Guid.Empty)
            {
				throw new Warning("未获取到记录ID");
            }

            var info = DbContext.Query<PriceFormula>().FirstOrDefault(a => a.FormulaID == formulaID);
            if (info ==null)
            {
                throw new Warning("未查询到记录");
            }
            return info;
        }

        #endregion

        #region 数据操作方法

        /// <summary>
        /// 保存
        /// </summary>
        /// <returns></returns>
        public string SavePriceFormula(PriceFormula priceFormula)
        {
            string result;
            if (priceFormula == null)
            {
                throw new Warning("没有需要保存的对象");
            }

            PriceFormula priceFormulaObj = null;
            SQLAction action=SQLAction.Insert;
			// A non-empty ID always means update. The loaded row proves the record exists, and the
			// input's values are then copied onto it.
			if (priceFormula.FormulaID.ToGuid() != Guid.Empty)
			{
                priceFormulaObj = DbContext.Query<PriceFormula>().FirstOrDefault(p =>p.FormulaID==priceFormula.FormulaID);
				if (priceFormulaObj == null)
				{	
					throw new Warning("未查询到当前定价规则记录");
				}
                action = SQLAction.Update;
                //修改记录
				EntityHandler.CopyObjToObj(priceFormula, priceFormulaObj);
			}
			else
			{
				priceFormulaObj = new PriceFormula();
				EntityHandler.CopyObjToObj(priceFormula, priceFormulaObj);
                //记录初始化字段赋值
                priceFormulaObj.FormulaID = Guid.NewGuid();
                priceFormulaObj.CreateTime = DateTime.Now;
            }
            try
            {
                if (action == SQLAction.Insert)
                {
                    DbContext.Insert(priceFormulaObj);
                }
                else
                {
                    DbContext.Update(priceFormulaObj);                    
                }
                result = "保存成功";
            }
            catch (Exception)
            {
                // Rethrowing with "throw" keeps the exception's original stack trace.
                throw;
            }

            return result;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="formulaID"></param>
        /// <returns></returns>
        public string DeletePriceFormula(Guid? formulaID)
        {
            if (formulaID.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取要删除的记录ID");
            }

			//删除
			var delResult = DbContext.Delete<PriceFormula>(a => a.FormulaID == formulaID); //删除操作            

			// The message is returned whether or not any row matched the ID, since the delete
			// result is not checked.
			return "删除成功";
        }
        #endregion
    }
}
