/*
 * Holds one named database connection whose password is stored encrypted apart from the connection
 * string, and builds the usable connection string by inserting the decrypted password.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlClient;
using IxneliaDbLib.Helpers;
using IxneliaDbLib.Models.NotMapped;

namespace IxneliaDbLib.Settings
{
    public class DatabaseSettings : ObservableObject
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string ConnectionString { get; set; }

        public string EncryptedPassword { get; set; }

        /// <summary>
        /// Shallow copy; every member is a string or an int, so changing the copy does not affect
        /// the original.
        /// </summary>
        public DatabaseSettings Clone()
        {
            return MemberwiseClone() as DatabaseSettings;
        }

        /// <summary>
        /// Overwrites this instance in place, so anyone holding this object sees the new values.
        /// </summary>
        public void CopyFrom(DatabaseSettings src)
        {
            Id = src.Id;
            Name = src.Name;
            ConnectionString = src.ConnectionString;
            EncryptedPassword = src.EncryptedPassword;
        }

        public string GetDbConnectionStringWithDecodedPassword()
        {
            // Case-sensitive check; LocalDB strings are returned unchanged, without any password
            // being added.
            if (ConnectionString.Contains("(LocalDB)"))
            {
                return ConnectionString;
            }
            else
            {
                var sqlConnString = new SqlConnectionStringBuilder(ConnectionString);
                if (!string.IsNullOrEmpty(EncryptedPassword))
                {
                    try
                    {
                        // Replaces any password already in the connection string; decryption
                        // errors are rethrown as PasswordDecryptionException, with the cause
                        // attached.
                        sqlConnString.Password = EncrypterDecrypter.Decrypt(EncryptedPassword);
                    }
                    catch (System.Security.Cryptography.CryptographicException ex)
                    {
                        throw new PasswordDecryptionException("Wystąpił problem z odszyfrowaniem hasła do bazy danych.", ex);
                    }
                }
                return sqlConnString.ConnectionString;
            }
        }
    }
}
