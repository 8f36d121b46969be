/*
 * Builds the Xamarin.Forms application. The constructor fills a Unity container with the platform
 * registrations and then the shared services, and publishes it through the common service locator.
 * It then sets up bootstrap tracing and the locale, reads the product flavour, builds the six-tab
 * main page and subscribes to the push-message events. Every tab change, and every page change
 * inside a tab, goes to ShowPage, which keeps NavigationHelper.CurrentPage equal to the title of
 * the visible page.
 */
using CommonServiceLocator;
using MelvoVan.Core;
using MelvoVan.Core.Bootstrapping;
using MelvoVan.Core.Communication.RestSharp;
using MelvoVan.Core.ConfigurationMgmt;
using MelvoVan.Core.ConfigurationMgmt.Bootstrapping;
using MelvoVan.Core.Diagnostics.Bootstrapping;
using MelvoVan.Core.IoC.Unity;
using MelvoVan.Core.Localization;
using MelvoVan.Core.Persistence.ContextMgmt;
using MelvoVan.Core.Persistence.SettingsMgmt;
using MelvoVan.Core.UI.UserInteraction;
using MelvoVan.Fico.Helpers;
using MelvoVan.Fico.Services.Build;
using MelvoVan.Fico.Services.Security.Authentication;
using MelvoVan.Fico.UI.Controls;
using Prism;
using Prism.Unity;
using Unity;
using Xamarin.Forms;

namespace MelvoVan.Fico
{
    public class App : Application, IApp
    {
        /// <summary>
        /// The in-app events that push messages raise, each shown to the user as an alert.
        /// </summary>
        static readonly string[] ActivityEvents = { "NavigateToInfoCenter", "RefreshData", "PremiumMessage", "UmappeNotification", "DocumentNotification", "CouplingDeleted" };

        /// <summary>
        /// One subscription per event for the process, held for the app that started last.
        /// </summary>
        static readonly object EventSubscriber = new object();

        /// <summary>
        /// An empty configuration manager, needed only so the bootstrap result below has one to
        /// carry.
        /// </summary>
        class AppConfigurationManager : IAppConfigurationManager
        {
        }

        public App(IPlatformInitializer platformInitializer)
        {
            var container = new UnityContainer();
            // The platform registrations run first, so a shared registration below for the same
            // interface replaces the platform one.
            platformInitializer.RegisterTypes(new UnityContainerExtension(container));
            container.RegisterType<IFicoSettings, Settings>();
            container.RegisterSingleton<ICredentialsService, CredentialsService>();
            container.RegisterSingleton<IPersistenceContextFactory, PersistenceContextFactory>();
            container.RegisterSingleton<IRestClientFactory, RestClientFactoryBase>();
            container.RegisterInstance(container);
            // The lambda builds a new adapter on each call, and every adapter wraps the same
            // container.
            ServiceLocator.SetLocatorProvider(() => new UnityServiceLocatorAdapter(container));

            Run.Bootstrapper = new BootstrapResultWithConfigurationManager(new AppConfigurationManager()).ForTracing();

            var localize = container.Resolve<ILocalize>();
            // Applies the device's current culture before any page text is created.
            localize.SetLocale(localize.GetCurrentCultureInfo());

            var productId = container.Resolve<IBuildInfo>().GetProductId();
            // At most one flag is true; any other product id leaves both false.
            IsGarvelia = productId == "1102";
            IsRetail = productId == "1103";

            var mainPage = new FicoMainNavigationTabbedPage();
            foreach (var title in new[] { "Übersicht", "Dokumente", "Konten", "Info-Center", "Einstellungen", "Abmelden" })
            {
                // The root page has the same title as the tab, so ShowPage, which reads the inner
                // page's title, records the tab's name.
                var tab = new NavigationPage(new ContentPage { Title = title }) { Title = title };
                // A push or pop inside a tab changes its CurrentPage without changing the selected
                // tab, so this handler keeps the recorded page up to date.
                tab.PropertyChanged += (s, e) =>
                {
                    if (e.PropertyName == nameof(NavigationPage.CurrentPage))
                        ShowPage(mainPage);
                };
                mainPage.Children.Add(tab);
            }
            mainPage.CurrentPageChanged += (s, e) => ShowPage(mainPage);
            MainPage = mainPage;
            // No event fires for the first tab when the page is shown, so the first tab is
            // recorded here.
            ShowPage(mainPage);

            var userInteraction = container.Resolve<IUserInteraction>();
            foreach (var activityEvent in ActivityEvents)
            {
                // The subscriber object is static, so unsubscribing first leaves one handler per
                // event even when App is created again in the same process.
                MessagingCenter.Unsubscribe<ActivityEvent>(EventSubscriber, activityEvent);
                MessagingCenter.Subscribe<ActivityEvent>(EventSubscriber, activityEvent, e =>
                {
                    // Index 3 is "Info-Center" in the tab list above.
                    if (e.ActivityName == "NavigateToInfoCenter")
                        mainPage.CurrentPage = mainPage.Children[3];
                    userInteraction.DisplayAlert(e.TitleText, e.AlertText, "OK");
                });
            }
        }

        /// <summary>
        /// The flavour, as the product id tells it: 1102 is Garvelia, 1103 Retail.
        /// </summary>
        public static bool IsGarvelia { get; set; }

        public static bool IsRetail { get; set; }

        /// <summary>
        /// The corner radius of the number pad's buttons, in pixels.
        /// </summary>
        public static float NumPadRadius { get; set; } = 24;

        static void ShowPage(TabbedPage mainPage)
        {
            // Every tab built in the constructor is a NavigationPage, which the cast relies on.
            NavigationHelper.CurrentPage = ((NavigationPage)mainPage.CurrentPage).CurrentPage.Title;
        }
    }
}
