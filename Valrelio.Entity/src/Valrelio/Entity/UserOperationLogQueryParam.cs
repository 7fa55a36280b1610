/*
 * Operation-log query that extends BaseQuery with a filter on a list of user ids.
 */
using System;
using System.Collections.Generic;

namespace Valrelio.Entity;

public class UserOperationLogQueryParam : BaseQuery
{
    public List<Guid?> UserIds { get; set; }
}
