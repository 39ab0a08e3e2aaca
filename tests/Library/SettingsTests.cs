/*
 * Tests reading and writing the XML database settings and building a connection string with the
 * decrypted password. The constructor creates a temp directory and Dispose deletes it with its
 * contents. xUnit makes a new instance for each test and disposes it afterwards, so each test
 * works in its own directory. The tests cover several Database entries, migration of the older
 * single-connection layout, a missing file, a save round trip and password decryption.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using IxneliaDbLib.Helpers;
using IxneliaDbLib.Settings;
using Xunit;

namespace Tests.Library
{
    public class SettingsTests : IDisposable
    {
        /// <summary>
        /// The Guid suffix keeps the directories of different test instances apart.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "ixnelia-settings-" + Guid.NewGuid());

        public SettingsTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// Every call writes the same file name, so a later call replaces the earlier file.
        /// </summary>
        private string WriteFile(string xml)
        {
            var path = Path.Combine(_dir, "settings.xml");
            File.WriteAllText(path, xml);
            return path;
        }

        [Fact]
        public void ReadsEveryDatabaseInDocumentOrder()
        {
            var path = WriteFile("<settings><Databases>"
                + "<Database><Name>A</Name><ConnectionString>Data Source=a</ConnectionString><PasswordEnc>x</PasswordEnc></Database>"
                + "<Database><Name>B</Name><ConnectionString>Data Source=b</ConnectionString></Database>"
                + "</Databases></settings>");

            var databases = XmlSettingsReaderWriter.ReadXmlSettings(path);

            Assert.Equal(2, databases.Count);
            // Ids are given by position, starting at 1, since the XML carries none.
            Assert.Equal(new[] { 1, 2 }, new[] { databases[0].Id, databases[1].Id });
            Assert.Equal("A", databases[0].Name);
            Assert.Equal("Data Source=b", databases[1].ConnectionString);
            Assert.Equal("x", databases[0].EncryptedPassword);
            // A Database element without PasswordEnc reads as a null password.
            Assert.Null(databases[1].EncryptedPassword);
        }

        [Fact]
        public void MigratesTheSingleDatabaseLayoutAndRewritesTheFile()
        {
            // Old layout: the connection string and password sit directly under settings, with no
            // Databases element.
            var path = WriteFile("<settings><DbConnectionString>Data Source=old</DbConnectionString><PasswordEnc>p</PasswordEnc></settings>");

            var migrated = XmlSettingsReaderWriter.ReadXmlSettings(path);

            // Migration yields one database with Id 1 and the default name checked below.
            var db = Assert.Single(migrated);
            Assert.Equal(1, db.Id);
            Assert.Equal("Firma", db.Name);
            Assert.Equal("Data Source=old", db.ConnectionString);
            Assert.Equal("p", db.EncryptedPassword);
            // The file is rewritten in the Databases layout, and a second read gives the same
            // entry back.
            Assert.Contains("<Databases>", File.ReadAllText(path));
            var reread = Assert.Single(XmlSettingsReaderWriter.ReadXmlSettings(path));
            Assert.Equal("Firma", reread.Name);
            Assert.Equal("Data Source=old", reread.ConnectionString);
        }

        [Fact]
        public void MissingFileGivesNoDatabasesAndCreatesNoFile()
        {
            var path = Path.Combine(_dir, "missing.xml");

            // A missing file gives an empty list, and reading it does not create the file.
            Assert.Empty(XmlSettingsReaderWriter.ReadXmlSettings(path));
            Assert.False(File.Exists(path));
        }

        [Fact]
        public void SavedDatabasesReadBack()
        {
            var path = Path.Combine(_dir, "saved.xml");
            // These entries have no Id set, yet after saving and reading they get Ids by position.
            var databases = new ObservableCollection<DatabaseSettings>
            {
                new DatabaseSettings { Name = "One", ConnectionString = "Data Source=1", EncryptedPassword = "e1" },
                new DatabaseSettings { Name = "Two", ConnectionString = "Data Source=2" }
            };

            Assert.True(XmlSettingsReaderWriter.Save(databases, path));

            var read = XmlSettingsReaderWriter.ReadXmlSettings(path);
            Assert.Equal(new[] { "One", "Two" }, new[] { read[0].Name, read[1].Name });
            Assert.Equal("e1", read[0].EncryptedPassword);
            Assert.Equal(2, read[1].Id);
        }

        [Fact]
        public void ConnectionStringGetsTheDecryptedPassword()
        {
            // The password is produced by Encrypt, so decrypting it gives back the plain text.
            var db = new DatabaseSettings
            {
                ConnectionString = "Data Source=127.0.0.1,1433;Initial Catalog=Ixnelia;User ID=sa;Password=old",
                EncryptedPassword = EncrypterDecrypter.Encrypt("s3cret")
            };

            // The decrypted text replaces the Password value that was already in the connection
            // string.
            Assert.Contains("Password=s3cret", db.GetDbConnectionStringWithDecodedPassword());

            // With no encrypted password, the Password already in the connection string is kept.
            db.EncryptedPassword = "";
            Assert.Contains("Password=old", db.GetDbConnectionStringWithDecodedPassword());
        }

        [Fact]
        public void LocalDbConnectionStringIsLeftAsItIs()
        {
            // The EncryptedPassword value here was not produced by Encrypt, yet the LocalDB string
            // comes back unchanged.
            var db = new DatabaseSettings
            {
                ConnectionString = "Data Source=(LocalDB)\\v11.0;Integrated Security=True",
                EncryptedPassword = "not a cipher"
            };

            Assert.Equal(db.ConnectionString, db.GetDbConnectionStringWithDecodedPassword());
        }

        [Fact]
        public void BadCipherGivesPasswordDecryptionException()
        {
            // Well-formed Base64 that Encrypt did not produce, so decryption fails.
            var db = new DatabaseSettings
            {
                ConnectionString = "Data Source=127.0.0.1;User ID=sa",
                EncryptedPassword = Convert.ToBase64String(new byte[16])
            };

            var ex = Assert.Throws<PasswordDecryptionException>(() => db.GetDbConnectionStringWithDecodedPassword());
            // The exception carries a fixed Polish message meant for the user.
            Assert.Equal("Wystąpił problem z odszyfrowaniem hasła do bazy danych.", ex.Message);
        }
    }
}
