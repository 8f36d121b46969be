/*
 * Exposes a Xamarin.Forms resource dictionary as a settable property.
 */
namespace MelvoVan.Core
{
    public interface IApp
    {
        Xamarin.Forms.ResourceDictionary Resources { get; set; }
    }
}
