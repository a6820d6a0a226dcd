/*
 * Funnels every ILogger overload into the single abstract Log, so a subclass only has to implement
 * that one method. Message-only overloads pass a null exception to the matching level overload.
 * Those level overloads are virtual, so overriding one level also changes its message-only
 * variant.
 */
using System;

namespace AxInterface.Core
{
    internal abstract class LoggerBase : ILogger
    {
        public abstract void Log(ELogLevel logLevel, Exception exception, string message);

        public void Log(ELogLevel logLevel, string message)
        {
            Log(logLevel, null, message);
        }

        public virtual void LogDebug(Exception exception, string message)
        {
            Log(ELogLevel.Debug, exception, message);
        }

        public void LogDebug(string message)
        {
            LogDebug(null, message);
        }

        public virtual void LogInformation(Exception exception, string message)
        {
            Log(ELogLevel.Information, exception, message);
        }

        public void LogInformation(string message)
        {
            LogInformation(null, message);
        }

        public virtual void LogWarning(Exception exception, string message)
        {
            Log(ELogLevel.Warning, exception, message);
        }

        public void LogWarning(string message)
        {
            LogWarning(null, message);
        }

        public virtual void LogError(Exception exception, string message)
        {
            Log(ELogLevel.Error, exception, message);
        }

        public void LogError(string message)
        {
            LogError(null, message);
        }
    }
}
