/*
 * A settable static logger slot, so tests can plug in their own logger and capture messages.
 */
namespace VallaLio.Seed.Logging {
    public interface ILogger {
        void Error(string message, System.Exception ex);
    }

    public static class LoggerFactory {
        public static ILogger MainLogger { get; set; }
    }
}
