using Xamarin.Forms;

namespace MelvoVan.Fico.UI.Controls
{
    /// <summary>
    /// A button with an outline: colours 1 for the normal state, colours 2 while pressed.
    /// </summary>
    public class FancyButton : Button
    {
        public Color TextColor1 { get; set; }

        public Color TextColor2 { get; set; }

        public Color BackgroundColor1 { get; set; }

        public Color BackgroundColor2 { get; set; }
    }
}
