/*
 * Tests the REST layer against a local test server: request signing, the version header, tracing
 * of failed requests, UUID array formatting and parsing of Public-Key-Pins headers. Client exposes
 * the protected Execute and ConvertToArrayOfUuids of ServiceClientBase so tests can call them
 * directly. The signing test computes the HMAC itself and compares it with the signature in the
 * header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MelvoVan.Core.Communication.RestSharp;
using MelvoVan.Core.Diagnostics;
using MelvoVan.Core.Security.Authorization;
using Newtonsoft.Json.Linq;
using RestSharp.Portable;
using RestSharp.Portable.HttpClient;
using Xunit;

namespace MelvoVan.Tests
{
    public class CommunicationTests
    {
        /// <summary>
        /// The secret is passed in base64, and the HMAC key is the decoded UTF-8 bytes, as the
        /// signing test recomputes.
        /// </summary>
        static readonly string Secret = Convert.ToBase64String(Encoding.UTF8.GetBytes("s3cret"));

        /// <summary>
        /// The client deserializes the JSON body's Status property into this type.
        /// </summary>
        public class Reply
        {
            public string Status { get; set; }
        }

        class Client : ServiceClientBase
        {
            public Client(string baseUrl) : base(baseUrl, new RestClientFactoryBase()) { }

            public Task<Reply> Send(IRestRequest request) => Execute<Reply>(request);

            public static string Uuids(IEnumerable<Guid> ids) => ConvertToArrayOfUuids(ids);
        }

        [Fact]
        public void GetAuthorization_SignsNonceTimestampAndIdWithTheSecret()
        {
            var header = AuthorizationProvider.GetAuthorization("mobile-1", Secret);

            Assert.StartsWith("SF-HMAC ", header);
            // After the 8-character "SF-HMAC " prefix come four dot-separated parts: the base64
            // nonce, the Unix seconds, the base64 ID and the base64 signature.
            var parts = header.Substring(8).Split('.');
            var nonce = Convert.FromBase64String(parts[0]);
            Assert.Equal(32, nonce.Length);
            // The timestamp must fall within the last 60 seconds.
            Assert.InRange(long.Parse(parts[1]), DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 60, DateTimeOffset.UtcNow.ToUnixTimeSeconds());
            Assert.Equal("mobile-1", Encoding.UTF8.GetString(Convert.FromBase64String(parts[2])));
            // The signed bytes are the raw nonce followed by the UTF-8 timestamp digits with the
            // ID appended straight after, e.g. the seconds directly followed by "mobile-1".
            var signed = nonce.Concat(Encoding.UTF8.GetBytes(parts[1] + "mobile-1")).ToArray();
            Assert.Equal(Convert.ToBase64String(new HMACSHA256(Encoding.UTF8.GetBytes("s3cret")).ComputeHash(signed)), parts[3]);
        }

        [Fact]
        public async Task Execute_PostsTheSignedJsonBodyAndReadsTheAnswer()
        {
            using var server = new TestServer(_ => (200, "{\"Status\":\"ok\"}", new string[0]));
            var client = new Client(server.Url);
            // The anonymous object becomes the JSON body of a POST. The header helpers take the
            // request by ref, which is why it is cast to RestRequest.
            var request = (RestRequest)new { Name = "Konto" }.ToRestRequest();
            client.GenerateAndAddAuthorizationHeaderToRequest(ref request, "mobile-1", Secret);
            // The third dot-separated part of the version header is base64 JSON carrying the
            // product ID and locale, which are checked below.
            client.GenerateAndAddVersionHeaderToRequest(ref request, "mobile-1", "Android", " ", "14", "1101", "7", "1.2", Secret, "de-DE");

            var reply = await client.Send(request);

            Assert.Equal("ok", reply.Status);
            var received = server.Received.Single();
            Assert.Equal("POST", received.Method);
            Assert.Equal("Konto", (string)JObject.Parse(received.Body)["Name"]);
            // The third part of the Authorization header decodes to the mobile ID.
            Assert.Equal("mobile-1", Encoding.UTF8.GetString(Convert.FromBase64String(received.Headers["Authorization"].Split('.')[2])));
            var version = JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(received.Headers["X-SF-Version"].Split('.')[2])));
            Assert.Equal("1101", (string)version["productid"]);
            Assert.Equal("de-DE", (string)version["locale"]);
        }

        [Fact]
        public async Task Execute_TracesAndRethrowsAFailedRequest()
        {
            using var server = new TestServer(_ => (500, "", new string[0]));
            using var log = new TraceLog();

            // A 500 reply surfaces as HttpRequestException after the client has written an error
            // trace line.
            await Assert.ThrowsAsync<HttpRequestException>(() => new Client(server.Url).Send(new { }.ToRestRequest()));

            Assert.Contains(log.Lines, l => l.StartsWith("[ERROR] FAILED. Could not execute request."));
        }

        [Fact]
        public void ServiceClient_WritesUuidsAsAJsonArray()
        {
            var id = Guid.NewGuid();
            // Duplicates are kept and each UUID is quoted; an empty sequence gives "[]".
            Assert.Equal($"[\"{id}\",\"{id}\"]", Client.Uuids(new[] { id, id }));
            Assert.Equal("[]", Client.Uuids(new Guid[0]));
        }

        /// <summary>
        /// Rows cover two pins with max-age and includeSubDomains, a max-age that does not parse
        /// and reads as 0, a header without pins, and no header at all. The last two give a null
        /// result.
        /// </summary>
        [Theory]
        [InlineData("pin-sha256=\"abc\"; pin-sha256=\"def\"; max-age=600; includeSubDomains", "abc def", 600, true)]
        [InlineData("pin-sha256=\"abc\"; max-age=soon", "abc", 0, false)]
        [InlineData("max-age=600; includeSubDomains", null, 0, false)]
        [InlineData(null, null, 0, false)]
        public async Task GetPublicKeyPinsFromHeaders_ReadsTheResponsesPins(string header, string pins, int maxAge, bool subDomains)
        {
            // Header name and value are passed as a pair; an empty array means the reply carries
            // no pin header.
            using var server = new TestServer(_ => (200, "{}", header == null ? new string[0] : new[] { "Public-Key-Pins", header }));
            var response = await new RestClient { BaseUrl = new Uri(server.Url) }.Execute<Reply>(new RestRequest(), CancellationToken.None);

            var result = response.Headers.GetPublicKeyPinsFromHeaders();

            Assert.Equal(pins, result == null ? null : string.Join(" ", result.Value.HashedPins));
            Assert.Equal(maxAge, result?.MaxAge ?? 0);
            Assert.Equal(subDomains, result?.IncludeSubDomains ?? false);
        }

        /// <summary>
        /// Headers as a client keeps them when the server names them in lower case, as HTTP/2 does;
        /// header names match in any case.
        /// </summary>
        class LowerCaseHeaders : List<KeyValuePair<string, IEnumerable<string>>>, IHttpHeaders
        {
            /// <summary>
            /// Compares keys ordinally and ignores case, so a lower-case "public-key-pins" entry is
            /// found.
            /// </summary>
            public bool Contains(string name) => this.Any(h => string.Equals(h.Key, name, StringComparison.OrdinalIgnoreCase));
        }

        [Fact]
        public void GetPublicKeyPinsFromHeaders_FindsTheHeaderInAnyCase()
        {
            var headers = new LowerCaseHeaders { new KeyValuePair<string, IEnumerable<string>>("public-key-pins", new[] { "pin-sha256=\"abc\"" }) };

            // The null-conditional turns a missing result into a failed comparison rather than an
            // exception.
            Assert.Equal(new[] { "abc" }, headers.GetPublicKeyPinsFromHeaders()?.HashedPins);
        }
    }
}
