/*
 * Restyles every Xamarin.Forms Editor on Android. The native control gets a transparent
 * background, text suggestions are turned off, and the keyboard's action key is set to Search.
 */
using Android.Content;
using Android.Views.InputMethods;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using Android.Graphics;
using Android.Graphics.Drawables;

[assembly: ExportRenderer(typeof(Editor), typeof(MelvoVan.Fico.UI.Renderer.CustomEditorRenderer))]

namespace MelvoVan.Fico.UI.Renderer
{
  public class CustomEditorRenderer : EditorRenderer
  {
    public CustomEditorRenderer(Context ctx) : base(ctx)
    {
    }

    protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
    {
      base.OnElementChanged(e);

      if (Control != null)
      {
        // A GradientDrawable with a transparent fill takes the place of the control's default
        // background.
        var gd = new GradientDrawable();
        gd.SetColor(Android.Graphics.Color.Transparent.ToInt());
        Control.Background = gd;

        // Remove the Suggestions (Auto Correct) and set EnterKeyType to Go.
        // Without this, there is no magnifying glass.
        Control.SetRawInputType(Android.Text.InputTypes.TextFlagNoSuggestions);
        Control.ImeOptions = ImeAction.Search;
      }
    }
  } 
}
