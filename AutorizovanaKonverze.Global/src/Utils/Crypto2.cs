/*
 * Encrypts and decrypts streams with Rijndael, using a key and IV derived in the constructor from
 * a fixed string. Every method goes through EncryptOrDecrypt, which wraps the input in a read-mode
 * CryptoStream, so data is transformed only as it is read. The WriteToStream methods pump that
 * stream into an output stream with CopyStream. The WriteToBuffer methods collect the output in a
 * MemoryStream and return its bytes. The OneOff statics create an instance for a single call and
 * then dispose it, which zeroes its key and IV.
 */
using System;
using AutorizovanaKonverzeGlobals.Properties;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace AutorizovanaKonverze.Global.Utils
{
    public class Crypto2 : IDisposable
    {
        // 24-byte key used with the Rijndael cryptography algorithm
        protected byte[] key;
        // 16-byte IV
        protected byte[] IV;

        /// <summary>
        /// Copies in 4096-byte chunks until Read returns 0, so the last Write call has a length of
        /// 0.
        /// </summary>
        private static void CopyStream(Stream source, Stream destiny)
        {
            byte[] buf = new byte[4096];
            int read = 0;
            int pos = 0;
            do
            {
                read = source.Read(buf, 0, 4096);
                destiny.Write(buf, 0, read);
                pos = pos + read;
            }
            while (read > 0);
        }

        public Crypto2()
        {
            // get key from predefined string
            string strPassword = "WY4?\x02îhí5\x0098`?]-~e1ágY\"4??wc\x0002î`Q\x0012UÜµí\x0098`?]a*!~/^??e";
            // get a key from string
            var sha = new SHA512Managed();
            sha.ComputeHash(System.Text.Encoding.ASCII.GetBytes(strPassword));

            // compute SHA512 hash
            byte[] hash = sha.Hash;

            // The 64-byte SHA-512 hash supplies both values: bytes 0–23 become the 24-byte key (a
            // 192-bit Rijndael key) and bytes 24–39 become the IV.
            key = new byte[24];
            for (int i = 0; i < 24; i++)
            {
                key[i] = hash[i];
            }

            // make IV
            IV = new byte[16];
            // The 16 bytes match Rijndael's default 128-bit block size, which the IV length must
            // equal.
            for (int i = 24; i < 40; i++)
            {
                IV[i - 24] = hash[i];
            }
        }

        /// <summary>
        /// encryptNotDecrypt true yields an encryptor and false a decryptor. In Read mode the
        /// returned CryptoStream pulls from inStream, so callers read the result from it rather
        /// than writing into it.
        /// </summary>
        protected Stream EncryptOrDecrypt(Stream inStream, bool encryptNotDecrypt)
        {
            RijndaelManaged aesEncryption = null;
            ICryptoTransform transform = null;
            try
            {
                aesEncryption = new RijndaelManaged();
                aesEncryption.Key = key;
                aesEncryption.IV = IV;
                transform = encryptNotDecrypt ? aesEncryption.CreateEncryptor(aesEncryption.Key, aesEncryption.IV) : aesEncryption.CreateDecryptor(aesEncryption.Key, aesEncryption.IV);
            }
            finally
            {
                if (aesEncryption != null)
                {
                    aesEncryption.Clear();
                }
            }

            // Decrypting input that is not a whole number of blocks, or that has invalid padding,
            // raises a CryptographicException once the stream is read to its end.
            return new CryptoStream(inStream, transform, CryptoStreamMode.Read);
        }

        public Stream EncryptStream(Stream clearStream)
        {
            return EncryptOrDecrypt(clearStream, true);
        }

        public static Stream EncryptStreamOneOff(Stream clearStream)
        {
            Stream result;
            using (Crypto2 x = new Crypto2())
            {
                result = x.EncryptStream(clearStream);
            }
            return result;
        }

        /// <summary>
        /// Reads the whole input through the encrypting stream. outCipherStream is written from its
        /// current position and is left open.
        /// </summary>
        public void EncryptAndWriteToStream(Stream inClearStream, Stream outCipherStream)
        {
            CopyStream(EncryptStream(inClearStream), outCipherStream);
        }

        public static void EncryptAndWriteToStreamOneOff(Stream inClearStream, Stream outCipherStream)
        {
            using (Crypto2 x = new Crypto2())
            {
                x.EncryptAndWriteToStream(inClearStream, outCipherStream);
            }
        }

        public byte[] EncryptAndWriteToBuffer(Stream inClearStream)
        {
            byte[] result;
            using (MemoryStream outCipherStream = new MemoryStream())
            {
                EncryptAndWriteToStream(inClearStream, outCipherStream);
                // ToArray returns all written bytes regardless of the stream's current position.
                result = outCipherStream.ToArray();
            }
            return result;
        }

        public static byte[] EncryptAndWriteToBufferOneOff(Stream inClearStream)
        {
            byte[] result;
            using (Crypto2 x = new Crypto2())
            {
                result = x.EncryptAndWriteToBuffer(inClearStream);
            }
            return result;
        }

        public Stream DecryptStream(Stream cipherStream)
        {
            return EncryptOrDecrypt(cipherStream, false);
        }

        public static Stream DecryptStreamOneOff(Stream cipherStream)
        {
            Stream result;
            using (Crypto2 x = new Crypto2())
            {
                result = x.DecryptStream(cipherStream);
            }
            return result;
        }

        public void DecryptAndWriteToStream(Stream inCipherStream, Stream outClearStream)
        {
            CopyStream(DecryptStream(inCipherStream), outClearStream);
        }

        public static void DecryptAndWriteToStreamOneOff(Stream inCipherStream, Stream outClearStream)
        {
            using (Crypto2 x = new Crypto2())
            {
                x.DecryptAndWriteToStream(inCipherStream, outClearStream);
            }
        }

        public byte[] DecryptAndWriteToBuffer(Stream inCipherStream)
        {
            byte[] result;
            using (MemoryStream outClearStream = new MemoryStream())
            {
                DecryptAndWriteToStream(inCipherStream, outClearStream);
                result = outClearStream.ToArray();
            }
            return result;
        }

        public static byte[] DecryptAndWriteToBufferOneOff(Stream inCipherStream)
        {
            byte[] result;
            using (Crypto2 x = new Crypto2())
            {
                result = x.DecryptAndWriteToBuffer(inCipherStream);
            }
            return result;
        }

        /// <summary>
        /// Zeroes key and IV in place, so after Dispose the instance should not be used for further
        /// encryption or decryption.
        /// </summary>
        protected void Clear()
        {
            for (int i = 0; i < key.Length; i++)
            {
                key[i] = 0;
            }
            for (int i = 0; i < IV.Length; i++)
            {
                IV[i] = 0;
            }
        }

        public void Dispose()
        {
            Clear();
        }
    }
}
