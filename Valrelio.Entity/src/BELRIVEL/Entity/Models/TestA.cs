/*
 * Empty class with default internal access that declares no members.
 */
using BELRIVEL.Entity.Dtos;

namespace BELRIVEL.Entity.Models;

    class TestA
    {
    }
