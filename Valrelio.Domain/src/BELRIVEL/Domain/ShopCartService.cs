/*
 * Keeps shopping-cart rows for guests and signed-in users. A guest's rows share a temporary CartID
 * and have a null CreatorID, and a user's rows carry that user's ID. Status 1 marks an active row,
 * and every query here filters on it. AddToCart either adds quantity to a matching active row or
 * inserts a new one, capped by the product's MallQty. GetShopCartList hands a guest's rows to the
 * user at sign-in, loads product data through productService, deletes rows with no matching
 * product, and merges duplicate products. ToCheckOut stamps the chosen rows with a new order ID,
 * and UpdateShopCartStatus later sets those rows to status 2.
 */
using Chloe;
using BELRIVEL.Entity;
using KellermanSoftware.CompareNetObjects;
using Nest;
using Newtonsoft.Json;
using TALVARIO.AutoMapper;
using TALVARIO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NFile = System.IO.File;
using ShopCartEx = BELRIVEL.Entity.ShopCartEx;
using ShopCart = BELRIVEL.Entity.ShopCart;
namespace BELRIVEL.Domain


{
    /// <summary>
    /// 购物车服务层
    /// </summary>
    public class ShopCartService : AppServiceBase<ShopCart>, IShopCartService
    {
        /// <summary>
        /// 公共类
        /// </summary>
        public CommonService _commonService { get; set; }

        /// <summary>
        /// Supplies the prices for AddToCart and the product details for GetShopCartList, so it
        /// must be set before either runs.
        /// </summary>
        public ProductService productService { get; set; }




        /// <summary>
        /// 购物车里添加数据
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        /// <exception cref="Warning"></exception>
        public ShopCart AddToCart(ShopCartInputDto result)
        {
            if (result == null) { throw new Warning("Parameter is required"); }

            // Each failed check throws a Warning with its own short code.
            if (result.ProductID.ToInt32() == 0)
            {
                throw new Warning("0");
            }
            if (result.OrderQty.ToInt32() <= 0)
            {
                throw new Warning("1");
            }
            var num = result.ProductID;
            var qty = result.OrderQty.ToInt32();
            // The price lookup takes a list, and only the first entry for this one ID is used; its
            // MallQty caps the cart quantity below.
            var price = productService.GetProductPriceListByIds(new List<int?>() { num })?.FirstOrDefault();
            if (price == null)
            {
                throw new Warning("Not find product");
            }

            var _currency = _Currency;
            ShopCart cartDt = null;
            var query = DbContext.Query<ShopCart>().Where(p => p.ProductID == num && p.Status == 1);
            // A guest matches only rows of the temporary cart that have no creator. A signed-in
            // user matches any active row of theirs for this product, whatever its CartID.
            if (_CurrentUser == null) { cartDt = query.FirstOrDefault(p => p.CartID == result.TempCartID && p.CreatorID == null); }
            else { cartDt = query.FirstOrDefault(p => p.CreatorID == _CurrentUser.UserID); }

            if (cartDt != null)
            {
                // Tracking the fetched row lets Update save the changed quantity.
                DbContext.TrackEntity(cartDt);
                cartDt.CartQty += qty;
                // Example: 3 in the cart plus 5 added gives 8, and with MallQty 6 the quantity is
                // set to 6.
                if (cartDt.CartQty > price.MallQty)
                {
                    cartDt.CartQty = price.MallQty.ToInt32();
                }
                DbContext.Update(cartDt);
            }
            else
            {
                cartDt = new ShopCart()
                {
                    DtlID = Guid.NewGuid(),
                    CartQty = qty,
                    ProductID = num,
                    PartNo = result.PartNo,
                    MFG = result.MFG,
                    CartID = result.TempCartID
                };
                cartDt.CreateTime = DateTime.Now;
                cartDt.Status = 1;
                // Guest rows keep CreatorID null, which later queries use to tell them apart from
                // user rows.
                if (_CurrentUser != null)
                {
                    cartDt.CreatorID = _CurrentUser.UserID;
                    cartDt.CreateAccount = _CurrentUser.UserName;
                }
                DbContext.Insert(cartDt);
            }

            return cartDt;
        }

        /// <summary>
        /// 取得购物车列表
        /// </summary>
        /// <param name="tempCartID"></param>
        /// <returns></returns>
        public async Task<List<ShopCartEx>> GetShopCartList(Guid? tempCartID, Guid? tempOrderID = null)//tempCartID临时购物车ID
        {
            

            // Collects the guest row IDs before the update below fills in CreatorID, because after
            // that the rows can no longer be found by a null creator.
            var guestCartIds = new List<Guid>();
            if (_CurrentUser != null && tempCartID != null)
            {
                guestCartIds = DbContext.Query<ShopCart>().Where(p => p.CartID == tempCartID && p.CreatorID == null).Select(p => p.DtlID).ToList();
                // Hands the guest's rows to the signed-in user before the main query runs.
                await DbContext.UpdateAsync<ShopCart>(
                                        p => p.CartID == tempCartID && p.CreatorID == null,
                                        p => new ShopCart()
                                        {
                                            CreatorID = _CurrentUser.UserID
                                        });
            }

            var query = DbContext.Query<ShopCart>().Where(a => a.Status == 1);//查询未被结算或删除的购物车数据
            // For a user, the filter also keeps unclaimed rows of the temporary cart.
            if (_CurrentUser == null)
                query = query.Where(a => a.CartID == tempCartID && a.CreatorID == null);
            else
                query = query.Where(a => a.CreatorID == _CurrentUser.UserID || (a.CartID == tempCartID && a.CreatorID == null));
            // A non-empty order ID narrows the list to rows stamped by ToCheckOut.
            if (StringExt.ToGuid(tempOrderID) != Guid.Empty)
            {
                query = query.Where(a => a.OrderID == tempOrderID);
            }
            query = query.OrderByDesc(a => a.CreateTime);
            // Rows without a ProductID are dropped before the product lookup.
            var cartList = query.ToList()?.Where(a => a.ProductID != null)?.ToList();

            if (cartList.IsListEmpty()) { return new List<ShopCartEx>(); }

            var request = cartList.Select(p => new ProductRequest { PID = p.ProductID, MFGPartNo = p.PartNo, MFG = p.MFG }).ToList();
            // All rows' products are fetched in one batch and matched back by ProductID.
            var productExList = await productService.RequestProducts(request);


            cartList.ForEach(a =>
            {
                var productEx = productExList.FirstOrDefault(p => p.ProductID == a.ProductID);
                if (productEx != null)
                {
                    // Copies the cart quantity onto the product entry before it is passed to
                    // HandleData.
                    productEx.OrderQty = a.CartQty;
                }
            });

            productService.HandleData(productExList, true, false, true);

            //购物车页面显示的全部数据
            var shopCartExList = new List<ShopCartEx>();

            cartList.ForEach(a =>
            {
                var ex = new ShopCartEx().MapTo(a);
                // If the batch returned no product for a row, the row is deleted from the database
                // and left out of the result.
                var product = productExList.FirstOrDefault(p => p.ProductID == a.ProductID);
                if (product != null)
                {
                    ex.Product = product;
                    shopCartExList.Add(ex);
                }
                else
                {
                    //不存在的数据，需要从购物车内移除
                    DbContext.DeleteByKey<ShopCart>(a.DtlID);//未匹配到商品视为购物车已失效数据
                }
            });

            #region 登录后将临时购物车和当前用对应的购物车数据合并
            if (_CurrentUser != null && tempCartID != null)
            {
                //处理多余的重复数据
                var tempCartList = shopCartExList.Where(p => guestCartIds.Contains(p.DtlID)).ToList();//临时购物车
                // Rebuilds the result from the user's earlier rows only. The guest rows are then
                // added one at a time.
                shopCartExList = shopCartExList.Where(p => p.CreatorID == _CurrentUser.UserID && !guestCartIds.Contains(p.DtlID)).ToList();//当前用户购物车
                var willDelShopCartIds = new List<Guid>();
                tempCartList.ForEach(tp =>
                {
                    var cartEx = shopCartExList.FirstOrDefault(p => p.ProductID == tp.ProductID);
                    if (cartEx != null)
                    {
                        // Example: the user has 4, the guest row has 3 and MallQty is 5. The sum
                        // of 7 is over 5, so 5 is saved, and the guest row is queued for deletion.
                        cartEx.CartQty = cartEx.CartQty + tp.CartQty > cartEx.Product.MallQty ? (int)cartEx.Product.MallQty : cartEx.CartQty + tp.CartQty;
                        DbContext.Update<ShopCart>(s => s.DtlID == cartEx.DtlID, s => new ShopCart()
                        {
                            CartQty = cartEx.CartQty
                        });
                        willDelShopCartIds.Add(tp.DtlID);
                    }
                    else
                    {
                        // A guest product the user did not already have stays as its own row.
                        shopCartExList.Add(tp);
                    }
                });

                await DbContext.DeleteAsync<ShopCart>(s => willDelShopCartIds.Contains(s.DtlID));//删除临时购物车数据

                // Guest rows that were not merged are assigned to the user.
                var mergeToUserShopCartIds = tempCartList.Where(t => !willDelShopCartIds.Contains(t.DtlID)).Select(t => t.DtlID).ToList();
                await DbContext.UpdateAsync<ShopCart>(s => mergeToUserShopCartIds.Contains(s.DtlID), s => new ShopCart()
                {
                    CreatorID = _CurrentUser.UserID
                });

            }
            #endregion

            return shopCartExList;
        }

        /// <summary>
        /// 得到购物车数量
        /// </summary>
        /// <param name="TempCartID"></param>
        /// <returns></returns>
        public int GetShopCount(Guid? TempCartID)
        {
            int cartCount = 0;
            // Counts rows, not the sum of quantities. For a user it counts only their own rows,
            // while GetShopCartList also includes unclaimed rows of the temporary cart.
            var query = DbContext.Query<ShopCart>().Where(a => a.Status == 1);//查询未被结算或删除的购物车数据
            if (_CurrentUser == null)
                cartCount = query.Where(a => a.CartID == TempCartID && a.CreatorID == null).Count();
            else
                cartCount = query.Where(a => a.CreatorID == _CurrentUser.UserID).Count();
            return cartCount;
        }

        /// <summary>
        /// 取得购物车数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ShopCart GetCartDtl(Guid? id)
        {
            // Looks up the row by DtlID alone, with no owner or status filter, so callers must
            // check ownership themselves, as Modify does with IsOwnCartItem.
            return DbContext.Query<ShopCart>().FirstOrDefault(p => p.DtlID == id);
        }

        /// <summary>
        /// 结算
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        /// <exception cref="Warning"></exception>
        public Guid? ToCheckOut(Guid?[] ids)
        {
            //no login user forbide
            if (_CurrentUser == null)
                throw new Warning("0");
            // The new order ID only marks cart rows at this point. GetShopCartList can filter by
            // it, and UpdateShopCartStatus uses it later.
            Guid tempOrdeID = Guid.NewGuid();
            var userId = _CurrentUser.UserID;
            // Only the given rows that belong to the current user are stamped; other IDs are
            // ignored.
            int rows = DbContext.Update<ShopCart>(a => ids.Contains(a.DtlID) && a.CreatorID == userId, a => new ShopCart()
            {
                OrderID = tempOrdeID
            });
            // Guid.Empty means no row matched.
            return rows >= 1 ? tempOrdeID : Guid.Empty;
        }

        /// <summary>
        /// 订单创建完成后更改购物车状态
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="tempOrderID"></param>
        public void UpdateShopCartStatus(Guid? userID, Guid? tempOrderID)
        {
            // Only active rows of this user and order become status 2, so they drop out of every
            // Status 1 query.
            DbContext.Update<ShopCart>(a => a.CreatorID == userID && a.OrderID == tempOrderID && a.Status == 1, a => new ShopCart()
            {
                Status = 2//status:2=已购物过的
            });
        }

        /// <summary>
        /// 更新购物车
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public async Task<string> Modify(ShopCartInputDto result)
        {
            ShopCart cartDt = null;
            // A DtlID that converts to Guid.Empty skips the lookup and fails the check below.
            if (StringExt.ToGuid(result.DtlID) != Guid.Empty)
            {
                cartDt = GetCartDtl(result.DtlID);
            }

            // A missing row and another user's row give the same Warning.
            if (cartDt == null || !IsOwnCartItem(cartDt)) { throw new Warning("Not found cart info"); }

            DbContext.TrackEntity(cartDt);
            // A zero or negative quantity leaves CartQty unchanged, but the row is still updated.
            // Unlike AddToCart, the new quantity is not capped by MallQty.
            if (result.OrderQty > 0)
            {
                cartDt.CartQty = result.OrderQty;
            }
            DbContext.Update(cartDt);
            return "ok";
        }

        /// <summary>
        /// 删除购物车单条数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string Remove(Guid id)
        {
            // An empty Guid is rejected before anything is deleted.
            if (StringExt.ToGuid(id) == Guid.Empty)
            {
                throw new Warning("There are no items to remove");
            }
            var userId = _CurrentUser?.UserID;
            // Deletes only a row with no creator or one owned by the current user. If no row
            // matches, nothing is deleted and "ok" is still returned.
            DbContext.Delete<ShopCart>(a => a.DtlID == id && (a.CreatorID == null || a.CreatorID == userId));

            return "ok";
        }

        /// <summary>
        /// Any caller may act on a guest row; a user row may only be changed by its owner.
        /// </summary>
        private bool IsOwnCartItem(ShopCart cart)
        {
            return cart.CreatorID == null || (_CurrentUser != null && cart.CreatorID == _CurrentUser.UserID);
        }

        /// <summary>
        /// 批量删除购物车数据
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        /// <exception cref="Warning"></exception>
        public string RemoveByIds(Guid?[] ids)
        {
            // A null or empty array is rejected.
            if (ids == null || !ids.Any())
            {
                throw new Warning("There are no items to remove");
            }
            var userId = _CurrentUser?.UserID;
            // Uses the same ownership rule as Remove, applied to every ID in the array.
            DbContext.Delete<ShopCart>(p => ids.Contains(p.DtlID) && (p.CreatorID == null || p.CreatorID == userId));
            return "ok";
        }
    }
}
