/*
 * Binds the app's service interfaces to their Android classes in the Prism container, as the
 * Android platform initializer that Prism calls while the app starts up. Any code that resolves
 * one of these interfaces gets the class bound here.
 */
using Prism.Ioc;
using MelvoVan.Core.IO;
using MelvoVan.Core.Localization;
using MelvoVan.Core.Persistence.ContextMgmt;
using MelvoVan.Core.UI.Navigation;
using MelvoVan.Core.UI.UserInteraction;
using MelvoVan.Fico.Helpers;
using MelvoVan.Fico.Services.BarcodeMgmt;
using MelvoVan.Fico.Services.Build;
using MelvoVan.Fico.Services.Clipboard;
using MelvoVan.Fico.Services.IO.Droid;
using MelvoVan.Fico.Services.Persistence.ContextMgmt.SQLite.Droid;
using MelvoVan.Fico.Services.Push;
using MelvoVan.Fico.Services.ServicePoint;
using MelvoVan.Fico.Services.SignatureApp;
using MelvoVan.Fico.Services.Toast;
using MelvoVan.Fico.Services.WebNavigation;
using MelvoVan.Fico.UI.Navigation;
using MelvoVan.Fico.UI.Renderer;
using MelvoVan.Fico.UI.UserInteraction;
using Prism;

namespace MelvoVan.Fico.Services.IoC.Unity.Droid
{
  /// <summary>
  /// Android service bindings. Every service is a singleton, so state held in these classes lasts
  /// for the whole app.
  /// </summary>
  public class DroidServicesRegistrationModule : IPlatformInitializer
  {
    /// <summary>
    /// Each of the fourteen interfaces below is bound to exactly one class, and that one instance
    /// is shared by every caller that resolves it.
    /// </summary>
    public void RegisterTypes(IContainerRegistry containerRegistry)
    {
      // A later registration for the same interface replaces this one, so shared and platform
      // modules must not bind the same interface twice.
      containerRegistry.RegisterSingleton<IPersistenceContext, FicoPersistenceContext>();
      containerRegistry.RegisterSingleton<IFileManager, FileManager>();
      // The full name keeps the class apart from the UserInteraction namespaces imported above.
      containerRegistry.RegisterSingleton<IUserInteraction, MelvoVan.Fico.UI.UserInteraction.UserInteraction>();
      containerRegistry.RegisterSingleton<IDeviceNavigation, DeviceNavigation>();
      containerRegistry.RegisterSingleton<IBuildInfo, BuildInfo_Droid>();
      containerRegistry.RegisterSingleton<IBarcodeManager, BarcodeManager>();
      containerRegistry.RegisterSingleton<IManager, Manager_Droid>();
      // Here SignatureApp alone would name the enclosing Services.SignatureApp namespace, so the
      // class is reached through it.
      containerRegistry.RegisterSingleton<ISignatureApp, SignatureApp.SignatureApp>();
      containerRegistry.RegisterSingleton<IPushInfo, PushInfo>();
      containerRegistry.RegisterSingleton<IClipboardService, ClipboardService_Droid>();
      containerRegistry.RegisterSingleton<IToastService, ToastService_Droid>();
      // WebviewNavigation always opens a URL as a PDF in an external viewer app.
      containerRegistry.RegisterSingleton<IWebviewNavigation, WebviewNavigation>();
      containerRegistry.RegisterSingleton<ISurveyHelper, SurveyHelper>();
      containerRegistry.RegisterSingleton<ILocalize, Localize>();
    }
  }
}
