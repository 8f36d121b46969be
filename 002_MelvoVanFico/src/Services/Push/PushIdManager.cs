using System.Threading.Tasks;

namespace MelvoVan.Fico.Services.Push
{
  public class PushIdManager
  {
    public Task ActualizeDeviceToken()
    {
      return Task.CompletedTask;
    }
  }
}
