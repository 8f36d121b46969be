namespace MelvoVan.Fico.Services.WebNavigation
{
  public interface IWebviewNavigation
  {
    /// <summary>
    /// Opens the url in the device's PDF viewer; false when there is none.
    /// </summary>
    bool OpenUrl(string url);
  }
}
