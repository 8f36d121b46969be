/*
 * A plain Button subtype that adds no members of its own.
 */
using Xamarin.Forms;

namespace MelvoVan.Fico.UI.Controls
{
    public class RoundedCornersButton : Button
    {
    }
}
