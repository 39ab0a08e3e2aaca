/*
 * Turns any exception thrown by a Web API action into an ApiError response. The exception is
 * logged as a warning, and its type name and message fill Code and Message. When the exception is
 * a GenericException with a UserMessage, that text becomes UserMessage; otherwise a fixed fallback
 * message is used. The status is 400 for a GenericException that is also a NotFoundException, and
 * 500 otherwise.
 */
using log4net;
using System;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Web.Http.Filters;
using IxneliaDbLib.Exceptions;

namespace ElleNo.Controllers.Api {
    public class ErrorsFilter : ExceptionFilterAttribute {
        public static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override void OnException(HttpActionExecutedContext context) {
            _log.Warn(context.Exception);
            var genericError = context.Exception as GenericException;

            var apiError = new ApiError {
                Code = context.Exception.GetType().Name,
                Message = context.Exception.Message,
                UserMessage = genericError?.UserMessage != null
                    ? genericError.UserMessage
                    : "Wystąpił niespodziewany błąd"
            };

            context.Response = context.Request.CreateResponse(
                GetHttpStatus(genericError),
                apiError
            );
        }

        /// <summary>
        /// Example: a NotFoundException that is a GenericException gives BadRequest. A plain
        /// InvalidOperationException arrives here as null and gives InternalServerError.
        /// </summary>
        private HttpStatusCode GetHttpStatus(GenericException genericException) {
            var httpStatus = HttpStatusCode.InternalServerError;
            if (genericException != null && genericException is NotFoundException) {
                httpStatus = HttpStatusCode.BadRequest;
            }

            return httpStatus;
        }
    }
}
