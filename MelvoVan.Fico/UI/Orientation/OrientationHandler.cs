/*
 * Static helpers that set the current activity's requested orientation to landscape or to
 * portrait, letting the sensor choose between the two directions of each.
 */
using Plugin.CurrentActivity;

namespace MelvoVan.Fico.UI.Orientation
{
    public class OrientationHandler
    {
        public static void ForceLandscape()
        {
            CrossCurrentActivity.Current.Activity.RequestedOrientation = Android.Content.PM.ScreenOrientation.SensorLandscape;
        }

        public static void ForcePortrait()
        {
            CrossCurrentActivity.Current.Activity.RequestedOrientation = Android.Content.PM.ScreenOrientation.SensorPortrait;
        }
    }
}
