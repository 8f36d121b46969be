/*
 * Base class for REST service clients. It stores a checked base URL and a client factory, and it
 * builds extra request headers. Each header helper passes either JSON text or the mobile ID,
 * together with a secret, to AuthorizationProvider.GetAuthorization, then adds the output as an
 * HTTP header parameter. Execute gets a client from the factory on each call, returns the
 * deserialized body as T, and logs any exception through Trace before rethrowing it.
 */
using RestSharp.Portable;
using RestSharp.Portable.HttpClient;
using Newtonsoft.Json;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using System.Collections.Generic;
using MelvoVan.Core.Security.Authorization;
using MelvoVan.Core.Diagnostics;

namespace MelvoVan.Core.Communication.RestSharp
{
    public class ServiceClientBase : IServiceClient
    {
        protected IRestClientFactory RestClientFactory { get; private set; }

        public string BaseUrl { get; private set; }

        public ServiceClientBase(string baseUrl, IRestClientFactory restClientFactory)
        {
            // Whitespace-only URLs are rejected too, although the exception type is still
            // ArgumentNullException.
            if (string.IsNullOrWhiteSpace(baseUrl))
                throw new ArgumentNullException(nameof(baseUrl), "Base url must not be NULL.");

            if (restClientFactory == null)
                throw new ArgumentNullException(nameof(restClientFactory), "Rest client factory must not be NULL");

            this.BaseUrl = baseUrl;
            this.RestClientFactory = restClientFactory;
        }

        /// <summary>
        /// The request is passed by ref but only changed, never reassigned, so callers see the
        /// added X-SF-Version header. GetAuthorization receives the JSON text of the version data,
        /// not the object.
        /// </summary>
        public void GenerateAndAddVersionHeaderToRequest(ref RestRequest request, string mobileId, string operatingSystem, string osBuild, string osVersion, string productId, string productBuild, string productVersion, string secret, string locale)
        {
            var versionHeader = new VersionHeader()
            {
                id = mobileId,
                operationsystem = operatingSystem,
                osversion = osVersion,
                osbuild = osBuild,
                productid = productId,
                productbuild = productBuild,
                productversion = productVersion,
                locale = locale
            };

            // Newtonsoft uses the DataMember names, which match the field names, so the JSON keys
            // are id, operationsystem, osversion and so on.
            var serializedHeader = JsonConvert.SerializeObject(versionHeader);
            var authorizationHeader = AuthorizationProvider.GetAuthorization(serializedHeader, secret);

            request.AddParameter("X-SF-Version", authorizationHeader, ParameterType.HttpHeader);
        }

        /// <summary>
        /// Works like the version header, except that the mobile ID itself goes into
        /// GetAuthorization and the output goes into the standard Authorization header.
        /// </summary>
        public void GenerateAndAddAuthorizationHeaderToRequest(ref RestRequest request, string mobileId, string secret)
        {
            var authorization = AuthorizationProvider.GetAuthorization(mobileId, secret);

            request.AddParameter("Authorization", authorization, ParameterType.HttpHeader);
        }

        /// <summary>
        /// Convenience overload that runs the request without a way to cancel it.
        /// </summary>
        protected async Task<T> Execute<T>(IRestRequest request) where T : new()
        {
            return await this.Execute<T>(request, CancellationToken.None);
        }

        protected async Task<T> Execute<T>(IRestRequest request, CancellationToken token) where T : new()
        {
            // The factory is asked for a client on every call; with RestClientFactoryBase, this
            // means a new RestClient each time.
            var restClient = this.RestClientFactory.Create(BaseUrl);

            try
            {
                // ConfigureAwait(true) keeps the default behaviour of resuming on the captured
                // context, such as the UI thread.
                IRestResponse<T> result = await restClient.Execute<T>(request, token).ConfigureAwait(true);

                // Only the deserialized body is returned; callers never see the response's status
                // code or headers.
                return result.Data;
            }
            catch (Exception e)
            {
                // Logs the full exception text, then the bare throw rethrows the same exception
                // with its stack trace intact.
                Trace.TraceError("FAILED. Could not execute request. Reason: {0}", e.ToString());
                throw;
            }
        }

        /// <summary>
        /// Formats IDs as a JSON-style array of quoted GUID strings: two IDs give ["g1","g2"], and
        /// an empty sequence gives [].
        /// </summary>
        protected static string ConvertToArrayOfUuids(IEnumerable<Guid> ids)
        {
            if (ids == null)
                throw new ArgumentNullException(nameof(ids), "IDs must not be NULL.");

            return $"[{ string.Join(",", ids.Select(f => $"\"{ f.ToString() }\""))}]";
        }
    }
}
