/*
 * Replaces the renderer of every plain Xamarin.Forms Button on Android so its text keeps the
 * casing it was given instead of being shown in capitals.
 */
using Android.Content;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Button = Xamarin.Forms.Button;

[assembly: ExportRenderer(typeof(Xamarin.Forms.Button), typeof(MelvoVan.Fico.UI.Renderer.ButtonCanvasRenderer))]

namespace MelvoVan.Fico.UI.Renderer
{
    public class ButtonCanvasRenderer : ButtonRenderer
    {
        public ButtonCanvasRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
        {
            base.OnElementChanged(e);

            // Control may be null here, hence the conditional call.
            Control?.SetAllCaps(false);
        }
    }
}
