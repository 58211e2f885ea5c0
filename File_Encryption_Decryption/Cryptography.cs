using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace File_Encryption_Decryption
{
    /// <summary>
    /// Class contains the functionality the encryption and decryption and it uses Aes algorithm for Encryption.
    /// </summary>
    public  class Cryptography
    {
        /// <summary>
        /// Text read from the config file in the static constructor; its UTF-8 bytes become the AES
        /// key, so it must be exactly 32 one-byte characters (32 bytes = 256 bits) or assigning Key
        /// throws.
        /// </summary>
        private static string Extractedkey;
        /// <summary>
        /// Input extensions refused by both EncryptFile and DecryptFile, compared
        /// case-insensitively.
        /// </summary>
        private static List<string> extension;
        /// <summary>
        /// Runs once on first use; if the config file is missing or does not decrypt, this throws
        /// and every later call into the class fails too.
        /// </summary>
        static Cryptography()
        {
            using (SHA256 sha256 = SHA256.Create())
            {
                // SHA-256 always yields 32 bytes, which matches the 256-bit key needed to read the
                // config file.
                byte[] fixedKey = sha256.ComputeHash(Encoding.UTF8.GetBytes("CONFIG_KEY_SECRET_PLACEHOLDER"));

                // 16 bytes, one 128-bit AES block, as CBC requires.
                byte[] fixedIV = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

                string entryAssembly = Assembly.GetEntryAssembly().Location;
                // The config file is looked up beside the entry assembly, not the current
                // directory.
                string configcipher = File.ReadAllText(Path.GetDirectoryName(entryAssembly) + "//config");
                Extractedkey = DecryptString(configcipher, fixedKey, fixedIV);

                extension = new List<string>();
                extension.Add(".exe");
                extension.Add(".app");
                extension.Add(".java");
                extension.Add(".class");
                extension.Add(".net");
                extension.Add(".asp");
                extension.Add(".aspx");
                extension.Add(".jsp");
                extension.Add(".cmd");
                extension.Add(".bat");
                extension.Add(".sh");
                extension.Add(".vb");
                extension.Add(".php");
                extension.Add(".html");
                extension.Add(".css");
                extension.Add(".mp3");
                extension.Add(".xlsm");
            }
        }
        /// <summary>
        /// Encrypting the file provided in parameter value inputFile.
        /// </summary>
        /// <param name="inputFile">Pass the name of the file with complete path in which need to be encrypted.</param>
        /// <param name="outputFile"> If you are using default output location then provide the name of the file i.e. outputFile.txt else provide the complete path i.e. c:\somedir\outputFile.txt</param>
        public static string EncryptFile(string inputFile, string outputFile)
        {
            try
            {                
                // Checked before anything else, so a refused extension returns 708 even when the
                // file does not exist.
                if (extension.Contains(Path.GetExtension(inputFile), StringComparer.OrdinalIgnoreCase))
                    return StatusCode.Status_708_InvalidExtension;

                if (File.Exists(inputFile))
                {
                    // Only a "/" marks a path; a bare name goes under the current directory. A
                    // rooted second argument makes Path.Combine return it unchanged.
                    if(!outputFile.Contains("/"))
                    {
                        outputFile = Path.Combine(Directory.GetCurrentDirectory(), outputFile);
                    }
                    // Only the directory part of outputFile is kept; the file name is always
                    // rebuilt from inputFile.
                    if (Directory.Exists(Path.GetDirectoryName(outputFile)))
                    {
                        // Case-sensitive, unlike the extension list: "a.ZIP" becomes "a.ZIP.enc".
                        if (Path.GetExtension(inputFile) == ".zip")
                        {
                            // A .zip keeps its own name, so an output directory equal to the
                            // source directory hits the existence check below and the source is
                            // not overwritten.
                            outputFile = Path.GetDirectoryName(outputFile) + Path.DirectorySeparatorChar + Path.GetFileName(inputFile);
                        }
                        else
                        {
                            outputFile = Path.GetDirectoryName(outputFile) + Path.DirectorySeparatorChar + Path.GetFileName(inputFile) + ".enc";
                        }

                        // Never overwrites; an existing destination returns 705.
                        if (!File.Exists(outputFile))
                        {
                            using (Aes aesAlg = Aes.Create())
                            {
                                using (SHA256 sha256 = SHA256.Create())
                                {
                                    aesAlg.Mode = CipherMode.CBC;
                                    // KeySize and BlockSize must be set before Key and IV, because
                                    // changing a size discards the current key or IV.
                                    aesAlg.KeySize = 256;
                                    aesAlg.BlockSize = 128;
                                    aesAlg.Padding = PaddingMode.PKCS7;
                                    aesAlg.Key = Encoding.UTF8.GetBytes(Extractedkey);
                                    byte[] fixedIV = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
                                    aesAlg.IV = fixedIV;

                                    using (FileStream fsInput = new FileStream(inputFile, FileMode.Open, FileAccess.Read))
                                    {
                                        using (FileStream fsOutput = new FileStream(outputFile, FileMode.Create))
                                        {
                                            // Disposing this stream writes the final PKCS7-padded
                                            // block, so it has to close before fsOutput. Output is
                                            // always padded to the next 16 bytes: 11 bytes become
                                            // 16, 3001 become 3008, 16 become 32.
                                            using (CryptoStream cryptoStream = new CryptoStream(fsOutput, aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV), CryptoStreamMode.Write))
                                            {
                                                fsInput.CopyTo(cryptoStream);
                                            }
                                        }
                                    }
                                }
                            }

                            return StatusCode.Status_701_EncryptionDone;
                        }
                        else
                            return StatusCode.Status_705_DestinationFileAlreadyExists;
                    }
                    else
                        return StatusCode.Status_707_OutputDirectoryNotExists;
                  
                }
                else
                    return StatusCode.Status_706_SourceFileNotExists;
            }
            catch (Exception ex)
            {
                // The status text and the exception message are joined with no separator.
                return StatusCode.Status_703_EncryptionFailed + ex.Message;
            }
        }


        /// <summary>
        /// Decrypting the file provided in parameter value inputFile.
        /// </summary>
        /// <param name="inputFile">Pass the name of the file with complete path in which need to be decrypted.</param>
        /// <param name="outputFile"> If you are using default output location then provide the name of the file i.e. outputFile.txt else provide the complete path i.e. c:\somedir\outputFile.txt</param>
        public static string DecryptFile(string inputFile, string outputFile)
        {
            try
            {
                if (extension.Contains(Path.GetExtension(inputFile), StringComparer.OrdinalIgnoreCase))
                    return StatusCode.Status_708_InvalidExtension;
                if (File.Exists(inputFile))
                {
                    // A null outputFile skips this, and its directory test below returns 707.
                    if (outputFile != null && !outputFile.Contains("/"))
                    {
                        outputFile = Path.Combine(Directory.GetCurrentDirectory(), outputFile);
                    }
                    if (Directory.Exists(Path.GetDirectoryName(outputFile)))
                    {
                        if (Path.GetExtension(inputFile) == ".zip")
                        {
                            outputFile = Path.GetDirectoryName(outputFile) + Path.DirectorySeparatorChar + Path.GetFileName(inputFile);
                        }
                        else if (Path.GetExtension(inputFile)== ".enc")
                        {
                            // Drops only the last extension: "notes.txt.enc" decrypts to
                            // "notes.txt".
                            outputFile = Path.GetDirectoryName(outputFile) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(inputFile);
                        }
                        else
                        {
                            return StatusCode.Status_708_InvalidExtension;
                        }

                            // Checked before the output file is opened, so an existing file is
                            // never truncated.
                            if (!File.Exists(outputFile))
                        {
                            using (Aes aesAlg = Aes.Create())
                            {
                                using (SHA256 sha256 = SHA256.Create())
                                {
                                    aesAlg.Mode = CipherMode.CBC;
                                    aesAlg.KeySize = 256;
                                    aesAlg.BlockSize = 128;
                                    aesAlg.Padding = PaddingMode.PKCS7;
                                    aesAlg.Key = Encoding.UTF8.GetBytes(Extractedkey);
                                    byte[] fixedIV = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
                                    aesAlg.IV = fixedIV;


                                    using (FileStream fsInput = new FileStream(inputFile, FileMode.Open, FileAccess.Read))
                                    {
                                        // The destination is created before any decryption, which
                                        // is why the catch deletes it on a padding or key error.
                                        using (FileStream fsOutput = new FileStream(outputFile, FileMode.Create))
                                        {
                                            // A bad key or corrupt data usually surfaces as a
                                            // CryptographicException at the last block, after
                                            // earlier blocks are already written.
                                            using (CryptoStream cryptoStream = new CryptoStream(fsInput, aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV), CryptoStreamMode.Read))
                                            {
                                                cryptoStream.CopyTo(fsOutput);
                                            }
                                        }
                                    }
                                }
                            }
                            return StatusCode.Status_702_DecryptionDone;
                        }
                        else
                            return StatusCode.Status_705_DestinationFileAlreadyExists;
                    }
                    else
                        return StatusCode.Status_707_OutputDirectoryNotExists;

                }
                else
                    return StatusCode.Status_706_SourceFileNotExists;
            }
            catch (Exception ex)
            {
                // A file that fails to decrypt leaves no partial output behind.
                if (ex is CryptographicException)
                    File.Delete(outputFile);
                // The using blocks have closed the output stream before this catch runs, so the
                // delete above can remove the file.
                return StatusCode.Status_704_DecryptionFailed + ex.Message;
            }
        }

        private static string DecryptString(string cipherText, byte[] key, byte[] iv)
        {
            // Padding is left at the Aes default of PKCS7.
            Aes aesAlg = Aes.Create();
            aesAlg.Mode = CipherMode.CBC;
            aesAlg.KeySize = 256;
            aesAlg.BlockSize = 128;
            aesAlg.Key = key;
            aesAlg.IV = iv;

            MemoryStream msDecrypt = new MemoryStream();
            ICryptoTransform decryptor = aesAlg.CreateDecryptor();

            CryptoStream cs = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Write);

            string plaintext = string.Empty;
            try
            {
                byte[] buffer = Convert.FromBase64String(cipherText);
                cs.Write(buffer, 0, buffer.Length);
                // Writes the last block and removes the padding; without it ToArray would miss the
                // final bytes.
                cs.FlushFinalBlock();

                byte[] decryptedBytes = msDecrypt.ToArray();
                // ASCII maps every byte above 0x7F to '?', so the key text has to be plain ASCII.
                plaintext = Encoding.ASCII.GetString(decryptedBytes, 0, decryptedBytes.Length);
            }

            finally
            {
                msDecrypt.Close();
                cs.Close();

            }

            return plaintext;
        
    }
}
}
