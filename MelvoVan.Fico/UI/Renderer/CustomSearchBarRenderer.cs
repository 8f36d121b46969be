/*
 * Restyles every Xamarin.Forms SearchBar on Android. It finds the platform SearchView's inner
 * views through framework resource ids looked up by name and gives them fixed colors. The styling
 * runs once, when a renderer first gets an element.
 */
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Color = Android.Graphics.Color;

[assembly: ExportRenderer(typeof(SearchBar), typeof(MelvoVan.Fico.UI.Renderer.CustomSearchBarRenderer))]

namespace MelvoVan.Fico.UI.Renderer
{
    public class CustomSearchBarRenderer : SearchBarRenderer
    {
        public CustomSearchBarRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<SearchBar> e)
        {
            base.OnElementChanged(e);

            // Returns when the renderer moves from one element to another or is being detached, so
            // the styling runs only on first attachment.
            if (e.OldElement != null || Element == null)
                return;

            // SdkInt is compared as a number: API level 24 and above get a fixed height request of
            // 40, and lower levels keep their own height.
            if ((int)Android.OS.Build.VERSION.SdkInt >= 24)
            {
                Element.HeightRequest = 40;
            }

            var searchView = Control;

            // --------------------------------------------------
            // Set background color to default search bar color 
            // --------------------------------------------------

            var searchTextId = searchView.Context.Resources.GetIdentifier("android:id/search_src_text", null, null);

            // The id found by name above identifies the text field inside the SearchView's own
            // layout.
            var searchText = searchView.FindViewById(searchTextId) as global::Android.Widget.EditText;

            // Background color
            // -----------------
            searchText.SetBackgroundColor(Color.Rgb(225, 225, 225));

            // Text color
            // -----------
            searchText.SetTextColor(Color.Rgb(32, 32, 32));

            // Hint text color
            // ----------------
            searchText.SetHintTextColor(Color.Rgb(128, 128, 128));

            // --------------------------------------------------
            // Removing search bar borders
            // --------------------------------------------------

            // Set search bar background color to clear
            // ------------------------------------------
            int searchPlateId = searchView.Context.Resources.GetIdentifier("android:id/search_plate", null, null);

            var searchPlate = searchView.FindViewById(searchPlateId);

            // The plate behind the text gets the same color as the text field, so both show as one
            // surface.
            searchPlate.SetBackgroundColor(Color.Rgb(225, 225, 225));

            // Set search bar close button (x) color to clear
            // -----------------------------------------------
            int closeBtnId = searchView.Context.Resources.GetIdentifier("android:id/search_close_btn", null, null);

            var closeBtn = searchView.FindViewById(closeBtnId);

            // Only the close button's background becomes transparent; its icon keeps its color.
            closeBtn.SetBackgroundColor(Color.Transparent);
        }
    }
}
