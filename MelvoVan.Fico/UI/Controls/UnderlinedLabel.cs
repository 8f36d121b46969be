/*
 * A label with a bindable IsUnderlined flag, false by default, so XAML can bind it or set it in a
 * style.
 */
using Xamarin.Forms;

namespace MelvoVan.Fico.UI.Controls
{
    public class UnderlinedLabel : Label
    {
        public static readonly BindableProperty IsUnderlinedProperty = BindableProperty.Create(nameof(IsUnderlined), typeof(bool), typeof(UnderlinedLabel), false);

        public bool IsUnderlined
        {
            get => (bool)GetValue(IsUnderlinedProperty);
            set => SetValue(IsUnderlinedProperty, value);
        }
    }
}
