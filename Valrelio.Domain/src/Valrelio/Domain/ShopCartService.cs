/*
 * Manages shopping cart rows stored as ShopCart records. A row belongs to the signed-in user
 * through CreatorID, or, for an anonymous visitor, to a temporary CartID with a null CreatorID.
 * AddToCart merges a quantity into an existing Normal row for the same product, and
 * GetShopCartList loads the rows, gets product data through productService, writes adjusted
 * quantities back and deletes rows whose product is not returned. ToCheckOut stamps the selected
 * rows with a new OrderID, which GetShopCartList can filter on and UpdateShopCartStatus uses to
 * move those rows from Normal to Inuse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Chloe.Core;
using Valrelio.Entity;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;

namespace Valrelio.Domain
{
    public class ShopCartService : AppServiceBase<ShopCart>, IShopCartService
    {
        public CommonService _commonService { get; set; }
        public ProductService productService { get; set; }

        /// <summary>
        /// 加入购物车.
        /// </summary>
        /// <param name="result">添加购物车输入Dto.</param>
        /// <returns></returns>
        public ShopCart AddToCart(ShopCartInputDto result)
        {
            if(result == null)
            {
                throw new Warning(_configData.WarningMsg.txt64);
            }

            // A product ID that converts to 0 is rejected, and so is a quantity that converts to
            // zero or less, before any database work.
            if(result.ProductID.ToInt32() == 0)
            {
                throw new Warning("0");
            }

            if(result.OrderQty.ToInt32() <= 0)
            {
                throw new Warning("1");
            }

            int? productID = result.ProductID; //产品ID
            var qty = result.OrderQty.ToInt32(); //购物车数量

            //取产品信息
            var price = this.productService.GetProductPriceListByIds(new List<int?>() { productID }, false, 0)?.FirstOrDefault();

            if(price == null)
            {
                throw new Warning(_configData.WarningMsg.txt73);
            }

            var currency = this._Currency;

            //取购物车列表
            var DbQuery = DbContext.Query<ShopCart>().Where(p => p.ProductID == productID && p.Status == StatusEnum.Normal.ToInt32());

            ShopCart cart;

            // An anonymous visitor matches on the temporary cart ID and requires a null CreatorID,
            // so a user's row is never picked up by that ID; a signed-in user matches on CreatorID
            // alone and TempCartID is ignored.
            if(_CurrentUser == null)
            {
                cart = DbQuery.FirstOrDefault(p => p.CartID == result.TempCartID && p.CreatorID == null);
            }
            else
            {
                cart = DbQuery.FirstOrDefault(p => p.CreatorID == _CurrentUser.UserID);
            }

            // Quantities are summed and capped at the product's MallQty: a stored 3 plus 5 with
            // MallQty 6 gives 8, which is cut to 6. Tracking starts before the change.
            if(cart != null)
            {
                //数量相加
                DbContext.TrackEntity(cart);
                cart.CartQty += qty;
                if(cart.CartQty > price.MallQty)
                {
                    cart.CartQty = price.MallQty.ToInt32();
                }
                DbContext.Update(cart);
            }
            else
            {
                // A new row takes the requested quantity as given; the MallQty cap is applied only
                // when merging into an existing row.
                cart = new ShopCart()
                {
                    DtlID = Guid.NewGuid(),
                    CartQty = qty,
                    ProductID = productID,
                    PartNo = result.PartNo,
                    MFG = result.MFG,
                    CartID = result.TempCartID,
                };

                cart.CreateTime = DateTime.Now;
                cart.Status = StatusEnum.Normal.ToInt32();
                // CreatorID stays null for anonymous visitors, and that null is what the anonymous
                // lookups in this class match on.
                if(_CurrentUser != null)
                {
                    cart.CreatorID = _CurrentUser.UserID;
                    cart.CreateAccount = _CurrentUser.UserName;
                }
                DbContext.Insert(cart);
            }

            return cart;
        }

        /// <summary>
        /// 获取购物车列表.
        /// </summary>
        /// <param name="tempCartID">购物车识别号.</param>
        /// <returns></returns>
        public async Task<List<ShopCartEx>> GetShopCartList(Guid? tempCartID, Guid? tempOrderID = null)
        {
            //取购物车列表
            var DbQuery = DbContext.Query<ShopCart>().Where(a => a.Status == StatusEnum.Normal.ToInt32());

            // Rows are selected with the same owner rule as AddToCart: by user when signed in,
            // otherwise by temporary cart ID with no creator.
            if(_CurrentUser != null)
            {
                DbQuery = DbQuery.Where(p => p.CreatorID == _CurrentUser.UserID);
            }
            else
            {
                DbQuery = DbQuery.Where(p => p.CartID == tempCartID && p.CreatorID == null);
            }

            //如要指定订单获取
            if(tempOrderID.ToGuid() != Guid.Empty)
            {
                DbQuery = DbQuery.Where(a => a.OrderID == tempOrderID);
            }

            DbQuery = DbQuery.OrderByDesc(a => a.CreateTime);

            // Rows without a ProductID are dropped here, so they are neither requested from
            // productService nor deleted below.
            var dbData = DbQuery.ToList()?.Where(a => a.ProductID.HasValue)?.ToList();

            if(dbData.IsListEmpty() == true)
            {
                return new List<ShopCartEx>();
            }

            List<ProductRequest> productRequests = dbData
                .Select(p => new ProductRequest
                {
                    PID = p.ProductID,
                    MFGPartNo = p.PartNo,
                    MFG = p.MFG,
                }).ToList();

            //取产品
            var productExList = await productService.RequestProducts(productRequests);

            //赋值产品数量
            dbData.ForEach(a =>
            {
                var product = productExList.FirstOrDefault(p => p.ProductID == a.ProductID);
                if(product != null)
                {
                    product.OrderQty = a.CartQty;
                }
            });

            productService.HandleData(productExList, true, false, true);

            //转换Ex列表
            var shopCartExList = new List<ShopCartEx>();
            var modifyShopCartExList = new List<ShopCartEx>();

            //结果处理
            dbData.ForEach(a =>
            {
                var shopCartEx = new ShopCartEx();
                a.MapTo(shopCartEx);

                var product = productExList.FirstOrDefault(p => p.ProductID == a.ProductID);
                if(product != null)
                {
                    // A positive OrderQty that differs from the stored CartQty replaces it. For
                    // example, stored 10 and OrderQty 8 gives CartQty 8, and the row is queued for
                    // write-back. An OrderQty of zero or less keeps the stored value.
                    if(product.OrderQty > 0 && product.OrderQty != shopCartEx.CartQty)
                    {
                        shopCartEx.CartQty = product.OrderQty.ToInt32();
                        modifyShopCartExList.Add(shopCartEx);
                    }

                    shopCartEx.Product = product;
                    shopCartExList.Add(shopCartEx);
                }
                else
                {
                    //如果产品已经被下架，则删除购物车该产品
                    DbContext.DeleteByKey<ShopCart>(a.DtlID);
                }
            });

            //修改数量
            modifyShopCartExList.ForEach(a =>
            {
                var dbData = DbContext.Query<ShopCart>().FirstOrDefault(p => p.DtlID == a.DtlID);
                DbContext.TrackEntity(dbData);
                dbData.CartQty = a.CartQty;
                DbContext.Update(dbData);
            });

            return shopCartExList;
        }

        /// <summary>
        /// 获取购物车数量.
        /// </summary>
        /// <param name="TempCartID">购物车识别号.</param>
        /// <returns></returns>
        public int GetShopCount(Guid? TempCartID)
        {
            int count;

            // Counts cart rows, not the sum of their quantities, using the same owner rule as the
            // list.
            var DbQuery = DbContext.Query<ShopCart>().Where(a => a.Status == StatusEnum.Normal.ToInt32());

            if(_CurrentUser == null)
            {
                count = DbQuery.Where(a => a.CartID == TempCartID && a.CreatorID == null).Count();
            }
            else
            {
                count = DbQuery.Where(a => a.CreatorID == _CurrentUser.UserID).Count();
            }

            return count;
        }

        /// <summary>
        /// 取得购物车详情.
        /// </summary>
        /// <param name="id">明细ID.</param>
        /// <returns></returns>
        public ShopCart GetCartDtl(Guid? id)
        {
            // No owner or status filter is applied; returns null when no row has this DtlID.
            return DbContext.Query<ShopCart>().FirstOrDefault(p => p.DtlID == id);
        }

        /// <summary>
        /// 去结账.
        /// </summary>
        /// <returns></returns>
        public Guid? ToCheckOut(Guid?[] ids)
        {
            // Checkout needs a signed-in user.
            if(_CurrentUser == null)
            {
                throw new Warning("0");
            }

            Guid tempOrdeID = Guid.NewGuid();

            // Rows are matched only by membership of DtlID in ids. The new order ID is returned
            // when at least one row was updated; otherwise Guid.Empty is returned.
            if(DbContext.Update<ShopCart>(a => ids.Contains(a.DtlID), a => new ShopCart()
            {
                OrderID = tempOrdeID
            }) >= 1)
            {
                return tempOrdeID;
            }
            else
            {
                return Guid.Empty;
            }
        }

        /// <summary>
        /// 更新购物车状态.
        /// </summary>
        /// <param name="userID">Guid?.</param>
        /// <param name="tempOrderID">Guid?.</param>
        public void UpdateShopCartStatus(Guid? userID, Guid? tempOrderID)
        {
            // Only this user's Normal rows carrying the order ID move to Inuse. They then drop out
            // of the list, the count and the merge in AddToCart.
            DbContext.Update<ShopCart>(a => a.CreatorID == userID && a.OrderID == tempOrderID && a.Status == StatusEnum.Normal.ToInt32(), a => new ShopCart()
            {
                Status = StatusEnum.Inuse.ToInt32()
            });

            return;
        }

        /// <summary>
        /// 修改购物车.
        /// </summary>
        /// <param name="result">输入模型.</param>
        /// <returns></returns>
        public async Task<string> Modify(ShopCartInputDto result)
        {
            ShopCart cart = null;
            // An empty DtlID skips the lookup and is reported the same way as a row that does not
            // exist.
            if(result.DtlID.ToGuid() != Guid.Empty)
            {
                cart = this.GetCartDtl(result.DtlID);
            }

            if(cart == null)
            {
                throw new Warning(_configData.WarningMsg.txt65);
            }

            DbContext.TrackEntity(cart);
            // A quantity of zero or less leaves CartQty unchanged, but Update still runs; no
            // MallQty cap is applied here.
            if(result.OrderQty > 0) { cart.CartQty = result.OrderQty; }

            DbContext.Update(cart);

            return "ok";
        }

        /// <summary>
        /// 移除.
        /// </summary>
        /// <param name="id">明细ID.</param>
        /// <returns></returns>
        public string Remove(Guid id)
        {
            if(id.ToGuid() == Guid.Empty) { throw new Warning(_configData.WarningMsg.txt66); }
            // Deletes by DtlID with no owner check and returns "ok" whether or not a row matched.
            DbContext.Delete<ShopCart>(a => a.DtlID == id);
            return "ok";
        }

        /// <summary>
        /// 根据DtlID数组移除购物车.
        /// </summary>
        /// <param name="ids">DtlID数组.</param>
        /// <returns></returns>
        public string RemoveByIds(Guid?[] ids)
        {
            // A null or empty array is rejected before the delete.
            if(ids == null || ids.Any() == false) { throw new Warning(_configData.WarningMsg.txt66); }
            DbContext.Delete<ShopCart>(p => ids.Contains(p.DtlID));

            return "ok";
        }
    }
}
