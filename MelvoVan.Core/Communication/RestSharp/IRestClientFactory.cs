/*
 * Declares a factory contract that builds a RestSharp.Portable client for a given base URL.
 */
using RestSharp.Portable;

namespace MelvoVan.Core.Communication.RestSharp
{
    public interface IRestClientFactory
    {
        IRestClient Create(string baseUrl);
    }
}
