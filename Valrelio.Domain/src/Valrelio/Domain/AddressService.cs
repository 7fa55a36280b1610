/*
 * Keeps each user's saved addresses and their default shipping and billing flags. Every query and
 * write is filtered by the caller's ID, taken from the current user or else from the fallback user
 * ID, so rows owned by other creators are never matched. Saving and deleting both end by
 * reconciling defaults: an address flagged as default clears that flag on the user's other
 * addresses, and when a type has no default, the first address found is promoted.
 */
using Valrelio.Entity;
using TALVARIO.AutoMapper;
using TALVARIO.Util;

namespace Valrelio.Domain;

public class AddressService : AppServiceBase<AddressInfo>, IAddressService
{
    /// <summary>
    /// 添加/修改地址
    /// </summary>
    /// <param name="addressID"></param>
    /// <param name="model"></param>
    public string SaveAddress(Guid? addressID, AddressInputDto model)
    {
        // A null model is rejected before any database work, so no row is created or changed.
        if (model == null)
            throw new Warning(_configData.WarningMsg.txt30);

        // The signed-in user's ID wins, and the fallback ID is used only when there is no current
        // user; uid can still end up null.
        Guid? uid = _CurrentUser?.UserID ?? _UserID;
        try
        {
            AddressInfo entity = null;
            SQLAction sql = SQLAction.Insert;
            // A null or empty ID means insert. Any other ID must match an existing row created by
            // this user, otherwise a warning is thrown instead of inserting.
            if (addressID.ToGuid() != Guid.Empty)
            {
                entity = DbContext.Query<AddressInfo>().FirstOrDefault(a => a.AddressID == addressID && a.CreatorID == uid);
                if (entity == null)
                    throw new Warning(_configData.WarningMsg.txt68);
                DbContext.TrackEntity(entity);
                sql = SQLAction.Update;
            }
            else
            {
                entity = new AddressInfo();
                entity.AddressID = Guid.NewGuid();
                entity.CreateTime = DateTime.Now;
                entity.CreatorID = uid;
            }
            model.MapTo(entity);
            if (sql == SQLAction.Insert)
            {
                DbContext.Insert(entity);
            }
            else
            {
                DbContext.Update(entity);
            }
            // This runs after the write so that the user's other addresses are reconciled against
            // the saved row's flags.
            CheckAndSetDefault(entity);
            return _configData.SuccessMsg.txt2;
        }
        catch (Exception ex) when (ex is not Warning)
        {
            // Any failure other than a Warning is replaced by a configured message, with the original
            // kept as the inner exception.
            throw new Exception(_configData.WarningMsg.txt68, ex);
        }
    }

    /// <summary>
    /// 删除地址
    /// </summary>
    /// <param name="addressID"></param>
    public string DeleteAddress(Guid? addressID)
    {
        // A null or empty ID is refused. A non-empty ID that matches nothing deletes no rows and
        // still returns ok.
        if (addressID.ToGuid() == Guid.Empty)
            throw new Warning(_configData.WarningMsg.txt56);

        Guid? uid = _CurrentUser?.UserID ?? _UserID;

        try
        {
            DbContext.Delete<AddressInfo>(a => a.AddressID == addressID && a.CreatorID == uid);
            // Deleting a default address can leave a type with no default, so both types are
            // checked and a remaining address is promoted if needed.
            CheckIfHasDefault(AddressType.ShippingAddress);
            CheckIfHasDefault(AddressType.BillingAddress);
        }
        catch (Exception ex)
        {
            // Any failure, including one from the default checks, surfaces as a Warning carrying
            // the original message.
            throw new Warning(ex.Message);
        }
        return "ok";
    }

    /// <summary>
    /// 获取某用户地址列表
    /// </summary>
    /// <returns></returns>
    public List<AddressInfo> AddressList()
    {
        Guid? uid = _CurrentUser?.UserID ?? _UserID;

        return DbContext.Query<AddressInfo>().Where(a => a.CreatorID == uid).ToList();
    }

    public AddressInfo GetAddress(Guid? addressID)
    {
        Guid? uid = _CurrentUser?.UserID ?? _UserID;

        // Returns null when the ID is unknown or belongs to another creator.
        return DbContext.Query<AddressInfo>().FirstOrDefault(a => a.AddressID == addressID && a.CreatorID == uid);
    }

    /// <summary>
    /// 设置默认的地址
    /// </summary>
    /// <param name="addressType">地址类型，1为收货地址，2为账单地址</param>
    public void SetDefault(Guid? addressID, AddressType addressType)
    {
        Guid? uid = _CurrentUser?.UserID ?? _UserID;

        if (addressType == AddressType.ShippingAddress)
        {
            // One bulk update covers all of the user's addresses: the matching row gets true and
            // every other row gets false. For example, with addresses A, B and C and addressID B,
            // only B stays flagged.
            DbContext.Update<AddressInfo>(a => a.CreatorID == uid, a => new AddressInfo
            {
                IsDefShipAddr = a.AddressID == addressID
            });
        }
        else if (addressType == AddressType.BillingAddress)
        {
            DbContext.Update<AddressInfo>(a => a.CreatorID == uid, a => new AddressInfo
            {
                IsDefBillAddr = a.AddressID == addressID
            });
        }
    }

    /// <summary>
    /// 检查是否有默认的
    /// </summary>
    /// <param name="addressType"></param>
    public void CheckIfHasDefault(AddressType addressType)
    {
        Guid? uid = _CurrentUser?.UserID ?? _UserID;

        // Without a user ID, nothing is checked or promoted.
        if (uid == null)
            return;

        if (addressType == AddressType.ShippingAddress)
        {
            var defaultEntity = DbContext.Query<AddressInfo>().FirstOrDefault(a => a.CreatorID == uid && a.IsDefShipAddr == true);
            if (defaultEntity == null)
            {
                // No ordering is applied, so which address becomes the default depends on the row
                // order the query returns.
                var entity = DbContext.Query<AddressInfo>().Where(a => a.CreatorID == uid).FirstOrDefault();

                if (entity != null)
                {
                    DbContext.TrackEntity(entity);
                    entity.IsDefShipAddr = true;
                    DbContext.Update(entity);
                }
            }
        }
        else
        {
            var defaultEntity = DbContext.Query<AddressInfo>().FirstOrDefault(a => a.CreatorID == uid && a.IsDefBillAddr == true);
            if (defaultEntity == null)
            {
                var entity = DbContext.Query<AddressInfo>().Where(a => a.CreatorID == uid).FirstOrDefault();

                if (entity != null)
                {
                    DbContext.TrackEntity(entity);
                    entity.IsDefBillAddr = true;
                    DbContext.Update(entity);
                }
            }
        }
    }

    /// <summary>
    /// 添加&修改&删除时，检查是否有设置默认
    /// </summary>
    public void CheckAndSetDefault(AddressInfo model)
    {
        // A set flag makes this row the only default of its type. Otherwise the code only ensures
        // that some default exists, which may promote another address or this one.
        if(model.IsDefShipAddr.ToBooleanHasNull())
        {
            SetDefault(model.AddressID, AddressType.ShippingAddress);
        }
        else
        {
            CheckIfHasDefault(AddressType.ShippingAddress);
        }

        if (model.IsDefBillAddr.ToBooleanHasNull())
        {
            SetDefault(model.AddressID, AddressType.BillingAddress);
        }
        else
        {
            CheckIfHasDefault(AddressType.BillingAddress);
        }
    }
}
