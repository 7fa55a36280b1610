/*
 * Sort direction stored as 1 or 2; the default value 0 names neither.
 */
namespace BELRIVEL.Entity;

public enum SortEnum
{
    ASC = 1,

    DESC = 2
}
