// Stands in for the program's sign-in (OWIN and ASP.NET Identity, not served here).
// NO PASSWORD IS CHECKED: any HTTP Basic user name that is a number (the id of a row in the
// Users table) signs the request in as that user, with the id as its NameIdentifier claim.
using System;
using System.Net.Http;
using System.Security.Claims;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;

namespace Stubs {
    public class BasicUserIdHandler : DelegatingHandler {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken) {
            var auth = request.Headers.Authorization;
            if (auth != null && auth.Scheme == "Basic" && auth.Parameter != null) {
                string userName;
                try {
                    userName = Encoding.UTF8.GetString(Convert.FromBase64String(auth.Parameter)).Split(':')[0];
                }
                catch (FormatException) {
                    userName = null;
                }
                long id;
                if (long.TryParse(userName, out id)) {
                    var identity = new ClaimsIdentity(new[] {
                        new Claim(ClaimTypes.NameIdentifier, id.ToString()),
                        new Claim(ClaimTypes.Name, id.ToString())
                    }, "Basic");
                    var principal = new ClaimsPrincipal(identity);
                    request.GetRequestContext().Principal = principal;
                }
            }
            return base.SendAsync(request, cancellationToken);
        }
    }
}
