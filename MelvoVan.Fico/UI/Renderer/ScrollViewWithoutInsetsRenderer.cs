/*
 * Registers a renderer for every ScrollView that adds nothing to the base ScrollViewRenderer and
 * only passes the context on.
 */
using Android.Content;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(Xamarin.Forms.ScrollView), typeof(MelvoVan.Fico.UI.Renderer.ScrollViewWithoutInsetsRenderer))]

namespace MelvoVan.Fico.UI.Renderer
{
  public class ScrollViewWithoutInsetsRenderer : ScrollViewRenderer
  {
    public ScrollViewWithoutInsetsRenderer(Context context) : base(context)
    {
    }
  }
}
