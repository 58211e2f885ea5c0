namespace File_Encryption_Decryption
{
    public class AES_Encryption
    {
		/// <summary>
		/// Begins as an empty string, so reads never see null.
		/// </summary>
		private string output = string.Empty;
	}
}
