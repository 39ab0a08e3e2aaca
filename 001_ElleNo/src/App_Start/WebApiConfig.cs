/*
 * Registers attribute routes, the ErrorsFilter for every action, and BasicUserIdHandler, which
 * reads each request's Basic user id.
 */
using System.Web.Http;
using ElleNo.Controllers.Api;
using Stubs;

namespace ElleNo {
    public static class WebApiConfig {
        public static void Register(HttpConfiguration config) {
            config.MapHttpAttributeRoutes();
            config.Filters.Add(new ErrorsFilter());
            config.MessageHandlers.Add(new BasicUserIdHandler());
        }
    }
}
