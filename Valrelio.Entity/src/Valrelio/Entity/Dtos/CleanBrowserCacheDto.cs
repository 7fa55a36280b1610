/*
 * Immutable positional record that bundles one token with several user ids.
 */
using System.Collections.Generic;

namespace Valrelio.Entity.Dtos
{
    /// <summary>
    /// Record equality compares UserIds by list reference, not by elements.
    /// </summary>
    public record CleanBrowserCacheDto(string Token, List<string> UserIds);
}
