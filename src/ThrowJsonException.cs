/*
 * An MVC exception filter that handles failures only for AJAX requests. It marks the exception
 * handled, sets status 400, logs the message and returns JSON holding the exception type, a
 * message and, when debugging is enabled, the stack trace.
 */
using System.Web.Mvc;

using VallaLio.Seed.ExceptionHandling;
using VallaLio.Seed.Logging;

namespace VallaLio.Seed.Diagnostics {
    public class ThrowJsonException : FilterAttribute, IExceptionFilter {
        public void OnException(ExceptionContext filterContext) {

            // Non-AJAX requests return without setting ExceptionHandled, so other error handling
            // still processes them.
            if (filterContext.RequestContext.HttpContext.Request.IsAjaxRequest() == false) {
                return;
            }
            filterContext.ExceptionHandled = true;

            var ex = filterContext.Exception;

            filterContext.RequestContext.HttpContext.Response.StatusCode = 400;

            Logg(filterContext);

            // Only AppException messages reach the client, and any other exception gets the
            // default text. AllowGet lets GET requests receive this JSON.
            filterContext.Result = new JsonResult() {
                Data = new {
                    ex = ex.GetType().ToString(),
                    msg = ex is AppException ? ex.Message : GetDefaultErrorMessage(),
                    stack = filterContext.RequestContext.HttpContext.IsDebuggingEnabled ? ex.ToString() : null
                },
                JsonRequestBehavior = JsonRequestBehavior.AllowGet
            };
        }

        protected virtual void Logg(ExceptionContext filterContext) {
            // Logging is skipped when no main logger is set.
            if (LoggerFactory.MainLogger == null) return;
            LoggerFactory.MainLogger.Error(filterContext.Exception.Message, null);
        }

        /// <summary>
        /// Subclasses can override this to change the generic message.
        /// </summary>
        protected virtual string GetDefaultErrorMessage() {
            return "Se presentó una condición de falla. Por favor, reintente y si se repite el inconveniente comuníquelo al soporte técnico del sistema.";
        }
    }
}
