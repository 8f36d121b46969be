using System;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;

namespace MelvoVan.Tests
{
    /// <summary>
    /// An HTTPS peer on 127.0.0.1 with a self-signed certificate, answering every request with {}.
    /// </summary>
    public sealed class TlsServer : IDisposable
    {
        readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        readonly X509Certificate2 _certificate;

        public TlsServer()
        {
            using var rsa = RSA.Create(2048);
            var request = new CertificateRequest("CN=127.0.0.1", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            // Valid from a day before to a day after now, so small clock differences do not make
            // it expired or not yet valid.
            _certificate = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));
            PublicKeyPin = Convert.ToBase64String(SHA256.HashData(_certificate.PublicKey.ExportSubjectPublicKeyInfo()));
            _listener.Start();
            Task.Run(async () =>
            {
                while (true)
                    _ = Serve(await _listener.AcceptTcpClientAsync());
            });
        }

        public string PublicKeyPin { get; }

        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        async Task Serve(TcpClient client)
        {
            using (client)
            using (var ssl = new SslStream(client.GetStream()))
            {
                try
                {
                    await ssl.AuthenticateAsServerAsync(_certificate);
                    // The request is not parsed; reading at least one byte only waits for the
                    // client to send, and end of stream does not throw.
                    await ssl.ReadAtLeastAsync(new byte[8192], 1, false);
                    await ssl.WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\n{}"));
                }
                catch (Exception)
                {
                    // the client refused the certificate
                }
            }
        }

        public void Dispose() => _listener.Stop();
    }
}
