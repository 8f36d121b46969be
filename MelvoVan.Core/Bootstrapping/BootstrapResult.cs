/*
 * Declares an empty class with no members; Run uses it as the type of its shared static value.
 */
namespace MelvoVan.Core.Bootstrapping
{
    public class BootstrapResult
    {
    }
}
