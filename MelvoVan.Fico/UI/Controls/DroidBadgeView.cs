using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace MelvoVan.Fico.UI.Controls
{
    /// <summary>
    /// A badge for a view in a tab: a text view that places itself beside its target, in the
    /// target's parent. It starts hidden; an inactive badge is grey instead of red.
    /// </summary>
    public class DroidBadgeView : TextView
    {
        static readonly Color ActiveColor = Color.ParseColor("#ea2638");
        static readonly Color InactiveColor = Color.ParseColor("#aaaaaa");

        bool _isActive;

        public DroidBadgeView(Context context, View target) : base(context)
        {
            target?.Parent?.AddView(this);
            SetTextColor(Color.Rgb(255, 255, 255));
            IsActive = true;
            Hide(false);
            BadgeMarginH = ViewExtensions.DipToPixels(-4, context.Resources.DisplayMetrics);
            BadgeMarginL = ViewExtensions.DipToPixels(12, context.Resources.DisplayMetrics);
        }

        /// <summary>
        /// Vertical and horizontal offsets from the target, in pixels.
        /// </summary>
        public int BadgeMarginH { get; }

        public int BadgeMarginL { get; }

        public bool IsActive
        {
            get => _isActive;
            set
            {
                _isActive = value;
                SetBackgroundColor(value ? ActiveColor : InactiveColor);
            }
        }

        public void Show(bool animate) => Visibility = ViewStates.Visible;

        public void Hide(bool animate) => Visibility = ViewStates.Gone;
    }
}
