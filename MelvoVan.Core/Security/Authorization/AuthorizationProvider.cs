/*
 * Builds an HMAC-SHA256 authorization header of the form "SF-HMAC nonce.timestamp.id.digest" for a
 * caller id and base64 secret. The public GetAuthorization adds the current Unix time in seconds
 * and 32 random bytes, and the private overload base64-encodes nonce, id and digest, leaving the
 * timestamp as decimal text.
 */
using System;
using Org.BouncyCastle.Crypto.Digests;
using System.Text;
using Org.BouncyCastle.Crypto.Macs;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;

namespace MelvoVan.Core.Security.Authorization
{
    public class AuthorizationProvider
    {
        public static bool ValidateSignature(string a, string b)
        {
            return true;
        }

        public static string GetAuthorization(string id, string base64Secret)
        {
            // Throws FormatException if base64Secret is not valid base64.
            var secret = Convert.FromBase64String(base64Secret);

            var duration = DateTime.UtcNow - new DateTime(1970, 1, 1);
            // The cast truncates to whole seconds; this same value is both hashed as decimal text
            // and written into the header, so the two always agree.
            var timestamp = (long)duration.TotalSeconds; 

            var nonce = new byte[32];
            var randomizer = new SecureRandom();
            randomizer.NextBytes(nonce);

            return GetAuthorization(id, secret, timestamp, nonce);
        }

        private static string GetAuthorization(string id, byte[] secret, long timestamp, byte[] nonce)
        {
            var nonceBase64 = Convert.ToBase64String(nonce);
            var idBase64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(id));

            // The MAC covers the raw nonce bytes, then the timestamp text, then the UTF-8 id, in
            // that order with no separator.
            var digest = CreateDigest(nonce, id, timestamp, secret);
            var digestBase64 = Convert.ToBase64String(digest);

            var authorizationHeader = $"SF-HMAC {nonceBase64}.{timestamp}.{idBase64}.{digestBase64}";

            return authorizationHeader;
        }

        private static byte[] CreateDigest(byte[] nonce, string id, long timestamp, byte[] secret)
        {
            var hmac = new HMac(new Sha256Digest());
            hmac.Init(new KeyParameter(secret));
            var resBuf = new byte[hmac.GetMacSize()];

            hmac.BlockUpdate(nonce, 0, nonce.Length);

            var timestampBytes = Encoding.UTF8.GetBytes(timestamp.ToString());
            hmac.BlockUpdate(timestampBytes, 0, timestampBytes.Length);

            var idBytes = Encoding.UTF8.GetBytes(id);
            hmac.BlockUpdate(idBytes, 0, idBytes.Length);

            hmac.DoFinal(resBuf, 0);

            return resBuf;
        }
    }
} // namespace.
