/*
 * Renders RoundedCornersButton on Android. It copies the element's Padding onto the native button
 * and fires a click as soon as a finger touches down. Padding is applied when an element is
 * attached and again whenever its Padding property changes.
 */
using System.ComponentModel;
using Android.Content;
using MelvoVan.Fico.UI.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Button = Xamarin.Forms.Button;

[assembly: ExportRenderer(typeof(RoundedCornersButton), typeof(MelvoVan.Fico.UI.Renderer.RoundedCornersButtonRenderer))]

namespace MelvoVan.Fico.UI.Renderer
{
    public class RoundedCornersButtonRenderer : ButtonRenderer
    {
        /// <summary>
        /// Held so the same delegate can be removed from Control when the element changes.
        /// </summary>
        private System.EventHandler<global::Android.Views.View.TouchEventArgs> _touchHandler;

        public RoundedCornersButtonRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == "Padding")
            {
                UpdatePadding();
            }
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
        {
            base.OnElementChanged(e);

            UpdatePadding();
            var button = e.NewElement as RoundedCornersButton;
            // The handler of an earlier element is removed, so a new element does not add another.
            Control.Touch -= _touchHandler;
            // The handler captures the element as it was at attach time, and it does nothing if
            // that element is not a RoundedCornersButton.
            _touchHandler = (sender, e2) =>
                             {
                                 if (button != null)
                                 {
                                     UpDownButtonRenderer(e2);
                                 }
                             };
            Control.Touch += _touchHandler;
            Control?.SetAllCaps(false);
        }

        private void UpdatePadding()
        {
            var button = Element as RoundedCornersButton;
            if (button != null)
            {
                // Padding values are cast straight to int, so 8.7 becomes 8, and they are passed
                // as pixels with no density conversion.
                Control.SetPadding((int) button.Padding.Left, (int) button.Padding.Top, (int) button.Padding.Right, (int) button.Padding.Bottom);
            }
        }

        private void UpDownButtonRenderer(global::Android.Views.View.TouchEventArgs e2)
        {
            // Only the Down action fires the click; Move, Up and Cancel are ignored, so each touch
            // gives one click.
            if (e2.Event.Action == global::Android.Views.MotionEventActions.Down)
                Control.CallOnClick();
        }
    }
}
