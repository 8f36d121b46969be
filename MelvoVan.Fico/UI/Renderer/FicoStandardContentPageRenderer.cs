/*
 * Registers this renderer for ContentPage through the assembly attribute, so those pages render
 * with PageRenderer's default behaviour.
 */
using Android.Content;
using Android.Runtime;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(ContentPage), typeof(MelvoVan.Fico.UI.Renderer.FicoStandardContentPageRenderer))]

namespace MelvoVan.Fico.UI.Renderer
{
    /// <summary>
    /// Adds nothing to PageRenderer beyond the Context-taking constructor.
    /// </summary>
    public class FicoStandardContentPageRenderer : PageRenderer
    {      
        /// <summary>
        /// Xamarin.Forms creates the renderer through this constructor and the context goes
        /// straight to the base.
        /// </summary>
        public FicoStandardContentPageRenderer(Context context) : base(context)
        {
        }

    }
}
