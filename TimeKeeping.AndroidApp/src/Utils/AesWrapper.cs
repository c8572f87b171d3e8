/*
 * Wraps AES to turn strings into Base64 ciphertext and back with a single key and IV. The key and
 * IV either come from Base64 strings or are freshly generated. Both directions use whatever key
 * and IV the AesManaged instance holds at the time. Reversing a ciphertext therefore needs the
 * same wrapper, or one built from the same Key and Iv.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace TimeKeeping.AndroidApp.Utils
{
    public class AesWrapper
    {
        private readonly AesManaged _aesManaged;

        public byte[] Key { get; }
        public byte[] Iv { get; }

        /// <summary>
        /// With no key or IV given, the constructor generates a random 256-bit key and IV.
        /// </summary>
        public AesWrapper() : this(null, null, 256) { }

        public AesWrapper(string base64Key, string base64Iv, int keySize)
        {
            _aesManaged = new AesManaged();
            _aesManaged.KeySize = keySize;

            // If either value is null or empty, both are replaced with random ones. A supplied key
            // must decode to 16, 24 or 32 bytes.
            if (KeyOrIvIsEmpty(base64Key, base64Iv))
            {
                GenerateNewKeyAndIv();
            }
            else
            {
                _aesManaged.Key = Convert.FromBase64String(base64Key);
                _aesManaged.IV = Convert.FromBase64String(base64Iv);
            }
            
            // Read once here. A later GenerateNewKeyAndIv changes the key used for encryption but
            // does not reassign Key or Iv.
            Key = _aesManaged.Key;
            Iv = _aesManaged.IV;
        }

        public void GenerateNewKeyAndIv()
        {
            _aesManaged.GenerateIV();
            _aesManaged.GenerateKey();
        }

        public string EncryptAndReturnBase64Ciphertext(string plaintext)
        {
            var cryptoTransform = _aesManaged.CreateEncryptor(_aesManaged.Key, _aesManaged.IV);
            byte[] ciphertext;

            using (var memoryStream = new MemoryStream())
            {
                using (var cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Write))
                {
                    using (var streamWriter = new StreamWriter(cryptoStream))
                    {
                        streamWriter.Write(plaintext);
                    }

                    // Read after the writer is disposed, because disposing it closes the
                    // CryptoStream, which writes the final padded block. Example: 5 ASCII
                    // characters pad to 16 bytes, which become 24 Base64 characters.
                    ciphertext = memoryStream.ToArray();
                }
            }

            return Convert.ToBase64String(ciphertext);
        }

        public string DecryptBase64Ciphertext(string base64Ciphertext)
        {
            var cryptoTransform = _aesManaged.CreateDecryptor(_aesManaged.Key, _aesManaged.IV);

            using (var memoryStream = new MemoryStream(Convert.FromBase64String(base64Ciphertext)))
            {
                using (var cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Read))
                {
                    using (var streamReader = new StreamReader(cryptoStream))
                    {
                        return streamReader.ReadToEnd();
                    }
                }
            }
        }

        private static bool KeyOrIvIsEmpty(string base64Key, string base64Iv)
        {
            return string.IsNullOrEmpty(base64Key) || string.IsNullOrEmpty(base64Iv);
        }
    }
}
