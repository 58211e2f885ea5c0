/*
 * Encrypts or decrypts one file through the Cryptography library and turns the status string it
 * returns into a console message. Arguments arrive as operation, input file and output folder, and
 * the folder is stripped of quotes and given a trailing separator before either call. An exception
 * raised inside the try block is caught in Main and reported with one generic line.
 */
using System;
using System.IO;
using File_Encryption_Decryption;

namespace DalreRa
{
    public class Program
    {
        public static void Main(string[] args)
        {
            // Exactly three arguments are required, in the order operation, input file, output
            // folder; any other count prints a message and returns before any file is touched.
            if (args.Length != 3)
            {
                Console.WriteLine("Invalid argument length");
                return;
            }
            string strOperation = args[0];
            string strInFile = args[1];
            string strOutPath = args[2];
            // Trim removes double quotes only at the ends, so "\"C:\\out\"" becomes C:\out while
            // quotes inside the path stay.
            strOutPath = strOutPath.Trim(new Char[] { '"' });
            // The library receives a folder ending in a directory separator; a path that already
            // ends in one gets a second.
            strOutPath += Path.DirectorySeparatorChar;
            
            try
            {
                // ToLower makes the choice case-insensitive, so "E" and "e" both select
                // encryption; anything other than e or d reaches the invalid-operation branch.
                if (strOperation.ToLower() == "e")
                {
                    Console.WriteLine("Encryption process has started...");
                    // The library reports its outcome as a numeric string instead of throwing; a failure
                    // code is followed by the exception's message.
                    string strOutput = Cryptography.EncryptFile(strInFile, strOutPath);                
                    // A status matching none of these checks falls through every branch and prints
                    // nothing.
                    if (strOutput == StatusCode.Status_701_EncryptionDone)
                    {
                        Console.WriteLine("File encrypted successfully!");
                    }
                    else if (strOutput.StartsWith(StatusCode.Status_703_EncryptionFailed))
                    {
                        Console.WriteLine("File encryption failed!");
                    }
                    else if (strOutput == StatusCode.Status_705_DestinationFileAlreadyExists)
                    {
                        Console.WriteLine("Destination file already exists");
                    }
                    else if (strOutput == StatusCode.Status_706_SourceFileNotExists)
                    {
                        Console.WriteLine("source file does not exists");
                    }
                    else if (strOutput == StatusCode.Status_707_OutputDirectoryNotExists)
                    {
                        Console.WriteLine("Output directory does not exists");
                    }
                    else if (strOutput == StatusCode.Status_708_InvalidExtension)
                    {
                        Console.WriteLine("Invalid extension");
                    }
                }
                else if (strOperation.ToLower() == "d")
                {
                    Console.WriteLine("Decryption process has started...");
                    // Decryption mirrors the encryption branch, with its own done and failed codes
                    // and the same 705 to 708 codes for destination, source, output-folder and
                    // extension errors.
                    string strOutput = Cryptography.DecryptFile(strInFile, strOutPath);
                    if (strOutput == StatusCode.Status_702_DecryptionDone)
                    {
                        Console.WriteLine("File decrypted successfully!");
                    }
                    else if (strOutput.StartsWith(StatusCode.Status_704_DecryptionFailed))
                    {
                        Console.WriteLine("File decryption failed");
                    }
                    else if (strOutput == StatusCode.Status_705_DestinationFileAlreadyExists)
                    {
                        Console.WriteLine("Destination file already exists");
                    }
                    else if (strOutput == StatusCode.Status_706_SourceFileNotExists)
                    {
                        Console.WriteLine("source file does not exists");
                    }
                    else if (strOutput == StatusCode.Status_707_OutputDirectoryNotExists)
                    {
                        Console.WriteLine("Output directory does not exists");
                    }
                    else if (strOutput == StatusCode.Status_708_InvalidExtension)
                    {
                        Console.WriteLine("Invalid extension");
                    }
                }
                else
                {
                    Console.WriteLine("Invalid operation");
                }
            }
            catch (Exception)
            {
                // This message names encryption even when the decryption branch threw.
                Console.WriteLine("\nEncryption process has failed");
            }
            
        }
    }
}
