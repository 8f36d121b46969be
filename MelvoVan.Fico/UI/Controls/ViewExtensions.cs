/*
 * Android view helpers: a depth-first search of a ViewGroup's descendants for the first view of
 * type T, returning null when none is found, and a conversion from dip to pixels.
 */
using Android.Views;
using Android.Runtime;
using Android.Util;

namespace MelvoVan.Fico.UI.Controls
{
    internal static class ViewExtensions
    {
        public static T FindChildOfType<T>(this ViewGroup parent) where T : View
        {
            if (parent == null)
                return null;

            if (parent.ChildCount == 0)
                return null;

            for (var i = 0; i < parent.ChildCount; i++)
            {
                var child = parent.GetChildAt(i);

                // Each child is tested before its subtree, and a whole subtree is searched before
                // the next sibling. A T nested inside child 0 is therefore returned ahead of a T
                // that is child 1.
                if (child is T)
                    return child as T;

                if (child is ViewGroup)
                {
                    var foundelement = FindChildOfType<T>(child as ViewGroup);
                    if (foundelement != null)
                        return foundelement;
                }
            }

            return null;
        }

        internal static int DipToPixels(int dip, DisplayMetrics displayMetrics)
        {
            // The cast truncates: 5 dip at density 1.5 gives 7.5, which is returned as 7.
            return (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, dip, displayMetrics);
        }
    }
}
