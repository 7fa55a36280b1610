/*
 * Request shapes for suppliers and their contacts: a paged supplier search that extends PageParam,
 * a minimal Id-and-name shape, and add and update shapes for a contact. The two contact shapes
 * carry the same fields, except that add links the contact to a supplier through SupplierId while
 * update carries the contact's own Id. Contact string fields start empty, not null.
 */
using TALVARIO.DB;

namespace Valrelio.Entity;

public class GetSupplierPageDto : PageParam
{
    public string Name { get; set; }

    public string Code { get; set; }

    /// <summary>
    /// Filters on several state values at once, and starts as an empty list.
    /// </summary>
    public List<int> State { get; set; } = new();

    public string Country { get; set; }

    public string Address { get; set; }

    public string ContactName { get; set; }

    public string Email { get; set; }

    public string Telephone { get; set; }
}

public class GetSupplierDto
{
    public Guid? Id { get; set; }

    public string Name { get; set; }
}

public class AddSupplierContactDto
{
    public Guid? SupplierId { get; set; }

    public string Name { get; set; } = string.Empty;

    public int? State { get; set; }

    public string Address { get; set; } = string.Empty;

    public string Telephone { get; set; } = string.Empty;

    public string Email { get; set; } = string.Empty;

    public string WeChat { get; set; } = string.Empty;

    public string QQ { get; set; } = string.Empty;

    public string Position { get; set; } = string.Empty;
}

public class UpdateSupplierContactDto
{
    public Guid? Id { get; set; }

    public string Name { get; set; } = string.Empty;

    public int? State { get; set; }

    public string Address { get; set; } = string.Empty;

    public string Telephone { get; set; } = string.Empty;

    public string Email { get; set; } = string.Empty;

    public string WeChat { get; set; } = string.Empty;

    public string QQ { get; set; } = string.Empty;

    public string Position { get; set; } = string.Empty;
}
