/*
 * Base class that keeps the given app's Resources dictionary for derived classes to use.
 */
using Xamarin.Forms;

namespace MelvoVan.Core.UI.Styles
{
    public class StylesManagerBase
    {
        protected readonly ResourceDictionary Resource;

        public StylesManagerBase(IApp app)
        {
            this.Resource = app.Resources;
        }
    }
}
