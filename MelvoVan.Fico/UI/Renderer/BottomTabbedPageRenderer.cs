/*
 * Renders the main tabbed page on Android with its tabs at the bottom, using vertical mirroring.
 * When the element changes, it finds the native ViewPager and TabLayout, turns off pager gestures,
 * adds badges to the "Dokumente" and "Info-Center" tabs and colors one tab. On every layout pass,
 * the page is flipped with ScaleY -1 and its pager and tab bar are flipped back, so the content
 * stays upright and the tab bar moves to the bottom. Badges stay current through PropertyChanged
 * handlers on the tabbed page and the badged child pages. Cleanup removes these handlers when the
 * element changes and on Dispose.
 */
using Android.Content;
using Google.Android.Material.Tabs;
using Android.Views;
using Android.Widget;
using MelvoVan.Fico.UI.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android.AppCompat;
using AndroidX.ViewPager.Widget;
using View = Android.Views.View;

[assembly: ExportRenderer(typeof(FicoMainNavigationTabbedPage), typeof(MelvoVan.Fico.UI.Renderer.BottomTabbedPageRenderer))]

namespace MelvoVan.Fico.UI.Renderer
{
  public class BottomTabbedPageRenderer : TabbedPageRenderer
  {
    /// <summary>
    /// The TabLayout found inside ViewGroup; while it is null, no badges or tab handler are set up.
    /// </summary>
    private TabLayout _tabLayout;
    /// <summary>
    /// The first LinearLayout inside the tab layout; a tab view is taken from it when the tab has
    /// no CustomView.
    /// </summary>
    private LinearLayout _tabStrip;
    /// <summary>
    /// Current element, used by OnTabReselected; it falls back to the old element when the new one
    /// is null.
    /// </summary>
    private FicoMainNavigationTabbedPage _page;

    public BottomTabbedPageRenderer(Context context) : base(context)
    {
    }

    /// <summary>
    /// Set from the direct children; the loop does not stop early, so if several ViewPagers exist,
    /// the last one wins.
    /// </summary>
    private AndroidX.ViewPager.Widget.ViewPager PagerLayout { get; set; }

    /// <summary>
    /// Badge view for each badged child page. Cleanup clears it, and AddTabBadge fills it again.
    /// </summary>
    private readonly Dictionary<Element, DroidBadgeView> _badgeViews = new Dictionary<Element, DroidBadgeView>();
    /// <summary>
    /// View each badge is anchored to, filled only when a badge view is newly created.
    /// </summary>
    private readonly Dictionary<Element, View> _badgeTargets = new Dictionary<Element, View>();

    protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<TabbedPage> e)
    {
      base.OnElementChanged(e);

      for (var i = 0; i < this.ChildCount; i++)
      {
        var child = this.GetChildAt(i);
        if (child is AndroidX.ViewPager.Widget.ViewPager viewPager)
        {
          this.PagerLayout = viewPager;
        }
      }

      if (this.PagerLayout != null)
      {
        // Reflection sets a property named EnableGesture to false, turning off the pager's gesture
        // handling; if the runtime type has no such property, nothing changes.
        PropertyInfo propEnableGesture = PagerLayout.GetType().GetProperty("EnableGesture");
        propEnableGesture?.SetValue(PagerLayout, false, null);
      }

      // Without a TabLayout the method returns here, so no badges, no reselect handler and no
      // _page are set.
      this._tabLayout = this.ViewGroup.FindChildOfType<TabLayout>();
      if (this._tabLayout == null)
      {
        return;
      }

      this._tabStrip = this._tabLayout.FindChildOfType<LinearLayout>();

      // Unsubscribes any earlier handlers before subscribing again, so re-running this method does
      // not attach TabReselected twice; a replaced page loses the handlers it had.
      Cleanup(e.OldElement ?? this.Element);
      this._tabLayout.TabReselected += OnTabReselected;


      // Badges go first, then the colored tab; both read this.Element, not e.NewElement.
      AddTabBadges();
      AddAbmelden();

      if (e.NewElement != null) { 
        this._page = (FicoMainNavigationTabbedPage)e.NewElement;
      } else {
        this._page = (FicoMainNavigationTabbedPage)e.OldElement;
      }

    }

    /// <summary>
    /// Finds each tab by its exact title. Single throws if two children share the title, and a
    /// missing title just skips that badge.
    /// </summary>
    private void AddTabBadges()
    {
      int tabIndex;

      if (this.Element.Children.Any(x => x.Title == "Dokumente"))
      {
        tabIndex = this.Element.Children.IndexOf(this.Element.Children.Single(x => x.Title == "Dokumente"));
        AddTabBadge(tabIndex, (this.Element as FicoMainNavigationTabbedPage).DocumentsBadgeText);
      }

      if (this.Element.Children.Any(x => x.Title == "Info-Center"))
      {
        tabIndex = this.Element.Children.IndexOf(this.Element.Children.Single(x => x.Title == "Info-Center"));
        AddTabBadge(tabIndex, (this.Element as FicoMainNavigationTabbedPage).InfoCenterBadgeText);
      }
    }

    /// <summary>
    /// Colors the tab at position 4, or at position 5 when a "Dokumente" tab exists; for example,
    /// with Dokumente present the sixth tab gets primary_darker.
    /// </summary>
    private void AddAbmelden()
    {
      var tabIndex = 4;
      if (this.Element.Children.Any(x => x.Title == "Dokumente"))
      {
        tabIndex = 5;
      }

      var tab = _tabLayout?.GetTabAt(tabIndex).CustomView ?? _tabStrip?.GetChildAt(tabIndex);
      tab.SetBackgroundColor(Resources.GetColor(Resource.Color.primary_darker, null));
    }

    /// <summary>
    /// Reuses a DroidBadgeView already inside the tab view, or else creates one. It then sets the
    /// text and subscribes the badge handler to both the child page and the tabbed page.
    /// </summary>
    private void AddTabBadge(int tabIndex, string badgeText)
    {
      var element = this.Element.Children[tabIndex];
      var button = _tabLayout?.GetTabAt(tabIndex).CustomView ?? _tabStrip?.GetChildAt(tabIndex);

      var targetView = button as ViewGroup;
      _badgeViews[element] = (targetView?.FindChildOfType<DroidBadgeView>()) ?? CreateDroidBadgeView(element, button);
      SetBadgeText(_badgeViews[element], badgeText);

      // Removed before they are added, so repeated calls keep one handler on each.
      element.PropertyChanged -= OnTabbedPagePropertyChanged;
      element.PropertyChanged += OnTabbedPagePropertyChanged;
      this.Element.PropertyChanged -= OnTabbedPagePropertyChanged;
      this.Element.PropertyChanged += OnTabbedPagePropertyChanged;
    }

    private DroidBadgeView CreateDroidBadgeView(Element tabItem, View tabButton)
    {
      var button = tabButton as ViewGroup;
      // Anchors to the ImageView when it has a drawable, otherwise to the TextView; the anchor is
      // null when the tab view is not a ViewGroup.
      View iconView = button != null ? button.FindChildOfType<ImageView>()?.Drawable != null ? (View)button.FindChildOfType<ImageView>() : button.FindChildOfType<TextView>() : null;
      _badgeTargets[tabItem] = iconView;

      var badgeView = new DroidBadgeView(this.Context, iconView);

      // In our case the Badge is understandably deformed so I have to correct the top and left margin. 
      // The MarginV and MarginH option of the library is not working, so I did it this way
      badgeView.TranslationY += badgeView.BadgeMarginH - badgeView.CompoundPaddingStart;
      badgeView.TranslationX += badgeView.BadgeMarginL;

      return badgeView;
    }

    /// <summary>
    /// The page is mirrored before the base layout on every pass, so the scale is in place before
    /// children are positioned.
    /// </summary>
    protected override void OnLayout(bool changed, int l, int t, int r, int b)
    {

      InvertLayoutThroughScale();
      base.OnLayout(changed, l, t, r, b);

    }

    /// <summary>
    /// Cleanup runs before base disposal, while Element can still be read.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      Cleanup(this.Element);
      base.Dispose(disposing);
    }

    /// <summary>
    /// Invert the TabbedPage vertically by using a scale factor of -1
    /// </summary>
    private void InvertLayoutThroughScale()
    {
      // The whole page is mirrored, which moves the tab bar from top to bottom.
      this.ViewGroup.ScaleY = -1;
        TabLayout tabLayout = null;
        AndroidX.ViewPager.Widget.ViewPager viewPager = null;

      for (var i = 0; i < this.ChildCount; i++)
      {
        var child = this.GetChildAt(i);
        if (child is TabLayout layout)
          tabLayout = layout;
        else if (child is AndroidX.ViewPager.Widget.ViewPager pager)
          viewPager = pager;
      }

                // Flipping the pager and tab bar a second time shows their content upright again
                // while their mirrored positions stay. The negative top padding on the pager takes
                // back the tab bar's measured height.
                viewPager.ScaleY = tabLayout.ScaleY = -1;

      // Just to make the tabs looks good.
      viewPager.SetPadding(0, -tabLayout.MeasuredHeight, 0, 0);
    }

    /// <summary>
    /// Runs for the tabbed page and for every badged child page, since AddTabBadge subscribes both.
    /// </summary>
    protected virtual void OnTabbedPagePropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      var element = sender as Element;
      if (element == null)
      {
        return;
      }

      // Returns early only when the sender has no badge view and the change is none of the three
      // badge properties.
      if (!_badgeViews.TryGetValue(element, out DroidBadgeView badgeView) &&
           e.PropertyName != FicoMainNavigationTabbedPage.InfoCenterBadgeTextProperty.PropertyName &&
           e.PropertyName != FicoMainNavigationTabbedPage.DocumentsBadgeTextProperty.PropertyName &&
           e.PropertyName != FicoMainNavigationTabbedPage.DocumentsBadgeIsActiveProperty.PropertyName)
      {
        return;
      }

      if (!_badgeTargets.TryGetValue(element, out View badgeTarget) &&
          e.PropertyName != FicoMainNavigationTabbedPage.InfoCenterBadgeTextProperty.PropertyName &&
          e.PropertyName != FicoMainNavigationTabbedPage.DocumentsBadgeTextProperty.PropertyName &&
          e.PropertyName != FicoMainNavigationTabbedPage.DocumentsBadgeIsActiveProperty.PropertyName)
      {
        return;
      }


      // Each badge-text change rebuilds the badge through AddTabBadge, which moves the handlers
      // off and on again, so none are doubled; errors are traced and not rethrown.
      if (e.PropertyName == FicoMainNavigationTabbedPage.InfoCenterBadgeTextProperty.PropertyName)
      {
        try
        {
          if (this.Element.Children.Any(x => x.Title == "Info-Center"))
          {
            var tabIndex = this.Element.Children.IndexOf(this.Element.Children.Single(x => x.Title == "Info-Center"));
            AddTabBadge(tabIndex, (this.Element as FicoMainNavigationTabbedPage).InfoCenterBadgeText);
          }
        }
        catch (Exception ex)
        {
          Core.Diagnostics.Trace.TraceError(ex);
        }
      }

      if (e.PropertyName == FicoMainNavigationTabbedPage.DocumentsBadgeTextProperty.PropertyName)
      {
        try
        {
          if (this.Element.Children.Any(x => x.Title == "Dokumente"))
          {
            var tabIndex = this.Element.Children.IndexOf(this.Element.Children.Single(x => x.Title == "Dokumente"));
            AddTabBadge(tabIndex, (this.Element as FicoMainNavigationTabbedPage).DocumentsBadgeText);
          }
        }
        catch (Exception ex)
        {
          Core.Diagnostics.Trace.TraceError(ex);
        }
      }

      if (e.PropertyName == FicoMainNavigationTabbedPage.DocumentsBadgeIsActiveProperty.PropertyName)
      {
        try
        {
          // Uses the tab at position 1, not a title lookup, and sets IsActive on the badge found
          // inside it.
          var tabIndex = 1;
          var tab = _tabLayout?.GetTabAt(tabIndex).CustomView ?? _tabStrip?.GetChildAt(tabIndex);
          var targetView = tab as ViewGroup;
          var badge = targetView?.FindChildOfType<DroidBadgeView>();

          badge.IsActive = (this.Element as FicoMainNavigationTabbedPage).DocumentsBadgeIsActive;
        }
        catch (Exception ex)
        {
          Core.Diagnostics.Trace.TraceError(ex);
        }
      }

      if (e.PropertyName != FicoMainNavigationTabbedPage.InfoCenterBadgeTextProperty.PropertyName ||
          e.PropertyName != FicoMainNavigationTabbedPage.DocumentsBadgeTextProperty.PropertyName ||
          e.PropertyName != FicoMainNavigationTabbedPage.DocumentsBadgeIsActiveProperty.PropertyName)
      {
        return;
      }

      SetBadgeText(badgeView, FicoMainNavigationTabbedPage.GetBadgeText(element));
    }

    /// <summary>
    /// Tapping the tab that is already selected pops the current page's navigation stack back to
    /// its root page.
    /// </summary>
    protected virtual async void OnTabReselected(object sender, TabLayout.TabReselectedEventArgs e)
    {
      await this._page.CurrentPage.Navigation.PopToRootAsync();
    }

    /// <summary>
    /// Only the exact text "0" hides the badge; any other text, empty or null included, shows it. A
    /// null badge view is ignored.
    /// </summary>
    private void SetBadgeText(DroidBadgeView badgeView, string badgeText)
    {
      if (badgeView != null)
      {
        badgeView.Text = badgeText;
        if (badgeText == "0")
        {
          badgeView.Hide(false);
        }
        else
          badgeView.Show(true);
      }
    }

    /// <summary>
    /// A null page does nothing. Otherwise it takes the handler off the page, the tab bar and every
    /// badged child page before it clears the badge views.
    /// </summary>
    private void Cleanup(TabbedPage page)
    {
      if (page == null)
      {
        return;
      }

      page.PropertyChanged -= OnTabbedPagePropertyChanged;

      if (this._tabLayout != null)
      {
        this._tabLayout.TabReselected -= OnTabReselected;
      }

      // The badged pages lose their handler too. Only the badge views are cleared; the badge
      // targets stay in their dictionary.
      foreach (var element in this._badgeViews.Keys)
      {
        element.PropertyChanged -= OnTabbedPagePropertyChanged;
      }
      this._badgeViews.Clear();
    }
  }
}
