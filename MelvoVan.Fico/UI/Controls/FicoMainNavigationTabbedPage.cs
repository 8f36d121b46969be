/*
 * Holds the main tabs' badge state in bindable properties, so bindings and code can set it and
 * property-change notifications follow each change. Both badge texts on the page default to "0",
 * and the documents badge defaults to active. The attached BadgeText lets each tab page carry its
 * own text, which GetBadgeText reads.
 */
using Xamarin.Forms;

namespace MelvoVan.Fico.UI.Controls
{
    /// <summary>
    /// The app's main tabs, with badges on "Dokumente" and "Info-Center". A badge text of "0"
    /// hides the badge.
    /// </summary>
    public class FicoMainNavigationTabbedPage : TabbedPage
    {
        /// <summary>
        /// The badge texts are strings rather than counts, so the caller formats the number.
        /// </summary>
        public static readonly BindableProperty DocumentsBadgeTextProperty = BindableProperty.Create(nameof(DocumentsBadgeText), typeof(string), typeof(FicoMainNavigationTabbedPage), "0");

        public static readonly BindableProperty InfoCenterBadgeTextProperty = BindableProperty.Create(nameof(InfoCenterBadgeText), typeof(string), typeof(FicoMainNavigationTabbedPage), "0");

        /// <summary>
        /// Defaults to true, so the documents badge is active until it is set to false.
        /// </summary>
        public static readonly BindableProperty DocumentsBadgeIsActiveProperty = BindableProperty.Create(nameof(DocumentsBadgeIsActive), typeof(bool), typeof(FicoMainNavigationTabbedPage), true);

        /// <summary>
        /// A tab page's own badge text.
        /// </summary>
        public static readonly BindableProperty BadgeTextProperty = BindableProperty.CreateAttached("BadgeText", typeof(string), typeof(FicoMainNavigationTabbedPage), "0");

        public string DocumentsBadgeText
        {
            get => (string)GetValue(DocumentsBadgeTextProperty);
            set => SetValue(DocumentsBadgeTextProperty, value);
        }

        public string InfoCenterBadgeText
        {
            get => (string)GetValue(InfoCenterBadgeTextProperty);
            set => SetValue(InfoCenterBadgeTextProperty, value);
        }

        public bool DocumentsBadgeIsActive
        {
            get => (bool)GetValue(DocumentsBadgeIsActiveProperty);
            set => SetValue(DocumentsBadgeIsActiveProperty, value);
        }

        /// <summary>
        /// Returns the default "0" for a page whose text was never set.
        /// </summary>
        public static string GetBadgeText(BindableObject view) => (string)view.GetValue(BadgeTextProperty);
    }
}
