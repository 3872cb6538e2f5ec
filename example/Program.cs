// Does what MVC does when an AJAX action throws.
using System;
using System.Web;
using System.Web.Mvc;
using VallaLio.Seed.Diagnostics;
using VallaLio.Seed.ExceptionHandling;

public class Program {
    static void Main(string[] args) {
        // The query string sets X-Requested-With, marking the request as AJAX; args[0] becomes the
        // exception message.
        Fail(new HttpContextWrapper(new HttpContext(new HttpRequest("", "http://localhost/", "X-Requested-With=XMLHttpRequest"), new HttpResponse(Console.Out))), new AppException(args[0]));
    }

    public static ExceptionContext Fail(HttpContextBase http, Exception ex) {
        var context = new ExceptionContext { HttpContext = http, Exception = ex };
        // The handler fills Result and ExceptionHandled; executing Result afterwards writes the
        // status and body to the response.
        new ThrowJsonException().OnException(context);
        context.Result.ExecuteResult(context);
        return context;
    }
}
