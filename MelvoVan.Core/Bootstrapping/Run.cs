/*
 * Holds one process-wide, reassignable BootstrapResult instance, created before the class is first
 * used.
 */
namespace MelvoVan.Core.Bootstrapping
{
    public static class Run
    {
        public static BootstrapResult Bootstrapper = new BootstrapResult();
    }
}
