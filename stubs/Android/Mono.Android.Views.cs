// Stand-in for Mono.Android's graphics, views and widgets: a view tree that keeps what the app's
// renderers set on it, so that it can be read back. Nothing is drawn.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;

namespace Android.Graphics
{
    public struct Color
    {
        readonly int _argb;

        public Color(int argb) => _argb = argb;

        public static Color Transparent => new Color(0);

        public static Color Rgb(int red, int green, int blue) => new Color(unchecked((int)0xff000000) | red << 16 | green << 8 | blue);

        public static Color Argb(int alpha, int red, int green, int blue) => new Color(alpha << 24 | red << 16 | green << 8 | blue);

        public static Color ParseColor(string hex)
        {
            var argb = Convert.ToUInt32(hex.TrimStart('#'), 16);
            // Only hex digits parse here, so a colour name such as "red" throws a FormatException,
            // unlike Android, which accepts a set of colour names.
            return new Color(unchecked((int)(hex.Length == 7 ? argb | 0xff000000 : argb)));
        }

        public int ToInt() => _argb;

        public static implicit operator int(Color color) => color._argb;

        public override string ToString() => "#" + ((uint)_argb).ToString("X8");
    }

    [Flags]
    public enum PaintFlags { AntiAlias = 1, UnderlineText = 8 }

    public class Bitmap : Java.Lang.Object
    {
        public Bitmap(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }
        public int Height { get; }

        /// <summary>Where the bitmap came from: a resource's or a file's name.</summary>
        public string Source { get; set; }
    }

    public static class BitmapFactory
    {
        public static Bitmap DecodeResource(Resources res, int id) => res.DecodeDrawable(Resources.NameOf("Drawable", id));
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object { }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color) => Color = color;

        public Color Color { get; }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap) => Bitmap = bitmap;

        public Bitmap Bitmap { get; }
    }

    public class GradientDrawable : Drawable
    {
        /// <summary>None until the colour is set, as on Android.</summary>
        public int? Color { get; private set; }
        public int StrokeColor { get; private set; }
        public float CornerRadius { get; private set; }

        public void SetColor(int argb) => Color = argb;

        /// <summary>
        /// The stroke width is dropped in this stub; only the colour is kept, unlike Android.
        /// </summary>
        public void SetStroke(int width, int color) => StrokeColor = color;

        public void SetCornerRadius(float radius) => CornerRadius = radius;
    }

    public class StateListDrawable : Drawable
    {
        public List<(int[] States, Drawable Drawable)> States { get; } = new List<(int[], Drawable)>();

        public void AddState(int[] stateSet, Drawable drawable) => States.Add((stateSet, drawable));
    }
}

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Gone = 8 }

    public enum MotionEventActions { Down = 0, Up = 1 }

    public class MotionEvent : Java.Lang.Object
    {
        public MotionEvent(MotionEventActions action) => Action = action;

        public MotionEventActions Action { get; }
    }

    public class View : Java.Lang.Object
    {
        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(MotionEvent e) => Event = e;

            public MotionEvent Event { get; }
        }

        public View(Context context) => Context = context;

        public Context Context { get; }
        public Resources Resources => Context.Resources;
        public int Id { get; set; }
        public ViewGroup Parent { get; internal set; }
        public Drawable Background { get; set; }
        public ViewStates Visibility { get; set; }
        public float ScaleY { get; set; } = 1;
        public float TranslationX { get; set; }
        public float TranslationY { get; set; }
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public int MinimumHeight { get; private set; }
        public int MeasuredHeight { get; protected set; }

        public event EventHandler<TouchEventArgs> Touch;
        public event EventHandler Click;

        public void SetBackground(Drawable drawable) => Background = drawable;

        public void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);

        public void SetPadding(int left, int top, int right, int bottom) => (PaddingLeft, PaddingTop, PaddingRight, PaddingBottom) = (left, top, right, bottom);

        /// <summary>
        /// The measured height is raised at once in this stub, unlike Android, where it changes
        /// only at the next measure pass.
        /// </summary>
        public void SetMinimumHeight(int height) => MeasuredHeight = Math.Max(MeasuredHeight, MinimumHeight = height);

        /// <summary>
        /// Nothing is scheduled in this stub, unlike Android; layout happens only through Layout.
        /// </summary>
        public void RequestLayout() { }

        public virtual View FindViewById(int id) => Id == id ? this : null;

        /// <summary>The user touches the view.</summary>
        public void DispatchTouchEvent(MotionEvent e) => Touch?.Invoke(this, new TouchEventArgs(e));

        public bool CallOnClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }

        public void Layout(int l, int t, int r, int b) => OnLayout(true, l, t, r, b);

        protected virtual void OnLayout(bool changed, int l, int t, int r, int b) { }
    }

    public class ViewGroup : View
    {
        readonly List<View> _children = new List<View>();

        public ViewGroup(Context context) : base(context) { }

        public int ChildCount => _children.Count;

        public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;

        /// <summary>
        /// A child that already has a parent is taken again in this stub, unlike Android, which
        /// throws an IllegalStateException.
        /// </summary>
        public void AddView(View child)
        {
            child.Parent = this;
            _children.Add(child);
        }

        public override View FindViewById(int id)
        {
            foreach (var child in _children)
                if (child.FindViewById(id) is View found)
                    return found;
            return base.FindViewById(id);
        }

        /// <summary>
        /// Each child gets the group's full bounds in this stub, unlike Android's layouts, which
        /// place children by their measured sizes.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            foreach (var child in _children)
                child.Layout(l, t, r, b);
        }
    }
}

namespace Android.Views.InputMethods
{
    public enum ImeAction { Search = 3 }
}

namespace Android.Text
{
    [Flags]
    public enum InputTypes { TextFlagNoSuggestions = 0x80000 }
}

namespace Android.Widget
{
    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast : Java.Lang.Object
    {
        string _text;

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast { _text = $"{text} ({duration})" };

        public void Show() => AndroidDevice.Toasts.Add(_text);
    }

    public class TextView : View
    {
        public TextView(Context context) : base(context) { }

        public string Text { get; set; }
        public ColorStateList TextColors { get; private set; }
        public Color HintTextColor { get; private set; }
        public PaintFlags PaintFlags { get; set; } = PaintFlags.AntiAlias;
        public bool AllCaps { get; private set; }
        public int CompoundPaddingStart => PaddingLeft;
        public Text.InputTypes InputType { get; private set; }
        public Views.InputMethods.ImeAction ImeOptions { get; set; }

        public void SetTextColor(Color color) => TextColors = new ColorStateList(new[] { new int[0] }, new int[] { color });

        public void SetTextColor(ColorStateList colors) => TextColors = colors;

        public void SetHintTextColor(Color color) => HintTextColor = color;

        public void SetAllCaps(bool allCaps) => AllCaps = allCaps;

        public void SetRawInputType(Text.InputTypes type) => InputType = type;
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) => SetAllCaps(true);
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }

        public Drawable Drawable { get; private set; }

        public void SetImageDrawable(Drawable drawable) => Drawable = drawable;
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
    }

    /// <summary>The platform search view, with its inner views under their framework ids.</summary>
    public class SearchView : LinearLayout
    {
        public SearchView(Context context) : base(context)
        {
            var plate = new LinearLayout(context) { Id = Resources.GetIdentifier("android:id/search_plate", null, null) };
            plate.AddView(new EditText(context) { Id = Resources.GetIdentifier("android:id/search_src_text", null, null) });
            plate.AddView(new ImageView(context) { Id = Resources.GetIdentifier("android:id/search_close_btn", null, null) });
            AddView(plate);
        }
    }
}

namespace Android.Webkit
{
    public enum CacheModes { Default = -1, NoCache = 2 }

    public class WebSettings : Java.Lang.Object
    {
        public bool SavePassword { get; set; } = true;
        public bool SaveFormData { get; set; } = true;
        public CacheModes CacheMode { get; set; } = CacheModes.Default;
        public bool AppCacheEnabled { get; private set; } = true;

        public void SetAppCacheEnabled(bool enabled) => AppCacheEnabled = enabled;
    }

    public class WebView : View
    {
        public WebView(Context context) : base(context) { }

        public WebSettings Settings { get; } = new WebSettings();
        public int FormDataClears { get; private set; }

        public void ClearFormData() => FormDataClears++;
    }
}
