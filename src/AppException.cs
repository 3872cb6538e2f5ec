/*
 * Exception carrying only a message; the tests expect AJAX handling to report it as JSON.
 */
namespace VallaLio.Seed.ExceptionHandling {
    public class AppException : System.Exception {
        public AppException(string message) : base(message) {
        }
    }
}
