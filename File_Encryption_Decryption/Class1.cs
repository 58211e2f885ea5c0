using System;
using System.Security.Cryptography;

namespace File_Encryption_Decryption
{
    public class PlaceholderClass
    {
    }

    public static class GenerateFileStream
    {
        /// <summary>
        /// The following class is used to encode and decode the data using System.Converter class.
        /// </summary>
        class EncodeDecodeInternal
        {
            public byte[] Base64Decode(string base64EncodedData)
            {
                // Throws FormatException on malformed Base64 text and ArgumentNullException on
                // null.
                return Convert.FromBase64String(base64EncodedData);
            }
            /// <summary>
            /// Four characters per three bytes, padded: 5 bytes give 8.
            /// </summary>
            public string Base64Encode(byte[] plainText)
            {
                return Convert.ToBase64String(plainText);
            }
        }

    }
}
