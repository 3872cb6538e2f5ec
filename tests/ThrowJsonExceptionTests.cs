/*
 * Drives the handler through Program.Fail with a real HttpContext writing to a StringWriter and
 * the test class registered as logger, then compares the handled flag, status, body and logged
 * message joined as one string.
 */
using System;
using System.Web;
using VallaLio.Seed.ExceptionHandling;
using VallaLio.Seed.Logging;
using Xunit;

public class ThrowJsonExceptionTests : ILogger {
    /// <summary>
    /// Last logged message; it is null, so empty in the joined string, when nothing was logged.
    /// </summary>
    string logged;

    void ILogger.Error(string message, Exception ex) => logged = message;

    class Debugging : HttpContextWrapper {
        public Debugging(HttpContext http) : base(http) {
        }

        public override bool IsDebuggingEnabled => true;
    }

    string Fail(Exception ex, string query = "X-Requested-With=XMLHttpRequest", bool debug = false) {
        var http = new HttpContext(new HttpRequest("", "http://localhost/", query), new HttpResponse(new System.IO.StringWriter()));
        LoggerFactory.MainLogger = this;
        return Program.Fail(debug ? new Debugging(http) : new HttpContextWrapper(http), ex).ExceptionHandled + " " + http.Response.StatusCode + http.Response.Output + logged;
    }

    [Fact]
    public void Ajax() {
        Assert.Equal("True 400{\"ex\":\"VallaLio.Seed.ExceptionHandling.AppException\",\"msg\":\"x\",\"stack\":null}x", Fail(new AppException("x")));
        Assert.Matches("Se presentó.*System.Exception: x", Fail(new Exception("x"), debug: true));
    }

    [Fact]
    public void Page() {
        // An empty query means a non-AJAX request: unhandled, status 200, and nothing written or
        // logged.
        Assert.Equal("False 200", Fail(new AppException("x"), ""));
    }
}
