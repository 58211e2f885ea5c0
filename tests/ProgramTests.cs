/*
 * Runs the program's Main entry point with command-line arguments, captures everything it prints,
 * and checks the resulting files on disk. Each test instance gets its own temporary directory, and
 * Dispose deletes it recursively. Run redirects console output around Main and restores it in a
 * finally block. The tests cover encrypt/decrypt round trips, zip names and each error message.
 */
using System;
using System.IO;
using Xunit;

namespace DalreRa.Tests
{
    // Every test here swaps Console.Out, so they all stay in this one class and never run in parallel.
    public class ProgramTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test gets its own directory
        /// and file names can repeat between tests.
        /// </summary>
        private readonly string dir = Directory.CreateTempSubdirectory("dalrera").FullName;

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private static string Run(params string[] args)
        {
            // The real writer is kept so the finally block can restore it even if Main throws;
            // otherwise later output would go into a discarded StringWriter.
            TextWriter original = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                Program.Main(args);
            }
            finally
            {
                Console.SetOut(original);
            }
            return output.ToString();
        }

        /// <summary>
        /// The name may include a subfolder, as in MistakesPrintTheirMessage, and that folder must
        /// already exist.
        /// </summary>
        private string MakeFile(string name, byte[] content)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllBytes(path, content);
            return path;
        }

        private string MakeFolder(string name)
        {
            return Directory.CreateDirectory(Path.Combine(dir, name)).FullName;
        }

        [Fact]
        public void EncryptThenDecryptGivesBackTheOriginalBytes()
        {
            // The fixed seed 7 makes these 3001 bytes the same on every run.
            byte[] binary = new byte[3001];
            new Random(7).NextBytes(binary);
            string encrypted = MakeFolder("encrypted");
            string back = MakeFolder("back");
            foreach (string source in new[] { MakeFile("notes.txt", System.Text.Encoding.UTF8.GetBytes("some notes\n")), MakeFile("picture.bin", binary) })
            {
                string name = Path.GetFileName(source);
                Assert.Equal("Encryption process has started...\nFile encrypted successfully!\n", Run("e", source, encrypted));
                // Encrypting appends ".enc" to the source name, so notes.txt becomes
                // notes.txt.enc.
                string encFile = Path.Combine(encrypted, name + ".enc");
                // This check fails if the encrypted file is a plain copy of the source.
                Assert.NotEqual(File.ReadAllBytes(source), File.ReadAllBytes(encFile));

                Assert.Equal("Decryption process has started...\nFile decrypted successfully!\n", Run("d", encFile, back));
                Assert.Equal(File.ReadAllBytes(source), File.ReadAllBytes(Path.Combine(back, name)));
            }
        }

        [Fact]
        public void ZipKeepsItsNameBothWays()
        {
            string source = MakeFile("archive.zip", new byte[] { 80, 75, 3, 4, 1, 2, 3 });
            string encrypted = MakeFolder("encrypted");
            string back = MakeFolder("back");

            // The operation letter may be uppercase.
            Assert.EndsWith("File encrypted successfully!\n", Run("E", source, encrypted));
            // A .zip source keeps its own name after encryption, with no ".enc" added.
            string encFile = Path.Combine(encrypted, "archive.zip");
            Assert.NotEqual(File.ReadAllBytes(source), File.ReadAllBytes(encFile));

            Assert.EndsWith("File decrypted successfully!\n", Run("D", encFile, back));
            Assert.Equal(File.ReadAllBytes(source), File.ReadAllBytes(Path.Combine(back, "archive.zip")));
        }

        [Fact]
        public void MistakesPrintTheirMessage()
        {
            string source = MakeFile("notes.txt", new byte[] { 1, 2, 3 });
            string output = MakeFolder("out");
            // This existing file makes a later encrypt into the out folder hit the
            // destination-exists check.
            MakeFile(Path.Combine("out", "notes.txt.enc"), new byte[] { 9 });

            // With only two arguments, the message is printed with nothing before it.
            Assert.Equal("Invalid argument length\n", Run("e", source));
            Assert.Equal("Invalid operation\n", Run("x", source, output));
            // Earlier output precedes each of these messages, so only the ending is compared.
            Assert.EndsWith("\nsource file does not exists\n", Run("e", Path.Combine(dir, "missing.txt"), output));
            Assert.EndsWith("\nOutput directory does not exists\n", Run("e", source, Path.Combine(dir, "missing")));
            Assert.EndsWith("\nDestination file already exists\n", Run("e", source, output));
            Assert.EndsWith("\nInvalid extension\n", Run("e", MakeFile("run.sh", new byte[] { 1 }), output));
            // Decrypting a .txt source is rejected.
            Assert.EndsWith("\nInvalid extension\n", Run("d", source, output));
            Assert.EndsWith("\nFile decryption failed\n", Run("d", MakeFile("corrupt.enc", new byte[] { 1, 2, 3 }), output));
            // FileShare.None locks the source so Main cannot read it. Encrypting into dir avoids
            // the notes.txt.enc already in out, so the run reaches the encryption-failed message.
            using (new FileStream(source, FileMode.Open, FileAccess.Read, FileShare.None))
            {
                Assert.EndsWith("\nFile encryption failed!\n", Run("e", source, dir));
            }
        }
    }
}
