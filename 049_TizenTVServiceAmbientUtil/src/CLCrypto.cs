/*
 * Provides two static helpers: an MD5 hex digest of a UTF-8 string, and a decryption of a Base64
 * payload. In that payload the first 16 bytes are a mask and the rest is AES-CBC ciphertext.
 * Decrypt splits the payload, passes the ciphertext to DecodeAES256, then XORs the decrypted bytes
 * with the 16-byte mask repeated. It logs each stage through PrintBytes.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Tizen.TV.Service.Ambient.Util
{
    /// <summary>
    /// Crypto
    /// </summary>
    public static class CLCrypto
    {
        /// <summary>
        /// Generate Md5Hash
        /// </summary>
        /// <param name="input">input string</param>
        /// <returns>MD5 hashed string</returns>
        public static string GetMd5Hash(string input)
        {
            StringBuilder sBuilder = new StringBuilder();

            using (MD5 md5Hash = MD5.Create())
            {
                // Convert the input string to a byte array and compute the hash.
                byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));

                // Loop through each byte of the hashed data
                // and format each one as a hexadecimal string.
                for (int i = 0; i < data.Length; i++)
                {
                    // "x2" writes each byte as two lowercase hex digits, so the 16-byte MD5 digest
                    // always becomes a 32-character string; for example, byte 10 becomes "0a".
                    sBuilder.Append(data[i].ToString("x2"));
                }

                Log.Info(DEFINE.COMMON.LOG_TAG, $"{input} => {sBuilder.ToString()}");
            }

            return sBuilder.ToString();
        }
        /// <summary>
        /// AES 256 Decrypt
        /// </summary>
        /// <param name="input">input string</param>
        /// <param name="secret">secret</param>
        /// <returns>decrypted string</returns>
        public static string Decrypt(string input, string secret)
        {
            Log.Info(DEFINE.COMMON.LOG_TAG, "input : " + input);

            // FromBase64String throws FormatException when the input is not valid Base64.
            byte[] bytesInput = Convert.FromBase64String(input);
            PrintBytes(bytesInput, "T1");

            byte[] rand = new byte[16];
            // A decoded payload shorter than 16 bytes makes this copy throw ArgumentException,
            // because the source is too short.
            Array.Copy(bytesInput, 0, rand, 0, 16);
            PrintBytes(rand, "RAND");

            byte[] bodyEnc = new byte[bytesInput.Length - 16];
            Array.Copy(bytesInput, 16, bodyEnc, 0, bytesInput.Length - 16);
            PrintBytes(bodyEnc, "T2");

            byte[] bodyDec = DecodeAES256(bodyEnc, secret);
            Log.Info(DEFINE.COMMON.LOG_TAG, "T3 length : " + bodyDec.Length);

            // mod cycles through 0..15, so decrypted byte x is XORed with rand[x % 16]; for
            // example, byte 17 uses rand[1].
            int mod = 0;
            for (int x = 0; x < bodyDec.Length; x++)
            {
                bodyDec[x] ^= rand[mod];
                ++mod;
                if (mod == rand.Length)
                {
                    mod = 0;
                }
            }

            Log.Info(DEFINE.COMMON.LOG_TAG, "plain length : " + bodyDec.Length);
            return Encoding.UTF8.GetString(bodyDec);
        }

        /// <summary>
        /// Logs the bytes as decimal numbers, each preceded by a space, under the given label.
        /// </summary>
        private static void PrintBytes(byte[] inp, string who)
        {
            string Value = "";
            for (int i = 0; i < inp.Length; i++)
            {
                Value = Value + " " + inp[i];
            }

            Log.Info(DEFINE.COMMON.LOG_TAG, who + " : " + Value);
         }
        /// <summary>
        /// The whole UTF-8 encoding of the secret becomes the key, so it must be 16, 24 or 32 bytes
        /// long or setting Key throws. The IV is the first 16 bytes of that same encoding.
        /// </summary>
        private static byte[] DecodeAES256(byte[] input, string secret)
        {
            using (RijndaelManaged rmCrypto = new RijndaelManaged())
            {
                rmCrypto.Mode = CipherMode.CBC;
                rmCrypto.Padding = PaddingMode.PKCS7;
                rmCrypto.KeySize = 256;
                rmCrypto.BlockSize = 128;

                byte[] secretEncoded = Encoding.UTF8.GetBytes(secret);
                byte[] secretTemp = new byte[16];
                // copyLen is capped at 16. A 10-byte secret fills 10 IV bytes and leaves 6 zeros,
                // while a 32-byte secret contributes only its first 16 bytes.
                int copyLen = secretEncoded.Length;
                if (copyLen > secretTemp.Length)
                {
                    copyLen = secretTemp.Length;
                }

                Array.Copy(secretEncoded, secretTemp, copyLen);

                rmCrypto.Key = secretEncoded;
                rmCrypto.IV = secretTemp;

                ICryptoTransform transform = rmCrypto.CreateDecryptor();

                // TransformFinalBlock strips the PKCS7 padding and throws CryptographicException
                // when the padding does not check out, for example when the key does not match.
                byte[] results = transform.TransformFinalBlock(input, 0, input.Length);
                transform.Dispose();
                return results;
            }
        }
    }
}
