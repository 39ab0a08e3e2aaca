/*
 * Error body that ErrorsFilter sends back for a failed API call.
 */
namespace ElleNo.Controllers.Api {
    public class ApiError {
        public string Code { get; set; }
        public string Message { get; set; }
        public string UserMessage { get; set; }
    }
}
