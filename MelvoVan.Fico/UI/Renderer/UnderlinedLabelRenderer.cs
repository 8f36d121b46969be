/*
 * Renders UnderlinedLabel on Android by adding or removing the underline bit in the native
 * TextView's paint flags, leaving every other flag as it is.
 */
using System.ComponentModel;
using Android.Content;
using Android.Graphics;
using Android.Widget;
using MelvoVan.Fico.UI.Controls;
using Xamarin.Forms.Platform.Android;
using Label = Xamarin.Forms.Label;

[assembly: Xamarin.Forms.ExportRenderer(typeof(UnderlinedLabel), typeof(MelvoVan.Fico.UI.Renderer.UnderlinedLabelRenderer))]

namespace MelvoVan.Fico.UI.Renderer
{
    public class UnderlinedLabelRenderer : LabelRenderer
    {
        public UnderlinedLabelRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);

            // The cast relies on this renderer being registered only for UnderlinedLabel elements.
            var view = (UnderlinedLabel)Element;
            var control = Control;
            // On attach the bit can only be added, so a label that starts without an underline
            // keeps the control's existing flags.
            UpdateUi(view, control);

        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            var view = (UnderlinedLabel)Element;
            if (e.PropertyName == UnderlinedLabel.IsUnderlinedProperty.PropertyName)
            {
                // OR sets the underline bit, and AND with its complement clears only that bit;
                // other property changes leave the flags untouched.
                Control.PaintFlags = view.IsUnderlined ? Control.PaintFlags | PaintFlags.UnderlineText : Control.PaintFlags & ~PaintFlags.UnderlineText;
            }
        }

        private static void UpdateUi(UnderlinedLabel view, TextView control)
        {
            if (view.IsUnderlined)
            {
                control.PaintFlags |= PaintFlags.UnderlineText;
            }
        }
    }
}
