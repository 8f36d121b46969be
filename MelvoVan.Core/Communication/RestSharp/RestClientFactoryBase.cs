/*
 * Builds a new RestClient on every Create call, with BaseUrl parsed from the string; new Uri
 * throws when the string is null or malformed.
 */
using RestSharp.Portable;
using RestSharp.Portable.HttpClient;
using System;

namespace MelvoVan.Core.Communication.RestSharp
{
    public class RestClientFactoryBase : IRestClientFactory
    {
        public virtual IRestClient Create(string baseUrl)
        {
            var client = new RestClient();
            client.BaseUrl = new Uri(baseUrl);
            return client;
        }
    }
}
