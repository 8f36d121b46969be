// Stand-in for RestSharp.Portable and RestSharp.Portable.HttpClient, which no registry here serves.
// Only the members this repository calls. The exchange is real: System.Net.Http.HttpClient sends
// the request, Newtonsoft.Json writes the body and reads the answer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace RestSharp.Portable
{
    public enum Method { GET, POST }

    public enum ParameterType { HttpHeader }

    public interface IHttpHeaders : IEnumerable<KeyValuePair<string, IEnumerable<string>>>
    {
        bool Contains(string name);
    }

    public interface IRestRequest
    {
        Method Method { get; set; }
    }

    public interface IRestResponse<T>
    {
        T Data { get; }

        IHttpHeaders Headers { get; }
    }

    public interface IRestClient
    {
        Task<IRestResponse<T>> Execute<T>(IRestRequest request, CancellationToken ct);
    }

    public class RestRequest : IRestRequest
    {
        internal object Body;
        internal readonly List<KeyValuePair<string, string>> HeaderParameters = new List<KeyValuePair<string, string>>();

        public Method Method { get; set; } = Method.GET;

        public IRestRequest AddJsonBody(object body)
        {
            Body = body;
            return this;
        }

        public IRestRequest AddParameter(string name, object value, ParameterType type)
        {
            HeaderParameters.Add(new KeyValuePair<string, string>(name, value?.ToString()));
            return this;
        }
    }

    internal class HttpHeaders : IHttpHeaders
    {
        readonly Dictionary<string, IEnumerable<string>> _headers = new Dictionary<string, IEnumerable<string>>(StringComparer.OrdinalIgnoreCase);

        internal HttpHeaders(HttpResponseMessage response)
        {
            foreach (var header in response.Headers.Concat(response.Content.Headers))
                _headers[header.Key] = header.Value.ToList();
        }

        public bool Contains(string name) => _headers.ContainsKey(name);

        public IEnumerator<KeyValuePair<string, IEnumerable<string>>> GetEnumerator() => _headers.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    internal class RestResponse<T> : IRestResponse<T>
    {
        public T Data { get; set; }

        public IHttpHeaders Headers { get; set; }
    }
}

namespace RestSharp.Portable.HttpClient
{
    public class RestClient : IRestClient
    {
        public Uri BaseUrl { get; set; }

        /// <summary>
        /// Throws HttpRequestException on an error status, as RestSharp.Portable does by default.
        /// </summary>
        public async Task<IRestResponse<T>> Execute<T>(IRestRequest request, CancellationToken ct)
        {
            // Only this stub's RestRequest can be sent, because any other IRestRequest fails this
            // cast; RestSharp.Portable accepts any implementation.
            var restRequest = (RestRequest)request;
            // As HttpClient does on Android, the handler asks ServicePointManager's callback about
            // each server certificate.
            var handler = new HttpClientHandler
            {
                ServerCertificateCustomValidationCallback = (message, certificate, chain, errors) =>
                    ServicePointManager.ServerCertificateValidationCallback?.Invoke(message, certificate, chain, errors)
                    ?? errors == System.Net.Security.SslPolicyErrors.None
            };
            // A new HttpClient and handler are made and disposed on each call, whereas
            // RestSharp.Portable's RestClient keeps one HttpClient for its lifetime.
            using (var client = new System.Net.Http.HttpClient(handler))
            using (var message = new HttpRequestMessage(new HttpMethod(request.Method.ToString()), BaseUrl))
            {
                if (restRequest.Body != null)
                    message.Content = new StringContent(JsonConvert.SerializeObject(restRequest.Body), Encoding.UTF8, "application/json");
                foreach (var header in restRequest.HeaderParameters)
                    message.Headers.TryAddWithoutValidation(header.Key, header.Value);

                using (var response = await client.SendAsync(message, ct).ConfigureAwait(false))
                {
                    response.EnsureSuccessStatusCode();
                    var text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    return new RestResponse<T>
                    {
                        Data = string.IsNullOrWhiteSpace(text) ? default(T) : JsonConvert.DeserializeObject<T>(text),
                        Headers = new HttpHeaders(response)
                    };
                }
            }
        }
    }
}
