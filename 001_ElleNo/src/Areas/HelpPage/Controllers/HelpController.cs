/*
 * Serves the API help pages. Index lists every description the API explorer found. Api shows the
 * one whose friendly id matches, ignoring case, together with the shared samples, or returns 404
 * when none matches.
 */
using System.Web.Http;
using System.Web.Mvc;

namespace ElleNo.Areas.HelpPage.Controllers {
    /// <summary>
    /// The controller that will handle requests for the help page.
    /// </summary>
    public class HelpController : Controller {
        public ActionResult Index() {
            return View(GlobalConfiguration.Configuration.Services.GetApiExplorer().ApiDescriptions);
        }

        public ActionResult Api(string apiId) {
            var config = GlobalConfiguration.Configuration;
            var api = config.GetApiDescription(apiId);
            if (api == null) {
                return HttpNotFound();
            }
            ViewBag.Samples = config.GetSamples();
            return View(api);
        }
    }
}
