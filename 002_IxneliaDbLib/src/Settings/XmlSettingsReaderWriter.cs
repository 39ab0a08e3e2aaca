using log4net;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace IxneliaDbLib.Settings
{
    public class XmlSettingsReaderWriter
    {
        public static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        // Constants with the Xml names
        private const String XML_CONNECTIONSTRING = "ConnectionString";
        private const String XML_PASSWORD = "PasswordEnc";
        private const String XML_DBNAME = "Name";
        private const String XML_DATABASES = "Databases";

        public static ObservableCollection<DatabaseSettings> ReadXmlSettings(string filePath)
        {
            var databases = new ObservableCollection<DatabaseSettings>();
            try
            {
                // Get the Xml content from the file.
                var xml = XElement.Load(filePath);
                // A file without a Databases element is taken as the single-database layout and is
                // migrated, which rewrites the file.
                var databasesElement = xml.Elements().FirstOrDefault(e => e.Name == XML_DATABASES);
                if (databasesElement != null)
                {
                    // Ids come from document order, starting at 1, and are assigned anew on every
                    // read; Save does not write them.
                    int dbId = 1;
                    for (var databaseNode = databasesElement.FirstNode; databaseNode != null; databaseNode = databaseNode.NextNode)
                    {
                        var databaseElement = databaseNode as XElement;
                        if (databaseElement == null)
                        {
                            // Comments and text between the Database elements are skipped.
                            continue;
                        }
                        // A missing child element leaves that property null.
                        var db = new DatabaseSettings
                        {
                            Id = dbId++,
                            ConnectionString = GetSetting(databaseElement, XML_CONNECTIONSTRING),
                            EncryptedPassword = GetSetting(databaseElement, XML_PASSWORD),
                            Name = GetSetting(databaseElement, XML_DBNAME)
                        };
                        databases.Add(db);
                    }
                }
                else
                {
                    MigrateToDatabasesCollection(xml, databases, filePath);
                }
            }
            catch (FileNotFoundException)
            {
                // A missing file yields an empty collection; no file is created here.
                _log.Info("File not found: " + filePath + ". Trying to migrate or create a new one");
            }

            return databases;
        }

        /// <summary>
        /// The single-database layout keeps its values directly under the root, with the connection
        /// under DbConnectionString. Saving at once in the Databases layout makes the next read
        /// take the normal branch.
        /// </summary>
        private static void MigrateToDatabasesCollection(XElement xml, ObservableCollection<DatabaseSettings> databases, string filePath)
        {
            var db = new DatabaseSettings
            {
                ConnectionString = GetSetting(xml, "DbConnectionString"),
                EncryptedPassword = GetSetting(xml, XML_PASSWORD),
                Name = "Firma",
                Id = 1
            };
            databases.Add(db);

            Save(databases, filePath);
        }

        /// <summary>
        /// Searches for the specified element and returns it string value.
        /// If element is not found, null is returned.
        /// </summary>
        /// <param name="xml">Settings xml</param>
        /// <param name="name">Element name</param>
        /// <returns>Element value or null if element not found</returns>
        private static string GetSetting(XElement xml, String name)
        {
            string retVal = null;

            var element = xml.Elements().FirstOrDefault(e => e.Name == name);
            if (element != null)
            {
                retVal = element.Value;
            }

            return retVal;
        }

        /// <summary>
        /// Searches for the specified element and returns it boolean value.
        /// If element is not found or is not a true value, false is returned.
        /// </summary>
        /// <param name="xml">Settings xml</param>
        /// <param name="name">Element name</param>
        /// <returns>Element value or false if element not found</returns>
        private static Boolean GetSettingBool(XElement xml, String name)
        {
            // Exact, case-sensitive match: "True" or " true" give false.
            return "true".Equals(GetSetting(xml, name));
        }

        /// <summary>
        /// Saves the file to the XML.
        /// </summary>
        /// <returns>Returns true if saved properly, false otherwise</returns>
        public static Boolean Save(ObservableCollection<DatabaseSettings> databases, String filePath)
        {
            Boolean isSaved = false;
            // Elements keep the collection's enumeration order, which gives the Ids on the next
            // read.
            var databaseXmlElements = new XElement[databases.Count];
            var i = 0;
            foreach (var db in databases)
            {
                databaseXmlElements[i++] =
                    new XElement("Database",
                        new XElement(XML_DBNAME, db.Name),
                        new XElement(XML_CONNECTIONSTRING, db.ConnectionString),
                        new XElement(XML_PASSWORD, db.EncryptedPassword)
                    );
            }
            var doc = new XDocument(
                    new XElement("settings",
                       new XElement(XML_DATABASES, databaseXmlElements)
                    )
                );

            try
            {
                doc.Save(filePath);
                isSaved = true;
            }
            catch (UnauthorizedAccessException e)
            {
                _log.Warn("Unable to save file " + filePath, e);
                throw new ApplicationException("Brak uprawnień do zapisu pliku " + filePath, e);
            }
            catch (Exception e)
            {
                _log.Warn("Unable to save file " + filePath, e);
                throw new ApplicationException("Nie można zapisać pliku " + filePath, e);
            }

            return isSaved;
        }
    }
}
