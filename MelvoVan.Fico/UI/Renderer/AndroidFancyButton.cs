/*
 * Renders FancyButton on Android with a rounded, outlined background and a text color that switch
 * between two color pairs while the button is pressed. The drawables are built inside a
 * SizeChanged handler. The style therefore appears only once the element is first sized, and it is
 * rebuilt on every later resize from the button's colors and App.NumPadRadius as they are at that
 * moment.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.Widget;
using MelvoVan.Fico.UI.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Button = Xamarin.Forms.Button;

[assembly: ExportRenderer(typeof(FancyButton), typeof(MelvoVan.Fico.UI.Renderer.AndroidFancyButton))]

namespace MelvoVan.Fico.UI.Renderer
{
    public class AndroidFancyButton : ButtonRenderer
    {
        /// <summary>
        /// Backgrounds for the released and pressed states; each resize replaces them with new
        /// instances.
        /// </summary>
        GradientDrawable _normal;
        GradientDrawable _pressed;
        /// <summary>
        /// Kept so the same delegate can be detached from the old element when the renderer is
        /// reused.
        /// </summary>
        System.EventHandler _sizeChanged;

        public AndroidFancyButton(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
        {
            base.OnElementChanged(e);

            // An earlier element no longer restyles this control when it is resized.
            if (e.OldElement != null)
                e.OldElement.SizeChanged -= _sizeChanged;

            if (Control != null)
            {
                Control.SetAllCaps(false);
                var button = e.NewElement as FancyButton;

                if (button != null)
                {
                    // The handler captures this element, so a change to its colors shows only
                    // after the next size change.
                    _sizeChanged = (s, args) =>
                    {
                        var radius = App.NumPadRadius;
                        _normal = new GradientDrawable();
                        _normal.SetStroke(2, button.TextColor1.ToAndroid());
                        _normal.SetColor((int)button.BackgroundColor1.ToAndroid());
                        _normal.SetCornerRadius(radius);

                        _pressed = new GradientDrawable();
                        _pressed.SetStroke(2, button.TextColor2.ToAndroid());
                        _pressed.SetColor((int)button.BackgroundColor2.ToAndroid());
                        _pressed.SetCornerRadius(radius);

                        var listDrawable = new StateListDrawable();
                        // The pressed entry must come before the empty state set, because a state
                        // list uses its first matching entry and an empty set matches every state;
                        // in the other order the pressed drawable would never show.
                        listDrawable.AddState(new[] { global::Android.Resource.Attribute.StatePressed }, _pressed);
                        listDrawable.AddState(new int[] { }, _normal);

                        // The text colors follow the same first-match order: pressed gives
                        // TextColor2, and any other state gives TextColor1.
                        int[][] states =
                        {
                            new[] { global::Android.Resource.Attribute.StatePressed },
                            new int[0]
                        };
                        var colors = new[]
                        {
                            (int) button.TextColor2.ToAndroid(),
                            (int) button.TextColor1.ToAndroid()
                        };
                        var colorList = new global::Android.Content.Res.ColorStateList(states, colors);

                        Control.SetBackground(listDrawable);
                        Control.SetTextColor(colorList);
                    };
                    button.SizeChanged += _sizeChanged;


                }
            }
        }
    }
}
