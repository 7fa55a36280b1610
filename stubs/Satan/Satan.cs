// Stand-in for the Satan ERP's DTO library (not available here): MapperImp imports its
// namespace and uses nothing from it.
namespace Satan.DirectEntry.Dtos { internal static class Placeholder { } }
