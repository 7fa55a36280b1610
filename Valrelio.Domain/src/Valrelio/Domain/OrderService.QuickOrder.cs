using System.Linq;
using Chloe;
using Valrelio.Entity;
using TALVARIO.DB;
using TALVARIO.Log;
using TALVARIO.Mapper;
using TALVARIO.Util;

namespace Valrelio.Domain;
public partial class OrderService : AppServiceBase<SalesOrder>, IOrderService
{
    /// <summary>
    /// 初始化快捷创单
    /// </summary>
    /// <returns></returns>
    public SalesOrderEx InitQuickOrder()
    {
        // AssembleAddress fills the delivery address here, so CountryCode must be set before the
        // courier list is fetched for that country.
        var res = new SalesOrderEx();
        AssembleAddress(res);
        //快递
        var expList = _commonService.GetExpressList(res.CountryCode, false);
        res.ExpressList = expList;
        var defualtExp = expList.FirstOrDefault(a => a.IsDefault.GetValueOrDefault());
        // Shipping stays 0 when no courier is flagged default.
        decimal? deFreight = 0;
        if (defualtExp != null)
        {
            res.ShipmentMethod = defualtExp.ExpressName;
            deFreight = defualtExp.BaseFee;
        }
        res.Freight = deFreight;

        res.PaymentMethod = PaymentMethod.COD.ToString();
        res.HandlingCharge = _commonService.CalcHandlingcharge(PaymentMethod.COD.ToString(), res.Freight.ToDecimal() + res.GoodsAmount.ToDecimal());
        // A null GoodsAmount or Freight counts as zero in the total, as in the ToDecimal
        // sum passed to the fee calculation.
        res.TotalAmount = res.GoodsAmount.ToDecimal() + res.Freight.ToDecimal() + res.HandlingCharge;
        return res;
    }
}
