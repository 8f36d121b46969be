/*
 * Declares a contract exposing a read-only base URL for a service client; ServiceClientBase
 * implements it.
 */
namespace MelvoVan.Core.Communication
{
    public interface IServiceClient
    {
        string BaseUrl { get; }
    }
}
