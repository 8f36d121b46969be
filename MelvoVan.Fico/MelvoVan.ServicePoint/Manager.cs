using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace MelvoVan.ServicePoint
{
    /// <summary>
    /// Certificate pinning through ServicePointManager: once started, a TLS connection to a pinned
    /// host is accepted only when the base64 SHA-256 hash of its certificate's public key is among
    /// the pins. Connections to other hosts are validated as before.
    /// </summary>
    public class Manager
    {
        public static Manager Instance { get; } = new Manager();

        readonly HashSet<string> _hosts = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        readonly HashSet<string> _hashes = new HashSet<string>();

        public void Start(IEnumerable<Uri> pinningHosts, IEnumerable<string> hashesAsBase64)
        {
            lock (_hashes)
            {
                _hosts.UnionWith(pinningHosts.Select(h => h.Host));
                _hashes.UnionWith(hashesAsBase64);
            }
#pragma warning disable SYSLIB0014
            ServicePointManager.ServerCertificateValidationCallback = Validate;
#pragma warning restore SYSLIB0014
        }

        public void AddPublicKeyHashes(IEnumerable<string> hashesAsBase64)
        {
            lock (_hashes)
                _hashes.UnionWith(hashesAsBase64);
        }

        bool Validate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            var host = (sender as HttpRequestMessage)?.RequestUri.Host ?? (sender as WebRequest)?.RequestUri.Host;
            lock (_hashes)
            {
                if (host == null || !_hosts.Contains(host))
                    return errors == SslPolicyErrors.None;
                var publicKey = new X509Certificate2(certificate).PublicKey.ExportSubjectPublicKeyInfo();
                return _hashes.Contains(Convert.ToBase64String(SHA256.HashData(publicKey)));
            }
        }
    }
}
