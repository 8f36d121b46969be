/*
 * Launches the app's MainActivity and checks the native Android views that the app's Forms
 * renderers produce: backgrounds and colours, input flags, the main tab bar and its badges, button
 * states and touch handling, and the view helpers. Render launches the app and asks the Forms
 * platform for an element's renderer, keeping the activity in _activity. Control takes the first
 * native child of a type from that renderer's view, and ColorOf reads a plain colour background.
 * The main tab bar tests call Launch directly and read the application's MainPage instead of
 * rendering their own page.
 */
using System.Linq;
using System.Threading.Tasks;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Google.Android.Material.Tabs;
using MelvoVan.Fico;
using MelvoVan.Fico.UI.Controls;
using MelvoVan.Fico.UI.Renderer;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using Xunit;
using static MelvoVan.Tests.AppTests;
using AColor = Android.Graphics.Color;
using AView = Android.Views.View;
using ViewExtensions = MelvoVan.Fico.UI.Controls.ViewExtensions;

namespace MelvoVan.Tests
{
    public class RendererTests
    {
        /// <summary>
        /// Set by each Render; the image-handler and ViewExtensions tests reuse it as an Android
        /// context.
        /// </summary>
        static MainActivity _activity;

        /// <summary>
        /// The renderer that the Forms platform creates for the element, on a started app.
        /// </summary>
        static IVisualElementRenderer Render(VisualElement element, bool landscape = false)
        {
            _activity = Launch(landscape: landscape);
            return Platform.CreateRendererWithContext(element, _activity);
        }

        /// <summary>
        /// The search is depth-first and takes the first match, so for an Entry this is the
        /// EditText inside the renderer's view group.
        /// </summary>
        static TControl Control<TControl>(VisualElement element) where TControl : AView => ((ViewGroup)Render(element).View).FindChildOfType<TControl>();

        /// <summary>
        /// Only works for a ColorDrawable background; any other drawable makes the cast throw.
        /// </summary>
        static int ColorOf(AView view) => ((ColorDrawable)view.Background).Color;

        /// <summary>
        /// Builds the app's main tab page with one NavigationPage per title, so each test chooses
        /// the tab order and count.
        /// </summary>
        static TabbedPage Tabs(params string[] titles)
        {
            var page = new FicoMainNavigationTabbedPage();
            foreach (var title in titles)
                page.Children.Add(new NavigationPage(new ContentPage()) { Title = title, IconImageSource = "blank.svg" });
            return page;
        }

        [Fact]
        public void EntryAndEditor_GetATransparentBackground()
        {
            Assert.Equal(AColor.Transparent.ToInt(), ((GradientDrawable)Control<EditText>(new Entry()).Background).Color);
            var editor = Control<EditText>(new Editor());
            Assert.Equal(AColor.Transparent.ToInt(), ((GradientDrawable)editor.Background).Color);
            // Besides the transparent background, the editor turns suggestions off and shows a
            // Search action key.
            Assert.Equal((Android.Text.InputTypes.TextFlagNoSuggestions, Android.Views.InputMethods.ImeAction.Search), (editor.InputType, editor.ImeOptions));
        }

        [Fact]
        public void FancyButton_ChangesFillStrokeAndTextWhilePressed()
        {
            var button = new FancyButton { TextColor1 = Xamarin.Forms.Color.Black, TextColor2 = Xamarin.Forms.Color.White, BackgroundColor1 = Xamarin.Forms.Color.White, BackgroundColor2 = Xamarin.Forms.Color.Red };
            var control = Control<Android.Widget.Button>(button);

            button.Layout(new Rectangle(0, 0, 120, 48));

            var states = (StateListDrawable)control.Background;
            // State 0 is taken as the pressed state and state 1 as the normal one: pressed fills
            // with BackgroundColor2, strokes in white and rounds by App.NumPadRadius, while normal
            // fills with BackgroundColor1.
            var pressed = (GradientDrawable)states.States[0].Drawable;
            Assert.Equal(((int?)AColor.Rgb(255, 0, 0).ToInt(), AColor.Rgb(255, 255, 255).ToInt(), App.NumPadRadius), (pressed.Color, pressed.StrokeColor, pressed.CornerRadius));
            Assert.Equal(AColor.Rgb(255, 255, 255).ToInt(), ((GradientDrawable)states.States[1].Drawable).Color);
            // Text follows TextColor2 while pressed and TextColor1 otherwise.
            Assert.Equal(AColor.Rgb(255, 255, 255).ToInt(), control.TextColors.GetColorForState(new[] { Android.Resource.Attribute.StatePressed }, 0));
            Assert.Equal(AColor.Rgb(0, 0, 0).ToInt(), control.TextColors.GetColorForState(new int[0], 0));
            Assert.False(control.AllCaps);

            ((IVisualElementRenderer)button.GetValue(Platform.RendererProperty)).SetElement(new FancyButton());
            button.Layout(new Rectangle(0, 0, 100, 40));
            Assert.Same(states, control.Background);
        }

        [Fact]
        public void WebView_KeepsNoFormsPasswordsOrCache()
        {
            var web = Control<Android.Webkit.WebView>(new Xamarin.Forms.WebView());

            // Expects form data cleared once, no saved passwords or form data, no cache mode and
            // no app cache.
            Assert.Equal((1, false, false, Android.Webkit.CacheModes.NoCache, false), (web.FormDataClears, web.Settings.SavePassword, web.Settings.SaveFormData, web.Settings.CacheMode, web.Settings.AppCacheEnabled));
            Assert.Equal(AColor.Rgb(242, 242, 242).ToInt(), ColorOf(web));
        }

        [Fact]
        public void MainTabs_ShowBadgesAndColourTheLogoutTab()
        {
            var activity = Launch();
            var page = (FicoMainNavigationTabbedPage)Xamarin.Forms.Application.Current.MainPage;
            var tabs = ((ViewGroup)activity.ContentView).FindChildOfType<TabLayout>();
            // In the app's main page, tab 1 carries the documents badge and tab 3 the info-centre
            // badge.
            DroidBadgeView Badge(int tab) => tabs.GetTabAt(tab).View.FindChildOfType<DroidBadgeView>();

            Assert.Equal(ViewStates.Gone, Badge(1).Visibility);
            page.DocumentsBadgeText = "3";
            page.InfoCenterBadgeText = "5";
            // Making the badge inactive keeps it visible with its text; only the text "0" hides it
            // again.
            page.DocumentsBadgeIsActive = false;
            Assert.Equal(("3", ViewStates.Visible, false), (Badge(1).Text, Badge(1).Visibility, Badge(1).IsActive));
            Assert.Equal(("5", ViewStates.Visible), (Badge(3).Text, Badge(3).Visibility));
            page.DocumentsBadgeText = "0";
            Assert.Equal(ViewStates.Gone, Badge(1).Visibility);
            // Reads the private PropertyChanged delegate through reflection to check that the tab
            // renderer's handler is attached exactly once.
            var handlers = (System.Delegate)typeof(BindableObject).GetField("PropertyChanged", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(page);
            Assert.Single(handlers.GetInvocationList(), d => d.Method.Name == "OnTabbedPagePropertyChanged");
            // The logout tab is the last one: index 5 here, and index 4 when there is no documents
            // tab, as the next test shows.
            Assert.Equal(AColor.ParseColor("#B0101E").ToInt(), ColorOf(tabs.GetTabAt(5).View));
        }

        [Fact]
        public void MainTabs_WithoutDokumenteColourTheFifthTab()
        {
            var tabs = ((ViewGroup)Render(Tabs("Übersicht", "Konten", "Info-Center", "Einstellungen", "Abmelden")).View).FindChildOfType<TabLayout>();

            Assert.Equal(AColor.ParseColor("#B0101E").ToInt(), ColorOf(tabs.GetTabAt(4).View));
        }

        [Fact]
        public async Task MainTabs_SitAtTheBottomAndPopToRootOnReselect()
        {
            var activity = Launch();
            var renderer = (ViewGroup)activity.ContentView;
            var tabs = renderer.FindChildOfType<TabLayout>();
            var pager = renderer.FindChildOfType<AndroidX.ViewPager.Widget.ViewPager>();
            // The renderer is flipped vertically, which puts the tab strip at the bottom; strip
            // and pager are flipped again so their own content stays upright, and the pager's top
            // padding is minus the strip's height.
            Assert.Equal((-1f, -1f, -1f, -tabs.MeasuredHeight), (renderer.ScaleY, tabs.ScaleY, pager.ScaleY, pager.PaddingTop));
            Assert.False((bool)pager.GetType().GetProperty("EnableGesture").GetValue(pager));

            var current = (NavigationPage)((TabbedPage)Xamarin.Forms.Application.Current.MainPage).CurrentPage;
            await current.PushAsync(new ContentPage());
            // Selecting tab 0 after a push must pop back to the root; the short delay lets the pop
            // finish before the stack is counted.
            tabs.GetTabAt(0).Select();
            await Task.Delay(10);

            Assert.Single(current.Navigation.NavigationStack);
        }

        [Fact]
        public void Buttons_KeepTheirCaseAndRoundedButtonsClickOnTouchDown()
        {
            Assert.False(Control<Android.Widget.Button>(new Xamarin.Forms.Button()).AllCaps);
            var clicks = 0;
            var rounded = new RoundedCornersButton { Padding = new Thickness(4.9, 8, 12, 16) };
            rounded.Clicked += (s, e) => clicks++;
            var control = Control<Android.Widget.Button>(rounded);

            // An Up alone does not click; the Down that follows raises Clicked once, so the button
            // clicks on touch down.
            control.DispatchTouchEvent(new MotionEvent(MotionEventActions.Up));
            control.DispatchTouchEvent(new MotionEvent(MotionEventActions.Down));
            // A Padding change on the element is copied to the native view, 1 on each side here.
            rounded.Padding = new Thickness(1);

            Assert.Equal(1, clicks);
            Assert.Equal((1, 1, 1, 1), (control.PaddingLeft, control.PaddingTop, control.PaddingRight, control.PaddingBottom));
            Assert.False(control.AllCaps);

            // After SetElement on the same renderer, a Down on the same native button adds one
            // more click, for a total of 2.
            var recycled = new RoundedCornersButton();
            recycled.Clicked += (s, e) => clicks++;
            ((IVisualElementRenderer)rounded.GetValue(Platform.RendererProperty)).SetElement(recycled);
            control.DispatchTouchEvent(new MotionEvent(MotionEventActions.Down));
            Assert.Equal(2, clicks);
        }

        [Fact]
        public void SearchBar_IsGreyWithAClearCloseButton()
        {
            var searchBar = new SearchBar();
            var search = Control<SearchView>(searchBar);
            // Looks up the platform's own child views by their android:id names through
            // Resources.GetIdentifier.
            TView Inner<TView>(string id) where TView : AView => (TView)search.FindViewById(search.Resources.GetIdentifier("android:id/" + id, null, null));

            Assert.Equal(40, searchBar.HeightRequest);
            Assert.Equal(AColor.Rgb(225, 225, 225).ToInt(), ColorOf(Inner<EditText>("search_src_text")));
            Assert.Equal(AColor.Rgb(32, 32, 32).ToInt(), Inner<EditText>("search_src_text").TextColors.Colors[0]);
            Assert.Equal(AColor.Rgb(225, 225, 225).ToInt(), ColorOf(Inner<AView>("search_plate")));
            // A colour value of 0 is fully transparent, so the close button shows no background.
            Assert.Equal(0, ColorOf(Inner<AView>("search_close_btn")));
        }

        [Fact]
        public async Task Pages_GetTheirRegisteredRenderers()
        {
            Assert.IsType<FicoStandardContentPageRenderer>(Render(new ContentPage()));
            Assert.IsType<ScrollViewWithoutInsetsRenderer>(Render(new ScrollView()));
            // The handler registered for file images returns null when the source names no file.
            var handler = Registrar.Registered.GetHandlerForObject<IImageSourceHandler>(new FileImageSource { File = "icon.png" });
            Assert.Null(await ((FileImageSourceHandler)handler).LoadImageAsync(new FileImageSource(), _activity));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TabbedPages_StyleTheTabsAndLoadSvgIcons(bool landscape)
        {
            var renderer = (ViewGroup)Render(new TabbedPage { Children = { new ContentPage { Title = "A", IconImageSource = "blank.svg" }, new ContentPage { Title = "B", IconImageSource = "ic_info.png" } } }, landscape).View;
            renderer.Layout(0, 0, 1080, 2400);
            var tabs = renderer.FindChildOfType<TabLayout>();

            Assert.IsType(landscape ? typeof(FicoStandardTabbedPageLandscapeRenderer) : typeof(FicoStandardTabbedPagePhoneRenderer), renderer);
            var icon = ((BitmapDrawable)tabs.GetTabAt(0).Icon).Bitmap;
            // The svg icon is loaded under the name MelvoVan.Fico.Images.blank.svg at 24 by 24,
            // while the png one keeps its resource name without extension.
            Assert.Equal(("MelvoVan.Fico.Images.blank.svg", 24, 24), (icon.Source, icon.Width, icon.Height));
            Assert.Equal("ic_info", ((BitmapDrawable)tabs.GetTabAt(1).Icon).Bitmap.Source);
            Assert.Equal(AColor.ParseColor("#eeeeee").ToInt(), ColorOf(tabs));
            Assert.Equal(AColor.ParseColor("#eeeeee").ToInt(), ColorOf(tabs.GetTabAt(1).View));
            Assert.Equal(AColor.ParseColor("#ea2638").ToInt(), tabs.SelectedTabIndicatorColor);
            Assert.Equal(AColor.ParseColor("#000000").ToInt(), tabs.TabTextColors.GetColorForState(new[] { TabLayout.StateSelected }, 0));
            // Only the landscape renderer flips vertically, and its tab strip is measured at 96
            // instead of 144.
            Assert.Equal(landscape ? -1f : 1f, renderer.ScaleY);
            Assert.Equal(landscape ? 96 : 144, tabs.MeasuredHeight);
        }

        [Fact]
        public void UnderlinedLabel_SetsAndClearsTheUnderline()
        {
            var label = new UnderlinedLabel { IsUnderlined = true };
            var text = Control<TextView>(label);
            Assert.Equal(PaintFlags.AntiAlias | PaintFlags.UnderlineText, text.PaintFlags);

            label.IsUnderlined = false;

            Assert.Equal(PaintFlags.AntiAlias, text.PaintFlags);
        }

        [Fact]
        public void ViewExtensions_FindDepthFirstAndTruncatePixels()
        {
            // Falls back to Launch when this test runs before any Render.
            var root = new LinearLayout(_activity ?? Launch());
            var nested = new LinearLayout(root.Context);
            var first = new TextView(root.Context);
            nested.AddView(first);
            root.AddView(nested);
            root.AddView(new TextView(root.Context));

            // first sits one level deeper than the root's second TextView but comes earlier in
            // child order, so the search is depth-first.
            Assert.Same(first, ViewExtensions.FindChildOfType<TextView>(root));
            Assert.Null(ViewExtensions.FindChildOfType<ImageView>(root));
            // 10 dip at density 2.75 is 27.5 pixels, truncated to 27 rather than rounded to 28.
            Assert.Equal(27, ViewExtensions.DipToPixels(10, new Android.Util.DisplayMetrics { Density = 2.75f }));
        }
    }
}
