/*
 * Handles coupon definitions and their use at checkout: it validates and inserts or updates
 * coupons, deletes them, lists them by page, loads one with its user links, and adds or removes
 * the CouponLink rows that bind a coupon to users. CheckAndGetCoupon combines GetCouponByCode
 * (enabled, in its time window, not bound to another user) and CheckIfUsed, then computes the
 * allowance in the caller's currency. AddCouponRecord writes the CouponRecord rows that
 * CheckIfUsed searches, so a code counts as used by a user only once such a record exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Valrelio.Entity;
using TALVARIO.Util;
using Chloe;
using TALVARIO.Log;
using TALVARIO.DB;
using TALVARIO.AutoMapper;

namespace Valrelio.Domain
{
    /// <summary>
    /// 优惠券服务操作
    /// </summary>
    public class CouponService : AppServiceBase<Coupon>, ICouponService
    {
        /// <summary>
        /// Used only by CheckAndGetCoupon, to get an exchange rate when no positive rate is passed
        /// in.
        /// </summary>
        public CommonService commonService { get; set; }

        /// <summary>
        /// 保存优惠券
        /// </summary>
        /// <param name="model">实体</param>
        /// <returns>优惠券id</returns>
        public Guid? SaveCoupon(Coupon model)
        {
            // Discounts are on a ten-point scale, so 8 means paying 80% of the price and 10 would
            // mean no discount.
            int tenDiscount = 10;
            if (model == null)
            {
                throw new Warning("没有获得保存的优惠券");
            }
            if (model.EffectiveTime == null)
            {
                throw new Warning("生效时间是必须的");
            }
            if (model.ExpirationTime == null)
            {
                throw new Warning("过期时间是必须的");
            }
            // Both times are known to be non-null here, so this compares real values; equal times
            // pass.
            if (model.EffectiveTime > model.ExpirationTime)
            {
                throw new Warning("生效时间不可大于过期时间");
            }
            if (model.CouponType == 1 && model.Discount == null)
            {
                throw new Warning("折扣券类型必须填写折扣");
            }
            // Checked for any coupon type whenever a discount is set, so 9.5 passes but 10 is
            // rejected.
            if (model.Discount != null && model.Discount >= tenDiscount)
            {
                throw new Warning("折扣不可大于10");
            }
            if (model.CouponType == 2 && (model.FaceAmount == null || model.MinimumCharge == null))
            {
                throw new Warning("抵扣券类型必须填写抵扣金额和最低消费金额");
            }
            // An id that converts to Guid.Empty marks a new coupon; any other id must match an
            // existing row.
            if (model.CouponID.ToGuid() == Guid.Empty)
            {
                //优惠卷编码在系统中必须唯一
                if (DbContext.Query<Coupon>().FirstOrDefault(s => s.CouponCode == model.CouponCode) != null)
                {
                    throw new Warning("优惠券代码已经存在，请重新输入");
                }
                // Only new coupons are rejected for being expired; an update may keep or set a
                // past expiration time.
                if (model.ExpirationTime < DateTime.Now)
                {
                    throw new Warning("无法添加过期的优惠券");
                }
                // The new id is written into the model so the return value below gives it back to
                // the caller.
                model.CouponID = Guid.NewGuid();
                model.CreateTime = DateTime.Now;
                DbContext.Insert(model);
            }
            else
            {
                Coupon coupon = DbContext.Query<Coupon>().FirstOrDefault(s => s.CouponID == model.CouponID);
                if (coupon == null)
                {
                    throw new Warning("未查询到记录");
                }

                // The match on the coupon's own id is excluded, so saving an unchanged code does
                // not count as a duplicate.
                if (DbContext.Query<Coupon>().FirstOrDefault(s => s.CouponCode == model.CouponCode && s.CouponID != model.CouponID) != null)
                {
                    throw new Warning("该优惠码已存在");
                }

                // The row is tracked before the fields are copied so that Chloe's Update can write
                // the changed columns; CouponID and CreateTime are not copied and keep their
                // stored values.
                DbContext.TrackEntity(coupon);
                coupon.CouponCode = model.CouponCode;
                coupon.CouponName = model.CouponName;
                coupon.CouponType = model.CouponType;
                coupon.Description = model.Description;
                coupon.Discount = model.Discount;
                coupon.EffectiveTime = model.EffectiveTime;
                coupon.ExpirationTime = model.ExpirationTime;
                coupon.FaceAmount = model.FaceAmount;
                coupon.IsEnabled = model.IsEnabled;
                coupon.MinimumCharge = model.MinimumCharge;
                coupon.PicUrl = model.PicUrl;
                DbContext.Update(coupon);

            }

            return model.CouponID;
        }

        /// <summary>
        /// 删除指定优惠券
        /// </summary>
        /// <param name="id">id</param>
        /// <returns>返回状态值</returns>
        public string DeleteCoupon(Guid? id)
        {
            if (id == null || id.ToGuid() == Guid.Empty)
            {
                throw new Warning("没有要删除的条目");
            }
            // Delete returns the number of rows removed, so zero means no coupon had this id.
            if (DbContext.Delete<Coupon>(s => id == s.CouponID) > 0)
            {
                return "删除成功";
            }
            else
            {
                throw new Warning("删除失败");
            }
        }

        /// <summary>
        /// 优惠券查询
        /// </summary>
        /// <param name="query">查询参数</param>
        /// <returns>优惠券查询结果分页</returns>
        public PageResult<Coupon> CouponList(CouponQuery query)
        {
            var queryData = DbContext.Query<Coupon>();
            if (!string.IsNullOrEmpty(query.CouponType.ToString()))
            {
                queryData = queryData.Where(s => s.CouponType == query.CouponType);
            }
            // Filters stack as AND conditions; code and name match any substring.
            if (!string.IsNullOrEmpty(query.CouponCode))
            {
                queryData = queryData.Where(s => s.CouponCode.Contains(query.CouponCode));
            }
            if (!string.IsNullOrEmpty(query.CouponName))
            {
                queryData = queryData.Where(s => s.CouponName.Contains(query.CouponName));
            }
            // Sorting newest first happens before paging, so page one holds the most recently
            // created coupons.
            queryData = queryData.OrderByDesc(s => s.CreateTime);
            // The query object also carries the paging settings used here.
            var data = queryData.ToPageList(query);
            if (data != null && data.Any())
            {
                data.ForEach(s =>
                {
                    // Builds display text from the two times, for example "start 至 end", for each
                    // coupon on the page.
                    s.StartEndTime = s.EffectiveTime.ToString() + " 至 " + s.ExpirationTime.ToString();
                });
            }
            var result = new PageResult<Coupon>();
            // Copies the page list into the PageResult returned to the caller.
            data.MapTo(result);
            return result;

        }

        /// <summary>
        /// 优惠券获取优惠券详情
        /// </summary>
        /// <param name="CouponID">优惠券ID</param>
        /// <returns>优惠券详情</returns>
        public async Task<CouponEx> GetCouponDetail(Guid? CouponID)
        {
            CouponEx coupon = null;
            if (CouponID.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取到优惠码ID");
            }
            coupon = await DbContext.Query<CouponEx>()
                       .FirstOrDefaultAsync(a => a.CouponID == CouponID);

            if (coupon == null)
            {
                throw new Warning("未查询到记录");
            }
            // Links are loaded in a second query and attached to the detail, giving every user
            // binding of this coupon.
            coupon.CouponLinkList = DbContext.Query<CouponLink>().Where(a => a.CouponID == coupon.CouponID).ToList();

            return coupon;
        }

        /// <summary>
        /// 优惠券保存优惠券链接信息
        /// </summary>
        /// <param name="model">优惠券链接信息</param>
        /// <returns>状态</returns>
        public string SaveCouponLink(CouponLink model)
        {
            if (model.UserID.IsEmpty())
            {
                throw new Warning("请输入用户名");
            }
            DbContext.Insert(model);
            return "";
        }

        /// <summary>
        /// 优惠券删除优惠券链接信息
        /// </summary>
        /// <param name="ID">链接信息ID</param>
        /// <returns>状态</returns>
        public string DeleteCouponLink(int? ID)
        {
            // The count from Delete is not checked, so the same text comes back whether or not a
            // row matched.
            DbContext.Delete<CouponLink>(a => a.ID == ID);

            return "删除成功";
        }

        /// <summary>
        /// 获取当前可用的优惠券列表
        /// </summary>
        /// <param name="count">获取数量, 0 表示全部</param>
        /// <returns>优惠卷列表</returns>
        public List<Coupon> GetCouponList(int count = 0)
        {
            // The left join keeps coupons that have no link rows; for them every CouponLink column
            // is null. Only enabled coupons whose window contains the current time stay.
            var data = DbContext.Query<Coupon>()
                    .LeftJoin<CouponLink>((c, cl) => c.CouponID == cl.CouponID)
                    .Where((c, cl) => c.IsEnabled == true && c.EffectiveTime < DateTime.Now && c.ExpirationTime > DateTime.Now);
            // A signed-in user sees unbound coupons plus those bound to them; without a user only
            // unbound coupons remain.
            if (_CurrentUser != null)
            {
                data = data.Where((c, cl) => cl.UserID == null || cl.UserID == _CurrentUser.UserID);
            }
            else
            {
                data = data.Where((c, cl) => cl.UserID == null);
            }

            var query = data.Select((c, cl) => c).OrderByDesc(s => s.CreateTime);
            // A count of zero or below returns every match.
            if (count > 0)
            {
                return query.Take(count).ToList();
            }
            return query.ToList();
        }

        /// <summary>
        /// 校验优惠码是否有效并获取优惠券和优惠折扣
        /// </summary>
        /// <param name="couponCode">优惠券码</param>
        /// <param name="goodsAmount">商品金额</param>
        /// <param name="time">校验时间</param>
        /// <param name="userId">优惠券的使用人</param>
        /// <param name="currency">币种</param>
        /// <param name="rate">汇率</param>
        /// <returns></returns>
        public CouponOutputDto CheckAndGetCoupon(string couponCode, decimal? goodsAmount, DateTime time, Guid? userId, string currency = null, decimal? rate = 0m)
        {
            // Checks run in order and each failure throws a configured warning message, so the
            // first failing check decides the message.
            if (couponCode.IsEmpty())
            {
                throw new Warning(_configData.WarningMsg.txt42);
            }
            if (goodsAmount.ToDecimal() <= 0)
            {
                throw new Warning(_configData.WarningMsg.txt58);
            }
            var coupon = GetCouponByCode(couponCode, time, userId);
            if (coupon == null)
            {
                throw new Warning(_configData.WarningMsg.txt43);
            }
            // Use is tracked per code and user, so another user can still use the same code.
            if (CheckIfUsed(couponCode, userId))
            {
                throw new Warning(_configData.WarningMsg.txt44);
            }
            // A rate of zero or below (the default is 0m) is replaced by the USD rate for the
            // given currency, or for _Currency when none is given. MinimumCharge and FaceAmount
            // are multiplied by it, e.g. rate 7 and minimum 10 require goods of at least 70.
            rate = rate.ToDecimal() <= 0 ? commonService.CalcExchangeRate(Currency.USD.ToString(), currency ?? _Currency) : rate;
            //如果该优惠券是抵扣类型, 且商品不符合使用优惠券的条件, 返回错误信息
            if (coupon.CouponType == 2 && goodsAmount.ToDecimal() < (coupon.MinimumCharge * rate))
            {
                throw new Warning(_configData.WarningMsg.txt45);
            }
            //该优惠券可以使用, 计算 优惠额度
            var couponOutput = new CouponOutputDto();
            // Allowance for a type other than 2 is (1 - Discount/10) × goodsAmount, e.g. Discount
            // 8 on 200 gives 0.2 × 200 = 40. For type 2 it is FaceAmount × rate, e.g. 5 × 7 = 35.
            // Both are rounded to two decimals.
            coupon.MapTo(couponOutput);
            //如果是折扣类型的
            couponOutput.Allowance = (coupon.CouponType != 2
                                        ? (1-(coupon.Discount.ToDecimal()/10)) * goodsAmount
                                        : (coupon.FaceAmount * rate)).ToRound(2);//优惠的价格
            return couponOutput;
        }

        /// <summary>
        /// Records one use of a code by a user at the current time; CheckIfUsed looks for these
        /// rows.
        /// </summary>
        public void AddCouponRecord(string couponCode, Guid? userId)
        {
            var couponRecord = new CouponRecord();
            couponRecord.RecordID = Guid.NewGuid();
            couponRecord.CouponCode = couponCode;
            couponRecord.UserID = userId;
            couponRecord.UsedTime = DateTime.Now;
            DbContext.Insert(couponRecord);
        }

        /// <summary>
        /// 根据优惠券码查询优惠券
        /// </summary>
        /// <param name="couponCode">优惠券码</param>
        /// <param name="time">时间</param>
        /// <param name="userId">优惠券使用人</param>
        /// <returns></returns>
        public Coupon GetCouponByCode(string couponCode, DateTime time, Guid? userId = default)
        {
            // Both bounds are strict, so a coupon is invalid at exactly its effective or
            // expiration time.
            var coupon = DbContext.Query<Coupon>().FirstOrDefault(a
                => a.CouponCode == couponCode
                && a.IsEnabled == true
                && a.EffectiveTime < time
                && a.ExpirationTime > time);
                
            // Links are counted after the coupon is found. With no userId, any link rejects the
            // coupon. With a userId, only links to other users count, so a coupon bound to this
            // user alone passes but one also bound to someone else does not.
            if (coupon != null)
            {
                //如果用户id和优惠券绑定的不一致, 返回null
                var links = busContext.Query<CouponLink>()
                    .Where(a => a.CouponID == coupon.CouponID);
                if (userId != null)
                {
                    links = links.Where(a => a.UserID != userId);
                }
                var count = links.Count();
                if (count > 0) //已经绑定优惠券
                {
                    return null;
                }
            }
            return coupon;
        }

        /// <summary>
        /// 检查用户是否使用过, 已经使用过, 不可重复使用
        /// </summary>
        /// <param name="couponCode"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public bool CheckIfUsed(string couponCode, Guid? userId)
        {
            // Matches on code rather than coupon id, so any record with this code and user counts.
            return DbContext.Query<CouponRecord>().FirstOrDefault(a => a.CouponCode == couponCode && a.UserID == userId) != null;
        }
    }
}
