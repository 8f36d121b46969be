/*
 * Renders a Xamarin.Forms TabbedPage on Android with the tab strip shown below the pages instead
 * of above them. On each layout pass it flips the whole view group vertically with a scale of -1.
 * It then flips the tab strip and the pager again, so their content reads upright while their
 * order on screen is reversed, and it offsets the pager by the strip's measured height. After the
 * "Renderer" property change it colors the strip and its tabs once. Tab icons ending in .svg are
 * loaded from embedded resources.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using Android.Content;
using AndroidX.ViewPager.Widget;
using Google.Android.Material.Tabs;
using MelvoVan.Fico.UI.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Android.AppCompat;
using Color = Xamarin.Forms.Color;
using FFImageLoading;
using FFImageLoading.Svg.Platform;
using XFPage = Xamarin.Forms;
using View = Android.Views.View;
using ViewGroup = Android.Views.ViewGroup;
using TabbedPageRenderer = Xamarin.Forms.Platform.Android.AppCompat.TabbedPageRenderer;
using ViewExtensions = MelvoVan.Fico.UI.Controls.ViewExtensions;

namespace MelvoVan.Fico.UI.Renderer
{
    public class FicoStandardTabbedPageLandscapeRenderer : TabbedPageRenderer
    {
        private ViewPager PagerLayout { get; set; }

        /// <summary>
        /// Becomes true once the strip is styled, so the styling runs at most once per renderer.
        /// </summary>
        bool _setup;
        TabLayout _tabLayout;

        public FicoStandardTabbedPageLandscapeRenderer(Context context) : base(context)
        {
        }

        /// <summary>
        /// A null or empty name leaves the tab without an icon, and a name not ending in .svg goes
        /// to the base loader. A .svg name is loaded from the App assembly's embedded resources and
        /// rasterized at 24 by 24. As an async void override, it sets the icon only after the load
        /// completes and then requests a layout so the strip is measured with the icon.
        /// </summary>
        protected override async void SetTabIcon(TabLayout.Tab tab, XFPage.FileImageSource iconSource)
        {
            var iconName = iconSource?.File;
            if (string.IsNullOrEmpty(iconName))
            {
                return;
            }

            // The suffix check is case-sensitive, so "icon.SVG" goes to the base loader.
            if (!iconName.EndsWith(".svg", StringComparison.InvariantCulture))
            {
                base.SetTabIcon(tab, iconSource);
                return;
            }
            var assembly = Assembly.GetAssembly(typeof(App));
            const int svgSize = 24;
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

            // Only the "Renderer" property change starts the styling; other changes pass through
            // to the base until the styling has run.
            if (e.PropertyName == "Renderer")
            {
                for (var i = 0; i < ChildCount; i++)
                {
                    var child = GetChildAt(i);
                    if (child is ViewPager viewGroup)
                    {
                        PagerLayout = viewGroup;
                    }
                }

                // If no TabLayout is found, _setup stays false and the search is tried again on
                // the next "Renderer" change.
                _tabLayout = ViewExtensions.FindChildOfType<TabLayout>(ViewGroup);
                if (_tabLayout == null)
                {
                    return;
                }

                _tabLayout.SetBackgroundColor(Color.FromHex("#eeeeee").ToAndroid());

                // The strip's first child holds the tab views, and each of them gets the same
                // background as the strip.
                var layoutViewGroup = (ViewGroup)_tabLayout.GetChildAt(0);
                for (var i = 0; i < layoutViewGroup.ChildCount; i++)
                {
                    var child = layoutViewGroup.GetChildAt(i);
                    child?.SetBackgroundColor(Color.FromHex("#eeeeee").ToAndroid());
                }

                _tabLayout.SetSelectedTabIndicatorColor(Color.FromHex("#ea2638").ToAndroid());
                // The first color is for unselected tab text and the second for the selected tab.
                _tabLayout.SetTabTextColors(Color.FromHex("#aaaaaa").ToAndroid(),
                    Color.FromHex("#000000").ToAndroid());

                _setup = true;
            }
            
        }
        
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            // The flip is applied before the base layout, so children are placed with the scales
            // already in effect.
            InvertLayoutThroughScale();
            base.OnLayout(changed, l, t, r, b);
        }

        private void InvertLayoutThroughScale()
        {
            ViewGroup.ScaleY = -1;

            TabLayout tabs = null;
            ViewPager pager = null;

            for (var i = 0; i < ChildCount; i++)
            {
                View view = GetChildAt(i);

                if (view is TabLayout layout)
                {
                    tabs = layout;
                }
                else if (view is ViewPager viewPager)
                {
                    pager = viewPager;
                }
            }

            // Flipping the group reverses where the strip and the pager sit; flipping each of them
            // again turns their content back upright.
            tabs.ScaleY = pager.ScaleY = -1;
            // The top padding is the negative of the strip's measured height, for example -48 for
            // a strip measured at 48 pixels. It is set again on every layout, so it follows the
            // strip's current height.
            pager.SetPadding(0, -tabs.MeasuredHeight, 0, 0);
        }

    }
}
