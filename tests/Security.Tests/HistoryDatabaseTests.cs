/*
 * Checks that DBOperations stores signing sessions and reads them back per user together with
 * their files. Each test instance copies the SQLite template into a new temp folder, points
 * |DataDirectory| at it and sets the file store folder, so inserts touch only that copy. Dispose
 * removes the whole folder. Session writes an original, a signed file and a signature file, then
 * wraps them in a MultipleSigning with a fixed signer and time. The test inserts two such sessions
 * for one user and compares order, fields, stream contents and the count of stored files.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using DBLibrary;
using SecurePack;
using SecurePackLibrary.Signing;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Signing history (005 DBOperations) in SecurePackDB.mdb, the SQLite file the build puts beside
    /// the assemblies; the test works on a copy in its own |DataDirectory|.
    /// </summary>
    public class HistoryDatabaseTests : IDisposable
    {
        /// <summary>
        /// A new Guid per instance gives each test its own folder, so runs never share a database
        /// or a store.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "history-" + Guid.NewGuid().ToString("N"));

        public HistoryDatabaseTests()
        {
            Directory.CreateDirectory(Path.Combine(dir, "db"));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SecurePackDB.mdb"), Path.Combine(dir, "db", "SecurePackDB.mdb"));
            AppDomain.CurrentDomain.SetData("DataDirectory", Path.Combine(dir, "db"));
            DBOperations.FileStoreDirectoryName = Path.Combine(dir, "store");
        }

        public void Dispose()
        {
            // A file still held open is left behind rather than failing the test.
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// Three files per name: name.txt, name_signed.txt and name.p7s in dir; signing result Ok,
        /// no timestamp.
        /// </summary>
        private MultipleSigning Session(string userGuid, string description, string name, string content)
        {
            File.WriteAllText(Path.Combine(dir, name + ".txt"), content, Encoding.UTF8);
            File.WriteAllText(Path.Combine(dir, name + "_signed.txt"), content + " (podepsáno)", Encoding.UTF8);
            File.WriteAllText(Path.Combine(dir, name + ".p7s"), "podpis " + name, Encoding.UTF8);
            var file = new FileToSignAndTimestamp(name + ".txt", name + "_signed.txt", dir, null, null, name + ".p7s", null, null, null, false, null,
                FileToSignAndTimestamp.SigningResultEnum.Ok, FileToSignAndTimestamp.TimestampingResultEnum.None,
                null, null, default(CommonSignatureConfig), default(XmlSignatureConfig), default(ZfoSignatureConfig), default(FileSignatureConfig), default(PDFSignatureConfig), null, default(PDFConversionType));
            return new MultipleSigning("Jan Novák", userGuid, new DateTime(2024, 5, 6, 7, 8, 9), description, false, TimeType.Timestamp, new[] { file },
                null, null, default(TimeConfig), default(XmlSignatureConfig), default(ZfoSignatureConfig), default(CommonSignatureConfig), default(FileSignatureConfig), null, null, default(PDFConversionType));
        }

        /// <summary>
        /// The reader disposes the stream it was given.
        /// </summary>
        private static string Read(Stream stream)
        {
            using (var reader = new StreamReader(stream, Encoding.UTF8))
                return reader.ReadToEnd();
        }

        [Fact]
        public void InsertMultipleSigning_IsReadBackPerSessionWithItsFiles()
        {
            string userGuid = Guid.NewGuid().ToString();
            DBOperations.InsertMultipleSigning(Session(userGuid, "první", "smlouva", "obsah smlouvy"));
            // Same original content: the stored file is shared, each session keeps its own rows.
            DBOperations.InsertMultipleSigning(Session(userGuid, "druhá", "kopie", "obsah smlouvy"));

            MultipleSigning[] sessions = DBOperations.SelectMultipleSigning(userGuid, null, null, default(TimeConfig), default(XmlSignatureConfig), default(ZfoSignatureConfig),
                default(CommonSignatureConfig), default(FileSignatureConfig), default(PDFSignatureConfig), null, default(PDFConversionType), dir);

            // Sessions come back in insertion order, which this assertion relies on.
            Assert.Equal(new[] { "první", "druhá" }, sessions.Select(s => s.Description).ToArray());
            Assert.Equal("Jan Novák", sessions[0].SignerCN);
            Assert.Equal(TimeType.Timestamp, sessions[0].TimeType);
            Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), sessions[0].SigningTime);
            FileToSignAndTimestamp second = sessions[1].FilesToSignAndTimestamp.Single();
            Assert.Equal("kopie.txt", second.OriginalFileName);
            Assert.Equal("podpis kopie", Read(second.GetSignatureStream()));
            Assert.Equal("obsah smlouvy", Read(second.GetOriginalFileStream()));
            Assert.Equal("obsah smlouvy (podepsáno)", Read(sessions[0].FilesToSignAndTimestamp.Single().GetSignedFileStream()));
            // Four matches storage by content: both originals are equal and both signed files are
            // equal, while the two signatures differ, giving 1 + 1 + 2.
            Assert.Equal(4, Directory.GetFiles(Path.Combine(dir, "store")).Length);
        }
    }
}
