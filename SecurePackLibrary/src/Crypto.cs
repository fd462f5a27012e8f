/*
 * Symmetric encryption and SHA-1 hashing helpers. The constructor derives a fixed Rijndael key and
 * IV from a SHA-512 digest of an embedded string, and each Encrypt or Decrypt call builds a new
 * RijndaelManaged from those two fields. The byte-array methods do the work, and the string
 * overloads wrap them with UTF-8 and Base64. The static OneOff methods create an instance, run one
 * operation and then zero its key and IV with Clear. Decryption always goes through
 * DecryptToCryptoStream, whose stream is either drained into a byte array or handed out inside a
 * StreamReader, while the SHA-1 methods stand apart and return lowercase hex.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace SecurePackLibrary
{
    public class Crypto
    {
        /// <summary>
        /// Holds 24 bytes from the digest, which RijndaelManaged takes as a 192-bit key; it is
        /// filled in the constructor and zeroed by Clear.
        /// </summary>
        protected byte[] key;
        /// <summary>
        /// Holds 16 bytes, which matches the 128-bit block size RijndaelManaged uses by default.
        /// </summary>
        protected byte[] IV;

        #region constructor

        public Crypto()
        {
            // The derived key and IV depend on every character here and on the ASCII encoding used
            // below, so changing either one makes data encrypted earlier impossible to decrypt.
            string k = "WY4?\x0002îhí5\x0098`?]-~e1ágY\"4??wc\x0002î`Q\x0012UÜµí\x0098`?]a*!~/^??e";

            // Vypocet hashe
            SHA512 keyHash = new SHA512Managed();
            // SHA-512 gives 64 bytes: bytes 0 to 23 become the key, bytes 24 to 39 the IV, and
            // bytes 40 to 63 go unused.
            keyHash.ComputeHash(Encoding.ASCII.GetBytes(k));

            byte[] hash = keyHash.Hash;
            
            key = new byte[24];
            for (int i = 0; i < 24; i++)
            {
                key[i] = hash[i];
            }

            IV = new byte[16];
            for (int i = 24; i < 40; i++)
            {
                IV[i - 24] = hash[i];
            }
        }

        #endregion

        /// <summary>
        /// Jennis se bude muset pustit jako staticka metoda, problemem je,
        /// ze diky nove nastavene IV se vazebni znaky na stranach budou jine,
        /// proombe pri sifrovani je treba novy objekt vytvorit.
        /// </summary>
        #region encrypt and decrypt using single buffers

        public static byte[] EncryptOneOff(byte[] clearData)
        {
            // A new instance is built for each call because Clear overwrites this instance's key
            // and IV arrays with zeros once the call is done.
            Crypto encryptor = new Crypto();
            byte[] encryptedBytes = encryptor.Encrypt(clearData);
            encryptor.Clear();

            return encryptedBytes;
        }

        public static byte[] DecryptOneOff(byte[] cipherData)
        {
            Crypto decryptor = new Crypto();
            byte[] decryptedBytes = decryptor.Decrypt(cipherData);
            decryptor.Clear();

            return decryptedBytes;
        }

        public static string EncryptOneOff(string clearText)
        {
            Crypto encryptor = new Crypto();
            string encryptedText = encryptor.Encrypt(clearText);
            encryptor.Clear();

            return encryptedText;
        }

        public static string DecryptOneOff(string cipherText)
        {
            Crypto decryptor = new Crypto();
            string decryptedText = decryptor.Decrypt(cipherText);
            decryptor.Clear();

            return decryptedText;
        }

        /// <summary>
        /// The reader is returned still open and decrypts lazily as it is read; the caller must
        /// dispose it, which also closes the CryptoStream under it.
        /// </summary>
        public static StreamReader DecryptToSreamReaderOneOff(byte[] cipherData)
        {
            Crypto decryptor = new Crypto();
            StreamReader decryptedStreamReader = decryptor.DecryptToSreamReader(cipherData);
            decryptor.Clear();

            return decryptedStreamReader;
        }

        /// <summary>
        /// Encrypts in one pass by writing the whole input to a CryptoStream over a MemoryStream.
        /// With the default PKCS7 padding and 16-byte blocks, 10 bytes in give 16 bytes out and 16
        /// bytes in give 32 bytes out.
        /// </summary>
        public byte[] Encrypt(byte[] clearData)
        {
            MemoryStream encryptedStream = null;
            CryptoStream cryptStream = null;

            RijndaelManaged RMCrypto = null;
            try
            {
                RMCrypto = new RijndaelManaged();
                RMCrypto.Key = key;
                RMCrypto.IV = IV;

                ICryptoTransform ICRypto = RMCrypto.CreateEncryptor(RMCrypto.Key, RMCrypto.IV);
                encryptedStream = new MemoryStream();
                cryptStream = new CryptoStream(encryptedStream, ICRypto, CryptoStreamMode.Write);

                cryptStream.Write(clearData, 0, clearData.Length);
            }
            finally
            {
                if (cryptStream != null)
                {
                    // Closing the CryptoStream writes the final padded block into encryptedStream,
                    // so it has to happen before encryptedStream is closed.
                    cryptStream.Close();
                }

                if (encryptedStream != null)
                {
                    encryptedStream.Close();
                }

                if (RMCrypto != null)
                {
                    RMCrypto.Clear();
                }
            }

            // MemoryStream.ToArray still works after Close, which is why the ciphertext can be
            // taken here, after the finally block.
            return encryptedStream.ToArray();
        }

        public string Encrypt(string clearText)
        {
            // The UTF-8 bytes are encrypted and the ciphertext is Base64-encoded to give printable
            // text; Decrypt(string) reverses both steps.
            byte[] clearData = Encoding.UTF8.GetBytes(clearText);
            string cipherText = Convert.ToBase64String(Encrypt(clearData));

            return cipherText;
        }

        /// <summary>
        /// Reads into a buffer as long as the ciphertext, then copies only the count actually
        /// returned. For example, 32 cipher bytes from a 20-byte plaintext give a count of 20 and a
        /// 20-byte result.
        /// </summary>
        public byte[] Decrypt(byte[] cipherData)
        {
            CryptoStream cryptStream = null;
            BinaryReader reader = null;
            byte[] clearDataBuffer = new byte[cipherData.Length];  // decrypted length <= cipher length
            int decryptedByteCount = 0;

            try
            {
                cryptStream = DecryptToCryptoStream(cipherData);
                reader = new BinaryReader(cryptStream);
                decryptedByteCount = reader.Read(clearDataBuffer, 0, clearDataBuffer.Length);
            }
            finally
            {
                if (cryptStream != null)
                {
                    cryptStream.Close();
                }

                if (reader != null)
                {
                    reader.Close();
                }
            }

            byte[] clearData = new byte[decryptedByteCount];
            for (int i = 0; i < decryptedByteCount; i++)
            {
                clearData[i] = clearDataBuffer[i];
            }

            return clearData;
        }

        /// <summary>
        /// Unlike Decrypt, this leaves the stream open and passes ownership to the returned
        /// StreamReader, which decodes the plaintext with its default UTF-8 handling.
        /// </summary>
        public StreamReader DecryptToSreamReader(byte[] cipherData)
        {
            CryptoStream cryptoStream = null;
            StreamReader reader = null;

            cryptoStream = DecryptToCryptoStream(cipherData);
            reader = new StreamReader(cryptoStream);

            return reader;
        }

        /// <summary>
        /// Builds a read-mode CryptoStream over the ciphertext but reads nothing itself. Decryption
        /// and the padding check happen as the caller reads, so a wrong key or corrupt data shows
        /// up then as a CryptographicException.
        /// </summary>
        private CryptoStream DecryptToCryptoStream(byte[] cipherData)
        {
            MemoryStream encryptedStream = null;
            CryptoStream cryptStream = null;

            RijndaelManaged RMCrypto = null;
            try
            {
                RMCrypto = new RijndaelManaged();
                RMCrypto.Key = key;
                RMCrypto.IV = IV;

                ICryptoTransform ICRypto = RMCrypto.CreateDecryptor(RMCrypto.Key, RMCrypto.IV);
                encryptedStream = new MemoryStream(cipherData);
                cryptStream = new CryptoStream(encryptedStream, ICRypto, CryptoStreamMode.Read);
            }
            finally
            {
                if (RMCrypto != null)
                {
                    RMCrypto.Clear();
                }
            }

            return cryptStream;
        }

        public string Decrypt(string cipherText)
        {
            // Throws FormatException if the text is not valid Base64, before any decryption is
            // attempted.
            byte[] cipherData = Convert.FromBase64String(cipherText);
            string clearText = Encoding.UTF8.GetString(Decrypt(cipherData));

            return clearText;
        }

        /// <summary>
        /// Overwrites the key and IV arrays in place with zeros; these are the only state the
        /// instance holds.
        /// </summary>
        public void Clear()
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

        #endregion

        #region SHA1 hash

        /// <summary>
        /// Metoda pro ziskani SHA1 hashe pro dany retezec.
        /// </summary>
        /// <param name="input">Vstupni retezec</param>
        /// <returns>Hash vstupniho retezce</returns>
        public static string GetSHA1Hash(string input)
        {
            return GetSHA1Hash(Encoding.UTF8.GetBytes(input));
        }

        /// <summary>
        /// Metoda pro ziskani SHA1 hashe pro dany vstupni stream.
        /// </summary>
        /// <param name="input">Vstupni stream</param>
        /// <returns>Hash vstupniho streamu</returns>
        public static string GetSHA1Hash(Stream input)
        {
            // ComputeHash reads the stream from its current position to the end and leaves it
            // open.
            SHA1 sha1enc = new SHA1CryptoServiceProvider();
            return HashToString(sha1enc.ComputeHash(input));
        }

        /// <summary>
        /// Metoda pro ziskani SHA1 hashe pro dane pole bytu.
        /// </summary>
        /// <param name="input">Vstupni retezec</param>
        /// <returns>Hash vstupniho retezce</returns>
        public static string GetSHA1Hash(byte[] input)
        {
            SHA1 sha1enc = new SHA1CryptoServiceProvider();
            return HashToString(sha1enc.ComputeHash(input));
        }

        /// <summary>
        /// Metoda, ktera prevede pole bytu s hashem na string v hexadecimalni vyjadreni.
        /// </summary>
        /// <param name="hash">Hash pro prevod do stringu</param>
        /// <returns>Retezec vyjadrujici SHA1 hash</returns>
        private static string HashToString(byte[] hash)
        {
            // Each byte becomes two lowercase hex digits, so byte 0x0A becomes "0a" and a 20-byte
            // SHA-1 digest becomes a 40-character string.
            StringBuilder hashString = new StringBuilder();

            foreach (byte b in hash)
            {
                hashString.Append(b.ToString("x2").ToLower());
            }

            return hashString.ToString();
        }

        #endregion
    }
}
