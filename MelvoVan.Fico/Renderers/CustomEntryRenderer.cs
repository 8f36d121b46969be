/*
 * Registered as the Android renderer for Xamarin.Forms Entry; once the base renderer has set up
 * the native control, that control's background is replaced with a transparent GradientDrawable.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(Entry), typeof(MelvoVan.Fico.Renderers.CustomEntryRenderer))]

namespace MelvoVan.Fico.Renderers
{
    public class CustomEntryRenderer : EntryRenderer
    {
        public CustomEntryRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            // Runs first, so the base renderer has set up Control before its background is
            // replaced.
            base.OnElementChanged(e);
            
            var gd = new GradientDrawable();
            gd.SetColor(Android.Graphics.Color.Transparent);
            Control?.SetBackground(gd);
        }
    }
}
