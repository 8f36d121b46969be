/*
 * XAML markup extension that resolves Text as a key through an ILocalizationManager, taken from
 * the service locator by the parameterless constructor or passed in directly. A null Text gives an
 * empty string; a key with no translation logs a warning and falls back to the key itself.
 */
using System;
using CommonServiceLocator;
using MelvoVan.Core.Localization;
using Xamarin.Forms.Xaml;

namespace MelvoVan.Core.UI.MarkupExtensions
{
    public class LocalizeExtension : IMarkupExtension
    {
        private readonly ILocalizationManager _localizationManager;

        public LocalizeExtension()
        {
            // The service locator must have a provider set before XAML using this extension is
            // loaded.
            _localizationManager = ServiceLocator.Current.GetInstance<ILocalizationManager>();
        }

        public LocalizeExtension(ILocalizationManager localizationManager)
        {
            _localizationManager = localizationManager
                                    ?? throw new ArgumentNullException(nameof(localizationManager));
        }

        public string Text { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Text == null)
                return string.Empty;

            var localizedString = _localizationManager.GetLocalizedString(Text);
            if (localizedString == null)
            {
                Diagnostics.Trace.TraceWarning("Key '{0}' was not found in resources for culture '{1}'.", Text, _localizationManager.LocalizationCulture);
                localizedString = Text;
            }

            return localizedString;
        }
    }
}
