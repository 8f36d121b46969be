namespace MelvoVan.Fico.Services.Push
{
  public interface IPushInfo
  {
    byte[] GetDeviceToken();

    bool IsPushActivated();

    /// <summary>
    /// Opens the system's notification settings of the app.
    /// </summary>
    void SwitchPushSettings();
  }
}
