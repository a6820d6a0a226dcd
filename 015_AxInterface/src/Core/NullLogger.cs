/*
 * Logger that discards every entry and ignores its base path.
 */
namespace AxInterface.Core
{
    internal class NullLogger : LoggerBase
    {
        public NullLogger(string basePath) { }

        public override void Log(ELogLevel logLevel, System.Exception exception, string message)
        { }
    }
}
