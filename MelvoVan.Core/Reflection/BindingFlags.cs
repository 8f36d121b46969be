/*
 * Flag values meant to be combined with bitwise OR; for example, Instance | Public equals 0x0003.
 */
using System;

namespace MelvoVan.Core.Reflection
{
    [Flags]
    public enum BindingFlags
    {
        None = 0,
        Instance = 0x0001,
        Public = 0x0002,
        Static = 0x0004,
        FlattenHierarchy = 0x0008,
        SetProperty = 0x2000,
    }
}
