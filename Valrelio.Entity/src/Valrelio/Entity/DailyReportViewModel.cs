using System.Diagnostics.CodeAnalysis;

namespace Valrelio.Entity
{
}
