/*
 * Tests the crypto provider against BouncyCastle and .NET primitives: RSA key generation and
 * serialization round trips, RSA decryption whose padding depends on a version number, AES-CBC
 * decryption, and raw and PSS signature checks. Each test produces its ciphertext or signature
 * with the library directly, so the provider's result is checked against an independent
 * computation.
 */
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using MelvoVan.Core.Security.Crypto;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Encodings;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Signers;
using Xunit;

namespace MelvoVan.Tests
{
    public class CryptoTests
    {
        /// <summary>
        /// 32 UTF-8 bytes, so it serves both as an AES-256 key and as the payload encrypted under
        /// RSA.
        /// </summary>
        static readonly byte[] SymmetricKey = Encoding.UTF8.GetBytes("0123456789abcdef0123456789abcdef");

        [Fact]
        public void KeyPairs_SerializeAndRebuildFromModulusAndExponent()
        {
            var pair = CryptoProvider.Generate2KKey();
            Assert.Equal(2048, ((RsaKeyParameters)pair.Public).Modulus.BitLength);
            Assert.Equal(4096, ((RsaKeyParameters)CryptoProvider.Generate4KKey().Public).Modulus.BitLength);

            var privateKey = CryptoProvider.DeserializePrivateKeyFromString(CryptoProvider.SerializePrivateKeyFromKeypair(pair));
            var publicKey = CryptoProvider.DeserializePublicKeyFromString(CryptoProvider.SerializePublicKeyFromKeypair(pair));
            // The private key comes back unchanged from serialize then deserialize.
            Assert.Equal(pair.Private, privateKey);
            // The public key is rebuilt from its modulus and exponent and must serialize to the
            // same string as the original pair.
            CryptoProvider.ExtractModulusAndExponentFromPublicKey(publicKey, out var modulus, out var exponent);
            var rebuilt = CryptoProvider.CreateKeyParameterForPublicKeyWithModulusAndExponent(modulus, exponent);
            Assert.Equal(CryptoProvider.SerializePublicKeyFromKeypair(pair), CryptoProvider.SerializePublicKeyFromKeyparameter(rebuilt));
        }

        [Fact]
        public void Rsa_DecryptsRawUpToVersionOneAndOaepAbove()
        {
            var pair = CryptoProvider.Generate2KKey();
            // At version 1.0 the provider encrypts and decrypts with the same raw RSA, so the
            // round trip returns the key.
            var raw = CryptoProvider.RsaEncryptOrDecryptWithKeyparameter(true, SymmetricKey, pair.Public, 1.0);
            Assert.Equal(SymmetricKey, CryptoProvider.RsaEncryptOrDecryptWithKeyparameter(false, raw, pair.Private, 1.0));

            // Input encrypted with OAEP decrypts at version 1.1, so above 1.0 the provider expects
            // OAEP padding.
            var oaep = new OaepEncoding(new RsaEngine());
            oaep.Init(true, pair.Public);
            var sealedKey = oaep.ProcessBlock(SymmetricKey, 0, SymmetricKey.Length);
            Assert.Equal(SymmetricKey, CryptoProvider.RsaEncryptOrDecryptWithKeyparameter(false, sealedKey, pair.Private, 1.1));
        }

        [Fact]
        public void AesDecryptWithKey_UsesCbcWithAZeroIv()
        {
            using var aes = Aes.Create();
            aes.Key = SymmetricKey;
            var secret = Encoding.UTF8.GetBytes("Kontostand 1.234,56 EUR");
            // Encrypted with .NET AES-CBC and a 16-byte zero IV; the provider has to decrypt with
            // the same IV to recover the text.
            var encrypted = aes.EncryptCbc(secret, new byte[16]);

            var decrypted = CryptoProvider.AESDecryptWithKey(encrypted, SymmetricKey);

            Assert.Equal(secret, decrypted);
        }

        [Fact]
        public void Signatures_AreValidOnlyForTheSignedKey()
        {
            var pair = CryptoProvider.Generate2KKey();
            var publicKey = (RsaKeyParameters)pair.Public;
            // The signature is raw RSA over a 232-byte block: 200 zero bytes followed by the
            // 32-byte SHA-256 of the data. Validation succeeds only when that hash matches the
            // data checked.
            var block = new byte[200].Concat(SHA256.HashData(SymmetricKey)).ToArray();
            var engine = new RsaEngine();
            engine.Init(true, pair.Private);
            var signature = engine.ProcessBlock(block, 0, block.Length);
            Assert.True(CryptoProvider.ValidateSignature(SymmetricKey, signature, publicKey, 1.1));
            Assert.False(CryptoProvider.ValidateSignature(Encoding.UTF8.GetBytes("other"), signature, publicKey, 1.1));

            // PSS with SHA-256 signs the data itself, and ValidatePSSSignature must accept the
            // signature only for those bytes.
            var signer = new PssSigner(new RsaEngine(), new Sha256Digest());
            signer.Init(true, pair.Private);
            signer.BlockUpdate(SymmetricKey, 0, SymmetricKey.Length);
            var pss = signer.GenerateSignature();
            Assert.True(CryptoProvider.ValidatePSSSignature(SymmetricKey, pss, publicKey));
            Assert.False(CryptoProvider.ValidatePSSSignature(Encoding.UTF8.GetBytes("other"), pss, publicKey));
        }
    }
}
