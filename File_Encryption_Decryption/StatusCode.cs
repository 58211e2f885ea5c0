namespace File_Encryption_Decryption
{
    /// <summary>
    /// Description contains the final response of data after processing the Encryption and Decryption.
    /// </summary>
    public class StatusCode
    {
        /// <summary>
        /// Encryption Done.
        /// </summary>
        public const string Status_701_EncryptionDone   = "701";
        /// <summary>
        /// Decryption Done.
        /// </summary>
        public const string Status_702_DecryptionDone = "702";
        /// <summary>
        /// Encryption Failed.
        /// </summary>
        public const string Status_703_EncryptionFailed = "703";
        /// <summary>
        /// Decryption Failed.
        /// </summary>
        public const string Status_704_DecryptionFailed = "704";
        /// <summary>
        /// Destination File Already Exists.
        /// </summary>
        public const string Status_705_DestinationFileAlreadyExists = "705";
        /// <summary>
        /// Source File Not Exists.
        /// </summary>
        public const string Status_706_SourceFileNotExists = "706";
        /// <summary>
        /// Output Directory Not Exists.
        /// </summary>
        public const string Status_707_OutputDirectoryNotExists = "707";
        /// <summary>
        /// Provided Extension not acceptable.
        /// </summary>
        public const string Status_708_InvalidExtension = "708";
      


    }
}
