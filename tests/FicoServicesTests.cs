using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using MelvoVan.Core.Communication.RestSharp;
using MelvoVan.Core.Persistence.SettingsMgmt;
using MelvoVan.Fico.Services.IO.Droid;
using MelvoVan.Fico.Services.Persistence.ContextMgmt.SQLite.Droid;
using MelvoVan.Fico.Services.Security.Authentication;
using MelvoVan.Fico.Services.ServicePoint;
using RestSharp.Portable;
using Unity;
using Xunit;

namespace MelvoVan.Tests
{
    public class FicoServicesTests
    {
        static Task<IRestResponse<object>> Get(string url) => new RestClientFactoryBase().Create(url).Execute<object>(new RestRequest(), CancellationToken.None);

        [Fact]
        public async Task Pinning_AcceptsAPinnedHostOnlyWithAPinnedKey()
        {
            using var server = new TlsServer();
            var pinned = $"https://127.0.0.1:{server.Port}/";
            IManager manager = new Manager_Droid();

            manager.Start(new[] { new Uri(pinned) }, new[] { Convert.ToBase64String(new byte[32]) });
            await Assert.ThrowsAsync<HttpRequestException>(() => Get(pinned));

            manager.AddPublicKeyHashes(new[] { server.PublicKeyPin });
            Assert.NotNull(await Get(pinned));
            await Assert.ThrowsAsync<HttpRequestException>(() => Get($"https://localhost:{server.Port}/"));
        }

        [Fact]
        public void FicoPersistenceContext_CreatesTheStoreWhenCreatedAndRecordsIt()
        {
            var home = PersistenceTests.NewHome();
            var settings = new Settings { DatabaseCreated = "" };

            using var context = new FicoPersistenceContext(new UnityContainer(), new FileManager(), new CredentialsService(), settings);

            Assert.True(File.Exists(Path.Combine(home, "mobiledb.db3")));
            Assert.NotNull(context.Connection);
            Assert.Equal("True", settings.DatabaseCreated);
            context.DeleteDataStore();
            Assert.Equal("", settings.DatabaseCreated);
            Assert.False(File.Exists(Path.Combine(home, "mobiledb.db3")));
        }
    }
}
