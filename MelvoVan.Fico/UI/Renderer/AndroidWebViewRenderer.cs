/*
 * Sets up every Xamarin.Forms WebView on Android so that it keeps no form data, passwords or
 * cached pages, and gives it a fixed grey background.
 */
using Android.Content;
using Android.Graphics;
using Android.Webkit;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using WebView = Android.Webkit.WebView;
using Color = Android.Graphics.Color;

[assembly: ExportRenderer(typeof(Xamarin.Forms.WebView), typeof(MelvoVan.Fico.UI.Renderer.AndroidWebViewRenderer))]

namespace MelvoVan.Fico.UI.Renderer
{
    public class AndroidWebViewRenderer : Xamarin.Forms.Platform.Android.WebViewRenderer
    {
        public AndroidWebViewRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.WebView> e)
        {
            base.OnElementChanged(e);

            // Stored form data is cleared before saving is turned off, so earlier entries are
            // removed as well as new ones not kept.
            Control.ClearFormData();
            Control.Settings.SavePassword = false;
            Control.Settings.SaveFormData = false;
            Control.Settings.CacheMode = CacheModes.NoCache;
            Control.Settings.SetAppCacheEnabled(false);
            Control.SetBackgroundColor(Color.Rgb(242, 242, 242));
        }
    }
}
