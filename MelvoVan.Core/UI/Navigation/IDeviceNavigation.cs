/*
 * Declares one device-level navigation action, BackMinimize, which takes no parameters and returns
 * nothing.
 */
namespace MelvoVan.Core.UI.Navigation
{
    public interface IDeviceNavigation
    {
        void BackMinimize();
    }
}
