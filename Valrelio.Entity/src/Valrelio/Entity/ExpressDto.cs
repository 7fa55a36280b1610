/*
 * Request shapes for shipments: one for adding, one for updating by Id, and a paged query that
 * extends BaseQuery. Add and update both start Type at ExpressTypeEnum.Outbound, so a request that
 * leaves Type unset keeps that value. Uploaded files bind to lists of IFormFile.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Http;

namespace Valrelio.Entity;

public class AddExpressDto
{
    public ExpressTypeEnum? Type { get; set; } = ExpressTypeEnum.Outbound;

    public Guid? SourceId { get; set; }

    public Guid? OrderId { get; set; }

    public string SourceNo { get; set; } = string.Empty;

    public string ExpressNo { get; set; } = string.Empty;

    public string ExpressCompany { get; set; } = string.Empty;

    public decimal? Freight { get; set; }

    public FreightSettlementEnum? FreightSettlement { get; set; }
    public string Currency { get; set; } = string.Empty;

    /// <summary>
    /// Has no initialiser, so it is null until something assigns it.
    /// </summary>
    public List<IFormFile> FormFiles { get; set; }
}

public class UpdateExpressDto
{
    public Guid? Id { get; set; }

    public ExpressTypeEnum? Type { get; set; } = ExpressTypeEnum.Outbound;

    public string ExpressNo { get; set; } = string.Empty;

    public string ExpressCompany { get; set; } = string.Empty;

    public decimal? Freight { get; set; }

    public FreightSettlementEnum? FreightSettlement { get; set; }
    public string Currency { get; set; } = string.Empty;

    public List<IFormFile> FormFiles { get; set; }
    public string FileUrls { get; set; }
}

public class GetExpressPageListDto : BaseQuery
{
    public Guid? SourceId { get; set; }

    public string SourceNo { get; set; }
    public string OrderNo { get; set; }
    public string ExpressNo { get; set; }

    /// <summary>
    /// Starts as an empty list rather than null, unlike the other filters here, which have no
    /// initialiser.
    /// </summary>
    public List<int?> TypeList { get; set; } = new();
}
