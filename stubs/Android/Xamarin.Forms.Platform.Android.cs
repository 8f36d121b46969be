// Stand-in for Xamarin.Forms.Platform.Android (with .AppCompat), which needs Android's workload.
// Forms.Init gives the real Xamarin.Forms its platform services and registers the ExportRenderer
// and ExportImageSourceHandler attributes through Xamarin.Forms' own Registrar; the renderer bases
// create their native view, raise OnElementChanged and forward the element's property changes.
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Widget;
using AndroidX.ViewPager.Widget;
using Google.Android.Material.Tabs;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using AColor = Android.Graphics.Color;
using AView = Android.Views.View;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target) { }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportImageSourceHandlerAttribute : HandlerAttribute
    {
        public ExportImageSourceHandlerAttribute(Type handler, Type target) : base(handler, target) { }
    }

    public static class Forms
    {
        public static void Init(Context activity, Bundle bundle)
        {
            Device.PlatformServices = new AndroidPlatformServices();
            // Always Phone, whereas Xamarin.Forms chooses Phone or Tablet from the device's screen
            // width.
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, AndroidPlatformServices>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute), typeof(ExportImageSourceHandlerAttribute) });
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>Runs work for the main thread at once, on the caller's thread.</summary>
    class AndroidPlatformServices : IPlatformServices, ISystemResourcesProvider
    {
        public bool IsInvokeRequired => false;
        public string RuntimePlatform => Device.Android;
        /// <summary>
        /// Always Light, whereas Xamarin.Forms reads the device's day or night mode.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public void BeginInvokeOnMainThread(Action action) => action();
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        /// <summary>
        /// Every NamedSize gives 14, whereas Xamarin.Forms gives a different size for each
        /// NamedSize.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
        public Color GetNamedColor(string name) => Color.Default;
        /// <summary>
        /// An empty size request, whereas Xamarin.Forms measures the element's native view.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        public Ticker CreateTicker() => throw new NotSupportedException();
        public string GetHash(string input) => throw new NotSupportedException();
        public string GetMD5Hash(string input) => throw new NotSupportedException();
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
        public void OpenUriAction(Uri uri) => throw new NotSupportedException();
        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
        public void QuitApplication() => throw new NotSupportedException();
    }

    public static class ColorExtensions
    {
        public static AColor ToAndroid(this Color self) => AColor.Argb((int)(255 * self.A), (int)(255 * self.R), (int)(255 * self.G), (int)(255 * self.B));
    }

    public interface IImageSourceHandler : IRegisterable
    {
        Task<global::Android.Graphics.Bitmap> LoadImageAsync(ImageSource imagesource, Context context, CancellationToken cancelationToken = default(CancellationToken));
    }

    public interface IVisualElementRenderer : IRegisterable
    {
        AView View { get; }

        void SetElement(VisualElement element);
    }

    public static class Platform
    {
        public static readonly BindableProperty RendererProperty = BindableProperty.CreateAttached("Renderer", typeof(IVisualElementRenderer), typeof(Platform), null);

        /// <summary>The renderer registered for the element's type, attached to the element.</summary>
        public static IVisualElementRenderer CreateRendererWithContext(VisualElement element, Context context)
        {
            var renderer = Registrar.Registered.GetHandlerForObject<IVisualElementRenderer>(element, context) ?? new DefaultRenderer(context);
            renderer.SetElement(element);
            element.SetValue(RendererProperty, renderer);
            return renderer;
        }
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }

        public TElement NewElement { get; }
    }

    public abstract class VisualElementRenderer<TElement> : global::Android.Views.ViewGroup, IVisualElementRenderer where TElement : VisualElement
    {
        protected VisualElementRenderer(Context context) : base(context) { }

        public TElement Element { get; private set; }

        public global::Android.Views.ViewGroup ViewGroup => this;

        public AView View => this;

        public void SetElement(VisualElement element)
        {
            var oldElement = Element;
            if (oldElement != null)
                oldElement.PropertyChanged -= OnElementPropertyChanged;
            Element = (TElement)element;
            Element.PropertyChanged += OnElementPropertyChanged;
            OnElementChanged(new ElementChangedEventArgs<TElement>(oldElement, Element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e) { }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) { }
    }

    class DefaultRenderer : VisualElementRenderer<VisualElement>
    {
        public DefaultRenderer(Context context) : base(context) { }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : AView
    {
        protected ViewRenderer(Context context) : base(context) { }

        public TNativeView Control { get; private set; }

        /// <summary>
        /// Unlike Xamarin.Forms, whose base ViewRenderer makes no control of its own, this one
        /// builds TNativeView by reflection through a constructor taking a Context.
        /// OnElementChanged calls it the first time an element arrives, so every renderer below
        /// gets a Control without code of its own.
        /// </summary>
        protected virtual TNativeView CreateNativeControl() => (TNativeView)Activator.CreateInstance(typeof(TNativeView), Context);

        protected void SetNativeControl(TNativeView control)
        {
            Control = control;
            AddView(control);
        }

        protected override void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
            if (Control == null && e.NewElement != null)
                SetNativeControl(CreateNativeControl());
            base.OnElementChanged(e);
        }
    }

    /// <summary>
    /// Like the other renderers that follow, this one only makes the native control: no property of
    /// the Forms element is copied to it or read back, unlike the Xamarin.Forms renderers.
    /// </summary>
    public class EntryRenderer : ViewRenderer<Entry, EditText>
    {
        public EntryRenderer(Context context) : base(context) { }
    }

    public class EditorRenderer : ViewRenderer<Editor, EditText>
    {
        public EditorRenderer(Context context) : base(context) { }
    }

    public class SearchBarRenderer : ViewRenderer<SearchBar, SearchView>
    {
        public SearchBarRenderer(Context context) : base(context) { }
    }

    public class WebViewRenderer : ViewRenderer<WebView, global::Android.Webkit.WebView>
    {
        public WebViewRenderer(Context context) : base(context) { }
    }

    public class LabelRenderer : ViewRenderer<Label, TextView>
    {
        public LabelRenderer(Context context) : base(context) { }
    }

    /// <summary>A click on the native button clicks the Forms button.</summary>
    public class ButtonRenderer : ViewRenderer<Button, global::Android.Widget.Button>
    {
        public ButtonRenderer(Context context) : base(context) { }

        protected override global::Android.Widget.Button CreateNativeControl()
        {
            var button = base.CreateNativeControl();
            button.Click += (s, e) => ((IButtonController)Element).SendClicked();
            return button;
        }
    }

    /// <summary>
    /// Adds no native view for its content, so nothing inside the scroll view or page is shown.
    /// </summary>
    public class ScrollViewRenderer : VisualElementRenderer<ScrollView>
    {
        public ScrollViewRenderer(Context context) : base(context) { }
    }

    public class PageRenderer : VisualElementRenderer<Page>
    {
        public PageRenderer(Context context) : base(context) { }
    }

    /// <summary>Loads the application and shows its main page through the page's renderer.</summary>
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        protected void LoadApplication(Application application)
        {
            Application.Current = application;
            // The renderer is made once for the main page; setting MainPage later does not change
            // the content view, unlike Xamarin.Forms.
            SetContentView(Platform.CreateRendererWithContext(application.MainPage, this).View);
        }
    }
}

namespace Xamarin.Forms.Platform.Android.AppCompat
{
    /// <summary>
    /// Holds a view pager (child 0) and a tab layout (child 1) with a tab per page; choosing a tab
    /// makes its page current, and the page made current selects its tab.
    /// </summary>
    public class TabbedPageRenderer : VisualElementRenderer<TabbedPage>
    {
        TabLayout _tabLayout;

        public TabbedPageRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<TabbedPage> e)
        {
            base.OnElementChanged(e);
            // Tabs are built once for the first element, so pages added or removed later get no
            // tab.
            if (e.NewElement == null || _tabLayout != null)
                return;
            // The pager gets no adapter, so no page content is shown, unlike Xamarin.Forms; only
            // the tab strip holds the selection.
            AddView(new FormsViewPager(Context));
            AddView(_tabLayout = new TabLayout(Context));
            foreach (var page in e.NewElement.Children)
            {
                var tab = _tabLayout.NewTab();
                tab.SetText(page.Title);
                _tabLayout.AddTab(tab);
                SetTabIcon(tab, page.IconImageSource as FileImageSource);
            }
            _tabLayout.GetTabAt(e.NewElement.Children.IndexOf(e.NewElement.CurrentPage))?.Select();
            _tabLayout.TabSelected += (s, args) => Element.CurrentPage = Element.Children[args.Tab.Position];
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == nameof(TabbedPage.CurrentPage))
                _tabLayout?.GetTabAt(Element.Children.IndexOf(Element.CurrentPage))?.Select();
        }

        /// <summary>Sets the tab's icon from the app's drawable of the file's name.</summary>
        protected virtual void SetTabIcon(TabLayout.Tab tab, FileImageSource icon)
        {
            var bitmap = icon == null ? null : Context.Resources.DecodeDrawable(Path.GetFileNameWithoutExtension(icon.File));
            tab.SetIcon(bitmap == null ? null : new BitmapDrawable(bitmap));
        }

        class FormsViewPager : ViewPager
        {
            public FormsViewPager(Context context) : base(context) { }

            /// <summary>
            /// Only stored: this pager never reads it, while Xamarin.Forms' pager stops swiping
            /// when it is false.
            /// </summary>
            public bool EnableGesture { get; set; } = true;
        }
    }
}
