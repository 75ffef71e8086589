/*
 * Encrypts and decrypts strings with TripleDES, turning text into Base64 and back. Both methods
 * build the cipher the same way from the password: the same fixed IV and a 128-bit key derived
 * with MD5. A string therefore only round-trips when the same password is passed to both methods.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General
{
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;

    public static class NcCypt
    {
        /// <summary>
        /// Verschlüsselt einen String
        /// </summary>
        /// <param name="plainMessage">Unverschlüsselter String</param>
        /// <param name="password">Kennwort zum Verschlüsseln</param>
        /// <returns></returns>
        public static string EncryptData (string plainMessage, string password)
            {

            var TDESProvider = new TripleDESCryptoServiceProvider();

            TDESProvider.IV = new byte[8];

            var derivedBytes = new PasswordDeriveBytes(password, new byte[0]);
            // A 128-bit result gives a 16-byte key, a length TripleDES accepts. This derivation
            // must stay identical to the one in DecryptData, or decryption fails.
            TDESProvider.Key = derivedBytes.CryptDeriveKey("RC2", "MD5", 128, new byte[8]);

            var ms = new MemoryStream(plainMessage.Length * 2);

            var writer = new CryptoStream(ms, TDESProvider.CreateEncryptor(),
                CryptoStreamMode.Write);

            byte[] plainBytes = Encoding.UTF8.GetBytes(plainMessage);

            //Write encrypted bytes to the memorystream
            writer.Write(plainBytes, 0, plainBytes.Length);
            // Writes the final padded block; without it the last partial block is lost. For
            // example, 5 UTF-8 bytes become one 8-byte block, which is 12 Base64 characters.
            writer.FlushFinalBlock();

            //Read out the encrypted bytes
            byte[] encryptedBytes = new byte[ms.Length];
            ms.Position = 0;
            ms.Read(encryptedBytes, 0, (int)ms.Length);

            writer.Close();
            return (Convert.ToBase64String(encryptedBytes));
            }


        /// <summary>
        /// Entschlüsselt einen String
        /// </summary>
        /// <param name="encryptedBase64">Verschlüsselter String</param>
        /// <param name="password">Kennwort zum Enstchlüsseln</param>
        /// <returns></returns>
        public static string DecryptData (string encryptedBase64, string password)
            {

            TripleDESCryptoServiceProvider TDESProvider = new TripleDESCryptoServiceProvider();

            TDESProvider.IV = new byte[8];

            PasswordDeriveBytes derivedBytes = new PasswordDeriveBytes(password, new byte[0]);
            TDESProvider.Key = derivedBytes.CryptDeriveKey("RC2", "MD5", 128, new byte[8]);

            // Text that is not valid Base64 throws a FormatException here, before any decryption
            // starts.
            byte[] encryptedBytes = Convert.FromBase64String(encryptedBase64);

            MemoryStream ms = new MemoryStream(encryptedBase64.Length);

            CryptoStream reader = new CryptoStream(ms, TDESProvider.CreateDecryptor(),
              CryptoStreamMode.Write);

            //Write bytes to memorystream
            reader.Write(encryptedBytes, 0, encryptedBytes.Length);
            // Checks and strips the padding; data decrypted with a different key usually fails
            // here with a CryptographicException.
            reader.FlushFinalBlock();

            //Read out the decrypted bytes
            byte[] plainBytes = new byte[ms.Length];
            // As in EncryptData, the bytes are read back before Close disposes the underlying
            // stream.
            ms.Position = 0;
            ms.Read(plainBytes, 0, (int)ms.Length);

            reader.Close();
            return (Encoding.UTF8.GetString(plainBytes));
            }
        }
    }
