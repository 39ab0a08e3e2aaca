/*
 * Exercises the program's start-up wiring through the in-memory Api and the test database. The
 * tests cover the home view, 401 for anonymous calls, 400 with a Polish message for a not-found
 * error and 500 for other failures, the settings cache and its background refresh, and help lookup
 * by friendly id. xUnit builds a new StartTests for each test, so every test gets its own Api and
 * runs after TestDb.Reset.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Web.Http;
using System.Web.Mvc;
using ElleNo.Areas.HelpPage;
using ElleNo.BackgroundTasks;
using ElleNo.Controllers;
using IxneliaDbLib.Cache;
using IxneliaDbLib.Db;
using IxneliaDbLib.Models;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests.ElleNoApi {
    public class StartTests {
        private readonly Api _api = new Api();

        public StartTests() {
            TestDb.Reset();
        }

        [Fact]
        public void HomePageHasItsTitle() {
            var controller = new HomeController();

            var result = Assert.IsType<ViewResult>(controller.Index());

            Assert.Equal("Home Page", controller.ViewBag.Title);
            // An empty ViewName means the action returned its default view, which MVC finds by the
            // action's name.
            Assert.Equal("", result.ViewName);
        }

        [Fact]
        public void SignedInEndpointsAnswer401WithoutCredentials() {
            Assert.Equal(HttpStatusCode.Unauthorized, _api.Send(HttpMethod.Get, "api/warehouse/documents/outs", null).StatusCode);
            Assert.Equal(HttpStatusCode.Unauthorized, _api.Send(HttpMethod.Get, "api/warehouse/parts-in-warehouse?warehouseId=1", null).StatusCode);
            // The same request passes once it carries Basic credentials for user id 1, which
            // Api.Send builds.
            Assert.Equal(HttpStatusCode.OK, _api.Send(HttpMethod.Get, "api/warehouse/documents/outs", "1").StatusCode);
        }

        [Fact]
        public void NotFoundIs400WithThePolishMessageAndAnythingElse500() {
            var user = new User();
            var warehouse = new Warehouse { Name = "Główny" };
            TestDb.Add(user, warehouse);

            // Warehouse 999 is not in the database, so the first post takes the not-found path.
            // The second post names a real warehouse but leaves out Positions, and the test
            // expects that failure to come back as a 500.
            var notFound = _api.Send(HttpMethod.Post, "api/warehouse/documents/outs", user.Id.ToString(), "{ \"WarehouseId\": 999, \"Positions\": [] }");
            var unexpected = _api.Send(HttpMethod.Post, "api/warehouse/documents/outs", user.Id.ToString(), "{ \"WarehouseId\": " + warehouse.Id + " }");

            Assert.Equal(HttpStatusCode.BadRequest, notFound.StatusCode);
            var error = Api.Json(notFound);
            Assert.Equal("NotFoundException", (string)error["Code"]);
            Assert.Equal("Nie znaleziono magazynu o id=999", (string)error["UserMessage"]);
            Assert.Equal(HttpStatusCode.InternalServerError, unexpected.StatusCode);
            Assert.Equal("Wystąpił niespodziewany błąd", (string)Api.Json(unexpected)["UserMessage"]);
        }

        [Fact]
        public void SettingsCacheHoldsTheFirstRowAndRefreshesInTheBackground() {
            var first = new ApplicationSettings { Name = "Pierwsza" };
            TestDb.Add(first, new ApplicationSettings { Name = "Druga" });
            ApplicationSettingsCache.RefreshSettings();
            Assert.Equal("Pierwsza", ApplicationSettingsCache.Settings.Name);

            using (var context = IxneliaDbContext.Create()) {
                context.ApplicationSettings.Find(first.Id).Name = "Zmieniona";
                context.SaveChanges();
            }
            // A row changed through a separate context stays unseen until a refresh, because the
            // cache keeps the copy it loaded.
            Assert.Equal("Pierwsza", ApplicationSettingsCache.Settings.Name);
            RefreshApplicationSettingsTask.Schedule();
            // Polls at most 60 times at 250 ms, 15 seconds in all, and stops as soon as the
            // background job has reloaded the changed name.
            for (var i = 0; i < 60 && ApplicationSettingsCache.Settings.Name != "Zmieniona"; i++) {
                Thread.Sleep(250);
            }
            Assert.Equal("Zmieniona", ApplicationSettingsCache.Settings.Name);
        }

        [Fact]
        public void HelpFindsAnEndpointByItsFriendlyId() {
            var config = _api.Config;
            var warehouses = config.Services.GetApiExplorer().ApiDescriptions
                .Single(d => d.HttpMethod == HttpMethod.Get && d.RelativePath == "api/warehouse/warehouses");

            // The friendly id must lead back to the same description object; an id that matches no
            // endpoint gives null.
            Assert.Same(warehouses, config.GetApiDescription(warehouses.GetFriendlyId()));
            Assert.Null(config.GetApiDescription("no-such-id"));
        }
    }
}
