/*
 * Starts the application in order: logging from the config file, areas, Web API routes, handlers
 * and filters, and the MVC default route, then the database, then the scheduled settings refresh.
 */
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Hosting;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;
using IxneliaDbLib.Cache;
using IxneliaDbLib.Db;
using IxneliaDbLib.Settings;
using ElleNo.BackgroundTasks;
using ElleNo.Db;

namespace ElleNo {
    public class WebApiApplication : HttpApplication {
        protected void Application_Start() {
            log4net.Config.XmlConfigurator.Configure();
            AreaRegistration.RegisterAllAreas();
            GlobalConfiguration.Configure(WebApiConfig.Register);
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = UrlParameter.Optional });

            // The DatabaseSettingsFile app setting holds a virtual path, which MapPath turns into
            // a path on disk.
            ConfigureDatabase(HostingEnvironment.MapPath(ConfigurationManager.AppSettings["DatabaseSettingsFile"]));
            RefreshApplicationSettingsTask.Schedule();
        }

        // Reads the database settings file, points every context at its first database and
        // starts the settings cache.
        public static void ConfigureDatabase(string settingsFile) {
            // First throws when the settings file lists no database, so start-up then fails before
            // the connection string is set.
            var db = XmlSettingsReaderWriter.ReadXmlSettings(settingsFile).First();
            IxneliaDbContext.ConnectionString = db.GetDbConnectionStringWithDecodedPassword();
            ApplicationSettingsCache.Init(RestDbContextFactory.Instance);
        }
    }
}
