/*
 * Keeps one process-wide copy of the application settings row, read through a database context
 * from the injected factory. Init must run before Settings or RefreshSettings, because both use
 * the static instance it creates. The first Settings read loads the row, and RefreshSettings
 * reloads it whenever called.
 */
using System.Linq;
using IxneliaDbLib.Db;
using IxneliaDbLib.Models;

namespace IxneliaDbLib.Cache
{
    public class ApplicationSettingsCache
    {
        private static ApplicationSettingsCache _cache;
        private ApplicationSettings _settings;
        private DbContextFactory _dbContextFactory;

        private ApplicationSettingsCache(DbContextFactory dbContextFactory)
        {
            _dbContextFactory = dbContextFactory;
        }

        public static void Init(DbContextFactory dbContextFactory)
        {
            _cache = new ApplicationSettingsCache(dbContextFactory);
        }

        public static ApplicationSettings Settings
        {
            get
            {
                return _cache.GetSettings();
            }
        }

        private ApplicationSettings GetSettings()
        {
            if (_settings == null)
            {
                RefreshSettings();
            }
            return _settings;
        }

        public static void RefreshSettings()
        {
            _cache.Refresh();
        }

        private void Refresh()
        {
            // FirstOrDefault leaves null when the table is empty, so every later Settings read
            // queries the database again.
            _settings = _dbContextFactory.Create().ApplicationSettings.FirstOrDefault();
        }
    }
}
