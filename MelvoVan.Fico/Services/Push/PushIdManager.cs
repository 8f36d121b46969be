using System.Text;
using System.Threading.Tasks;
using MelvoVan.Core.Communication.RestSharp;
using MelvoVan.Fico.Services.Build;
using Plugin.Settings;

namespace MelvoVan.Fico.Services.Push
{
  /// <summary>
  /// Registers the device's push token with the push backend, whose address the setting
  /// PushBackendUrl gives.
  /// </summary>
  public class PushIdManager : ServiceClientBase
  {
    public const string BackendUrlSetting = "PushBackendUrl";

    private readonly IBuildInfo _buildInfo;

    public PushIdManager(IRestClientFactory restClientFactory, IBuildInfo buildInfo)
      : base(CrossSettings.Current.GetValueOrDefault(BackendUrlSetting, string.Empty), restClientFactory)
    {
      _buildInfo = buildInfo;
    }

    /// <summary>
    /// Posts the stored token; without a token there is nothing to register.
    /// </summary>
    public async Task ActualizeDeviceToken()
    {
      if (PushInfo.DeviceToken == null)
      {
        return;
      }

      var registration = new
      {
        DeviceToken = Encoding.ASCII.GetString(PushInfo.DeviceToken),
        Platform = "Android",
        ProductId = _buildInfo.GetProductId()
      };

      await Execute<object>(registration.ToRestRequest());
    }
  }
}
