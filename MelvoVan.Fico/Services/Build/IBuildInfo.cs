namespace MelvoVan.Fico.Services.Build
{
  /// <summary>
  /// The app's and the device's version data, as sent to the backend.
  /// </summary>
  public interface IBuildInfo
  {
    string GetVersionNumber();

    string GetBuildNumber();

    string GetOSVersionNumber();

    string GetOSBuildNumber();

    string GetProductId();

    bool IsBeta();

    string GetUserAgent();
  }
}
