using System;
using System.Linq;
using System.Text;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Encodings;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Signers;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;

namespace MelvoVan.Core.Security.Crypto
{
    /// <summary>
    /// Provides cryptographic functionality.
    /// </summary>
    public static class CryptoProvider
    {
        /// <summary>
        /// keySize is in bits. Each call uses a new SecureRandom.
        /// </summary>
        private static AsymmetricCipherKeyPair GenerateKey(int keySize)
        {
            var rsaKeyGen = new RsaKeyPairGenerator();
            rsaKeyGen.Init(new KeyGenerationParameters(new SecureRandom(), keySize));
            return rsaKeyGen.GenerateKeyPair();
        }

        /// <summary>
        /// Gets the base64 encoded app secret embedded in the apps.
        /// </summary>
        /// <returns></returns>
        public static string GetBase64EncodedAppSecret()
        {
            string appSecret = "APP_SECRET_PLACEHOLDER";
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(appSecret));
        }

        /// <summary>
        /// Serializes the private key from the given key pair to a string.
        /// </summary>
        /// <param name="pair">The key pair from which to extract the private key.</param>
        /// <returns></returns>
        public static string SerializePrivateKeyFromKeypair(AsymmetricCipherKeyPair pair)
        {
            // The private key is written as a DER-encoded PKCS#8 PrivateKeyInfo and then
            // base64-encoded. DeserializePrivateKeyFromString reverses this.
            PrivateKeyInfo info = PrivateKeyInfoFactory.CreatePrivateKeyInfo(pair.Private);
            byte[] serializedPrivate = info.ToAsn1Object().GetDerEncoded();
            string privateKeyString = Convert.ToBase64String(serializedPrivate);

            return privateKeyString;
        }

        /// <summary>
        /// Serializes the public key from the given key pair to a string.
        /// </summary>
        /// <param name="pair">The key pair from which to extract the public key.</param>
        /// <returns></returns>
        public static string SerializePublicKeyFromKeypair(AsymmetricCipherKeyPair pair)
        {
            // The public key is written as a DER-encoded X.509 SubjectPublicKeyInfo and then
            // base64-encoded. DeserializePublicKeyFromString reverses this.
            SubjectPublicKeyInfo info = SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(pair.Public);
            byte[] serializedPublic = info.ToAsn1Object().GetDerEncoded();
            string publicKeyString = Convert.ToBase64String(serializedPublic);

            return publicKeyString;
        }

        /// <summary>
        /// Serializes the public key from the given key parameter to a string.
        /// </summary>
        /// <param name="parameter">Key paramater from winch to extract the public key.</param>
        /// <returns></returns>
        public static string SerializePublicKeyFromKeyparameter(RsaKeyParameters parameter)
        {
            SubjectPublicKeyInfo info = SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(parameter);
            byte[] serializedPublic = info.ToAsn1Object().GetDerEncoded();
            string publicKeyString = Convert.ToBase64String(serializedPublic);

            return publicKeyString;
        }

        /// <summary>
        /// Deserializes the private key from the given string.
        /// </summary>
        /// <param name="serializedString">Serialized string.</param>
        /// <returns></returns>
        public static RsaPrivateCrtKeyParameters DeserializePrivateKeyFromString(string serializedString)
        {
            // The cast throws InvalidCastException if the data holds a key that is not an RSA
            // private key with CRT parameters. Invalid base64 throws FormatException.
            var keyParameter =
                (RsaPrivateCrtKeyParameters)PrivateKeyFactory.CreateKey(Convert.FromBase64String(serializedString));
            return keyParameter;
        }

        /// <summary>
        /// Deserializes the public key from string.
        /// </summary>
        /// <param name="serializedString">Serialized string.</param>
        /// <returns></returns>
        public static RsaKeyParameters DeserializePublicKeyFromString(string serializedString)
        {
            // The cast throws InvalidCastException if the encoded key is not RSA.
            var keyParameter =
                (RsaKeyParameters)PublicKeyFactory.CreateKey(Convert.FromBase64String(serializedString));
            return keyParameter;
        }

        /// <summary>
        /// Creates the key parameter for the given public key modulus and exponent.
        /// </summary>
        /// <param name="modulus">Modulus.</param>
        /// <param name="exponent">Exponent.</param>
        /// <returns></returns>
        public static RsaKeyParameters CreateKeyParameterForPublicKeyWithModulusAndExponent(byte[] modulus,
            byte[] exponent)
        {
            // Signum 1 reads the bytes as an unsigned big-endian value, so a first byte of 0x80 or
            // more is not taken as negative. For example, {0x01, 0x00, 0x01} gives 65537.
            var bigModulus = new BigInteger(1, modulus);
            var bigExponent = new BigInteger(1, exponent);

            var parameter = new RsaKeyParameters(false, bigModulus, bigExponent);
            return parameter;
        }

        /// <summary>
        /// Extracts the modulus and exponent from the given key parameter.
        /// </summary>
        /// <param name="keyParameter">Key parameter.</param>
        /// <param name="modulus">Modulus.</param>
        /// <param name="exponent">Exponent.</param>
        public static void ExtractModulusAndExponentFromPublicKey(RsaKeyParameters keyParameter, out byte[] modulus,
            out byte[] exponent)
        {
            // These are unsigned big-endian bytes with no extra sign byte, the same form that
            // CreateKeyParameterForPublicKeyWithModulusAndExponent reads.
            modulus = keyParameter.Modulus.ToByteArrayUnsigned();
            exponent = keyParameter.Exponent.ToByteArrayUnsigned();
        }

        /// <summary>
        /// Encrypts with RSA using the given key parameter.
        /// Decryption uses OAEP for metadata package versions above 1.0, otherwise raw RSA is used.
        /// </summary>
        /// <returns>The encrypt.</returns>
        /// <param name="encrypt">If set to <c>true</c> encrypt, else decrypt.</param>
        /// <param name="input">Input.</param>
        /// <param name="keyParameter">Key parameter.</param>
        /// <param name="metadataPkgVersion">Metadata package version.</param>
        public static byte[] RsaEncryptOrDecryptWithKeyparameter(bool encrypt, byte[] input, AsymmetricKeyParameter keyParameter, double metadataPkgVersion)
        {
            IAsymmetricBlockCipher cipher;

            // OAEP is used for decryption with MetadataPkgVersion above 1.0
            if (!encrypt && metadataPkgVersion > 1.0)
            {
                // Only decryption with a version above 1.0 uses OAEP. Encryption, and decryption
                // at version 1.0 or below, fall through to raw RSA.
                var modCipher = new OaepEncoding(new RsaEngine());
                modCipher.Init(encrypt, keyParameter);
                return modCipher.ProcessBlock(input, 0, input.Length);
            }

            // Raw RSA adds no padding. The input must be numerically smaller than the modulus,
            // otherwise ProcessBlock throws.
            cipher = new RsaEngine();
            cipher.Init(encrypt, keyParameter);
            return cipher.ProcessBlock(input, 0, input.Length);
        }

        /// <summary>
        /// Decrypts using AES CBC with PKCS7 padding and a zero IV.
        /// </summary>
        /// <returns>The AES decrypted byte data.</returns>
        /// <param name="input">The encrypted input.</param>
        /// <param name="key">Key.</param>
        public static byte[] AESDecryptWithKey(byte[] input, byte[] key)
        {
            var aesEngine = new AesEngine();
            var cbc = new CbcBlockCipher(aesEngine);
            var prcbc = new PaddedBufferedBlockCipher(cbc);
            var keyParam = new KeyParameter(key);

            // One AES block of 16 bytes. The key must be 16, 24 or 32 bytes long.
            var iv = new byte[16];
            var iv_param = new ParametersWithIV(keyParam, iv, 0, 16);

            prcbc.Init(false, iv_param);
            var decryptedData = new byte[prcbc.GetOutputSize(input.Length)];

            var prcLength = prcbc.ProcessBytes(input, decryptedData, 0);
            // DoFinal checks and removes the PKCS7 padding. Input that is not a multiple of 16
            // bytes, or that has bad padding, throws InvalidCipherTextException.
            prcLength += prcbc.DoFinal(decryptedData, prcLength);

            // The output size allows for the padding; only the decrypted bytes are returned.
            Array.Resize(ref decryptedData, prcLength);
            return decryptedData;
        }

        private static byte[] GenerateSha256Hash(byte[] input)
        {
            var sha256Digest = new Sha256Digest();
            sha256Digest.BlockUpdate(input, 0, input.Length);
            var hashResult = new byte[sha256Digest.GetDigestSize()];
            sha256Digest.DoFinal(hashResult, 0);
            return hashResult;
        }

        /// <summary>
        /// Validates the given signature with the symmetric key, and the given stored key.
        /// A PKV2 encrypted signature is decrypted and the unique signature part extracted.
        /// </summary>
        /// <returns><c>true</c>, if signature was validated, <c>false</c> otherwise.</returns>
        /// <param name="symmetricKey">Symmetric key.</param>
        /// <param name="signature">Signature.</param>
        /// <param name="key">Key.</param>
        /// <param name="metadataPkgVersion">Metadata package version.</param>
        public static bool ValidateSignature(byte[] symmetricKey, byte[] signature, RsaKeyParameters key, double metadataPkgVersion)
        {
            // Passing true applies the public key to the signature, which recovers the signed
            // block. With true the OAEP branch is never taken, so this is always raw RSA.
            var rsaDecrypt = RsaEncryptOrDecryptWithKeyparameter(true, signature, key, metadataPkgVersion);

            var hashResult = GenerateSha256Hash(symmetricKey);

            // Only the last 32 bytes of the recovered block are compared with the SHA-256 of
            // symmetricKey, and any leading bytes are ignored. A block shorter than 32 bytes makes
            // Array.Copy throw.
            var decryptedHalf = new byte[hashResult.Length];
            Array.Copy(rsaDecrypt, rsaDecrypt.Length - hashResult.Length, decryptedHalf, 0, hashResult.Length);

            var result = hashResult.SequenceEqual(decryptedHalf);
            return result;
        }

        /// <summary>
        /// Validates the PSS signature with the symmetric key, and the given stored key.
        /// </summary>
        /// <returns><c>true</c>, if PSS signature was validated, <c>false</c> otherwise.</returns>
        /// <param name="symmetricKey">Symmetric key.</param>
        /// <param name="signature">The signature to validate.</param>
        /// <param name="key">The stored key to validate with.</param>
        public static bool ValidatePSSSignature(byte[] symmetricKey, byte[] signature, RsaKeyParameters key)
        {
            IAsymmetricBlockCipher rsa = new RsaEngine();
            // This constructor uses SHA-256 both for the message and for MGF1, with a salt length
            // equal to the digest size of 32 bytes. The signer must use the same settings.
            var signer = new PssSigner(rsa, new Sha256Digest());
            signer.Init(false, key);

            // The signed message is the raw symmetricKey bytes, not a hash computed beforehand.
            signer.BlockUpdate(symmetricKey, 0, symmetricKey.Length);
            return signer.VerifySignature(signature);
        }

        /// <summary>
        /// Generates a 2048 bit RSA key pair.
        /// </summary>
        /// <returns>The 2K key.</returns>
        public static AsymmetricCipherKeyPair Generate2KKey()
        {
            return GenerateKey(2048);
        }

        /// <summary>
        /// Generates a 4096 bit RSA key pair.
        /// </summary>
        /// <returns>The 4K key.</returns>
        public static AsymmetricCipherKeyPair Generate4KKey()
        {
            return GenerateKey(4096);
        }
    }
}
