/*
 * Tests core services in isolation: tracing to the debug and App Center listeners, culture
 * parsing, localization lookups and the localize markup extension, English and German date
 * suffixes, the Unity service-locator adapter, and reading embedded images and style resources
 * from the launched app. The small local implementations supply configuration, localization and
 * styles. Localization translates only "Error" and "Warning" and returns null for every other key.
 * Trace listeners and the service locator are global, so the tests that touch them set them up
 * themselves and clean up the listeners afterwards.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Threading;
using System.Threading.Tasks;
using CommonServiceLocator;
using MelvoVan.Core;
using MelvoVan.Core.Bootstrapping;
using MelvoVan.Core.ConfigurationMgmt;
using MelvoVan.Core.ConfigurationMgmt.Bootstrapping;
using MelvoVan.Core.Diagnostics;
using MelvoVan.Core.Diagnostics.Bootstrapping;
using MelvoVan.Core.ExtensionMethods;
using MelvoVan.Core.IoC.Unity;
using MelvoVan.Core.Localization;
using MelvoVan.Core.UI.MarkupExtensions;
using MelvoVan.Core.UI.Styles;
using MelvoVan.Core.UI.UserInteraction;
using Microsoft.AppCenter.Analytics;
using Unity;
using Xamarin.Forms;
using Xunit;

namespace MelvoVan.Tests
{
    public class CoreTests
    {
        /// <summary>
        /// An empty configuration manager, which is enough for the bootstrapper to build on.
        /// </summary>
        class Configuration : IAppConfigurationManager { }

        class Localization : ILocalizationManager
        {
            public CultureInfo LocalizationCulture { get; set; } = new CultureInfo("de-DE");

            public ResourceManager ResourceManager => null;

            /// <summary>
            /// Only two keys translate; any other key gives null, which lets tests reach the
            /// fallback paths.
            /// </summary>
            public string GetLocalizedString(string key) => key == "Error" ? "Fehler" : key == "Warning" ? "Warnung" : null;

            /// <summary>
            /// Enum values are looked up by name, so DisplayIcon.Error resolves through "Error".
            /// </summary>
            public string GetLocalizedString(Enum enumValue) => GetLocalizedString(enumValue.ToString());
        }

        class Styles : StylesManagerBase
        {
            public Styles(IApp app) : base(app) { }

            /// <summary>
            /// Reads an entry from the resources of the app passed to the base constructor.
            /// </summary>
            public object Accent => Resource["Accent"];
        }

        [Fact]
        public void ForTracing_FansOutToTheDebugAndAppCenterListeners()
        {
            // Removes listeners left over from other tests, so the bootstrap adds exactly the one
            // debug listener counted next.
            Trace.TraceListeners.RemoveAll(l => l is DebugTraceListener || l is AppCenterTraceListener);
            Run.Bootstrapper = new BootstrapResultWithConfigurationManager(new Configuration()).ForTracing();
            // Clears the recorded analytics events so the indexes below start at this test's trace
            // calls.
            Analytics.Events.Clear();
            try
            {
                Assert.Single(Trace.TraceListeners.OfType<DebugTraceListener>());
                Trace.TraceWarning("low balance {0}", 5);
                // ExecutionOf returns the lambda's result and traces entering and leaving. A
                // throwing lambda is traced as a failure and its exception rethrown.
                Assert.Equal(42, Trace.ExecutionOf(() => 42, "Load"));
                Assert.Throws<InvalidOperationException>(() => Trace.ExecutionOf(() => throw new InvalidOperationException("gone"), "Sync"));
            }
            finally
            {
                // Done in finally so these listeners do not keep receiving traces from other
                // tests.
                Trace.TraceListeners.RemoveAll(l => l is DebugTraceListener || l is AppCenterTraceListener);
            }

            // Each format argument is recorded under its type name, so 5 appears as "5" under
            // "System.Int32".
            Assert.Equal("5", Analytics.Events[0].Value["System.Int32"]);
            // Event keys keep the unformatted message behind a level prefix.
            Assert.Equal(new[] { "[WARN] low balance {0}", "[INFO] Entering Load...", "[INFO] OK. Leaving Load...", "[INFO] Entering Sync..." }, Analytics.Events.Take(4).Select(e => e.Key));
            Assert.StartsWith("[ERROR] FAILED. Exiting Sync. Reason: System.InvalidOperationException: gone", Analytics.Events[4].Key);
        }

        /// <summary>
        /// An underscore becomes a hyphen and splits language from region. With no underscore the
        /// region is empty, a leading hyphen does not split, and null passes through to every part.
        /// </summary>
        [Theory]
        [InlineData("de_AT", "de-AT", "de", "AT")]
        [InlineData("de", "de", "de", "")]
        [InlineData("-AT", "-AT", "-AT", "")]
        [InlineData(null, null, null, null)]
        public void PlatformCulture_SplitsLanguageAndRegion(string input, string platform, string language, string locale)
        {
            var culture = new PlatformCulture(input);

            Assert.Equal((platform, language, locale), (culture.ToString(), culture.LanguageCode, culture.LocaleCode));
        }

        [Fact]
        public void Translations_LookUpTheTextOrTheEnumName()
        {
            var localization = new Localization();

            Assert.Equal("Fehler", "Error".TranslateUsing(localization));
            // A null manager throws instead of falling back to the key.
            Assert.Throws<ArgumentNullException>(() => "Error".TranslateUsing(null));
            // An enum value without a translation gives null.
            Assert.Null(ExceptionError.Error_ReadDummyBankBalances.TranslateUsing(localization));
            // Only enum members with a translation appear, so the None value passed in is absent
            // from the result.
            var names = StringLocalizationExtensionMethods.GetLocalizedNamesForEnum(localization, DisplayIcon.None);
            Assert.Equal(new Dictionary<DisplayIcon, string> { [DisplayIcon.Error] = "Fehler", [DisplayIcon.Warning] = "Warnung" }, names);
        }

        [Fact]
        public void LocalizeExtension_FallsBackToTheKeyAndWarns()
        {
            var container = new UnityContainer();
            container.RegisterInstance<ILocalizationManager>(new Localization());
            // The extension's parameterless constructor finds its localization manager through the
            // global locator set here.
            ServiceLocator.SetLocatorProvider(() => new UnityServiceLocatorAdapter(container));
            using var log = new TraceLog();

            Assert.Equal("Warnung", new LocalizeExtension { Text = "Warning" }.ProvideValue(null));
            // No Text gives an empty string.
            Assert.Equal("", new LocalizeExtension().ProvideValue(null));
            // An unknown key falls back to the key itself and traces one warning that names the
            // key and the culture.
            Assert.Equal("Saldo", new LocalizeExtension(new Localization()) { Text = "Saldo" }.ProvideValue(null));
            Assert.Equal("[WARN] Key 'Saldo' was not found in resources for culture 'de-DE'.", log.Lines.Single());
        }

        /// <summary>
        /// English ordinal rules apply: the teens take "th", so 11 gives "th" while 22 gives "nd".
        /// </summary>
        [Theory]
        [InlineData(1, "st")]
        [InlineData(2, "nd")]
        [InlineData(3, "rd")]
        [InlineData(11, "th")]
        [InlineData(22, "nd")]
        public void GetSuffix_FollowsEnglishOrdinals(int day, string suffix)
        {
            Assert.Equal(suffix, new DateTime(2026, 3, day).GetSuffix());
        }

        [Fact]
        public void ToLocalizedSuffix_WritesEnglishAndGermanDates()
        {
            var date = new DateTime(2026, 3, 1);

            // English writes month then day with a suffix, German writes the day with a dot before
            // the month name, and French writes month then day without a suffix.
            Assert.Equal("March 1st", date.ToLocalizedSuffix(new CultureInfo("en-GB")));
            Assert.Equal("1. März", date.ToLocalizedSuffix(new CultureInfo("de-AT")));
            Assert.Equal("mars 1", date.ToLocalizedSuffix(new CultureInfo("fr-FR")));
        }

        [Fact]
        public void UnityServiceLocatorAdapter_ResolvesDefaultNamedAndAll()
        {
            var container = new UnityContainer();
            // The unnamed registration is the default, the named one resolves by its name, and
            // GetAllInstances includes the named one.
            container.RegisterType<ITraceListener, DebugTraceListener>();
            container.RegisterType<ITraceListener, AppCenterTraceListener>("appcenter");
            var locator = new UnityServiceLocatorAdapter(container);

            Assert.IsType<DebugTraceListener>(locator.GetInstance<ITraceListener>());
            Assert.IsType<AppCenterTraceListener>(locator.GetInstance<ITraceListener>("appcenter"));
            Assert.Contains(locator.GetAllInstances<ITraceListener>(), l => l is AppCenterTraceListener);
        }

        [Fact]
        public async Task ImageResourceAndStyles_ReadTheAppsResources()
        {
            // Launching makes Application.Current the app whose assembly holds the embedded image.
            AppTests.Launch();
            var app = (IApp)Xamarin.Forms.Application.Current;
            app.Resources = new ResourceDictionary { ["Accent"] = Color.Red };
            var extension = new ImageResourceExtension(app.GetType().Assembly) { Source = "MelvoVan.Fico.Images.blank.svg" };
            var image = (StreamImageSource)extension.ProvideValue(null);
            using var stream = await image.Stream(CancellationToken.None);
            var bytes = new MemoryStream();
            stream.CopyTo(bytes);

            // Compares against the image file in the source tree, found relative to the test
            // output folder.
            Assert.Equal(File.ReadAllBytes("../../../../MelvoVan.Fico/Images/blank.svg"), bytes.ToArray());
            // Without a source the extension gives null.
            Assert.Null(new ImageResourceExtension().ProvideValue(null));
            // Styles reads from the resources assigned to the app above.
            Assert.Equal(Color.Red, new Styles(app).Accent);
        }
    }
}
