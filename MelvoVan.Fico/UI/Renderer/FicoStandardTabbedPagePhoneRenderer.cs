/*
 * Renders every Xamarin.Forms TabbedPage on Android with a styled tab strip and support for SVG
 * tab icons. On the first "Renderer" property change it takes the view group's second child as the
 * tab strip. It colors the strip and its tabs and sets a minimum strip height of 72 dp, and a flag
 * keeps this to a single run. Icons ending in .svg come from the App assembly's embedded
 * resources, and any other icon goes to the base loader.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Util;
using FFImageLoading;
using FFImageLoading.Svg.Platform;
using Xamarin.Forms.Platform.Android;
using XFPlatform = Xamarin.Forms.Platform.Android;
using Application = Android.App.Application;
using AndroidX.ViewPager.Widget;
using Google.Android.Material.Tabs;
using XFPage = Xamarin.Forms;
using XFTabbedPage = Xamarin.Forms.TabbedPage;

[assembly: Xamarin.Forms.ExportRenderer(typeof(Xamarin.Forms.TabbedPage), typeof(MelvoVan.Fico.UI.Renderer.FicoStandardTabbedPagePhoneRenderer))]

namespace MelvoVan.Fico.UI.Renderer
{
    public class FicoStandardTabbedPagePhoneRenderer : XFPlatform.AppCompat.TabbedPageRenderer
    {
        /// <summary>
        /// Becomes true after the strip is styled; from then on, property changes reach only the
        /// base.
        /// </summary>
        bool _setup;
        TabLayout _layout;

        public FicoStandardTabbedPagePhoneRenderer(Context context) : base(context)
        {
        }

        /// <summary>
        /// An async void override, so the tab gets its icon only when the load completes. The
        /// RequestLayout call afterwards lets the strip remeasure with the icon.
        /// </summary>
        protected override async void SetTabIcon(TabLayout.Tab tab, XFPage.FileImageSource iconSource)
        {
            var iconName = iconSource?.File;
            if (string.IsNullOrEmpty(iconName))
            {
                return;
            }

            // The suffix check is case-sensitive, so "tab.SVG" goes to the base loader.
            if (!iconName.EndsWith(".svg", StringComparison.InvariantCulture))
            {
                base.SetTabIcon(tab, iconSource);
                return;
            }
            var assembly = Assembly.GetAssembly( typeof(App));
            const int svgSize = 24;
            // The name is appended to a fixed resource prefix, so "home.svg" resolves to
            // MelvoVan.Fico.Images.home.svg in the assembly that holds App. It is rendered at 24
            // by 24.
            var svgDrawable = (await ImageService.Instance.LoadEmbeddedResource($"MelvoVan.Fico.Images.{iconName}?assembly={assembly.GetName()}")
                .WithCustomDataResolver(new SvgDataResolver(svgSize, svgSize, 
                    true)).AsBitmapDrawableAsync());

            tab.SetIcon(svgDrawable);

            RequestLayout();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (_setup)
            {
                return;
            }

            if (e.PropertyName != "Renderer")
            {
                return;
            }

            // The tab strip is taken by position, as the child at index 1, and the cast throws if
            // that child is not a TabLayout.
            _layout = (TabLayout)ViewGroup.GetChildAt(1);
            _layout.SetBackgroundColor(XFPage.Color.FromHex("#eeeeee").ToAndroid());

            var layoutViewGroup = (ViewGroup)_layout.GetChildAt(0);
            for (int i = 0; i < layoutViewGroup.ChildCount; i++)
            {
                var child = layoutViewGroup.GetChildAt(i);
                child?.SetBackgroundColor(XFPage.Color.FromHex("#eeeeee").ToAndroid());
            }

            _layout.SetSelectedTabIndicatorColor(XFPage.Color.FromHex("#ea2638").ToAndroid());
            _layout.SetTabTextColors(XFPage.Color.FromHex("#aaaaaa").ToAndroid(),
                                     XFPage.Color.FromHex("#000000").ToAndroid());

            // 72 dp is converted to pixels with the screen density, for example 144 pixels at a
            // density of 2.0.
            int h = (int) TypedValue.ApplyDimension(ComplexUnitType.Dip, 72, Context.Resources.DisplayMetrics);
            _layout.SetMinimumHeight(h);
            _setup = true;
        }
    }
}
