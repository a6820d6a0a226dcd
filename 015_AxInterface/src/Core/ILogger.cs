/*
 * Logging contract with two general Log overloads that take an ELogLevel, plus Debug, Information,
 * Warning and Error shortcuts, each with and without an Exception.
 */
using System;
using AxInterface.Models;

namespace AxInterface.Core
{
    public interface ILogger
    {
        /// <summary>
        /// There is no shortcut for Trace or Critical, so those levels go through Log.
        /// </summary>
        void Log(ELogLevel logLevel, Exception exception, string message);

        void Log(ELogLevel logLevel, string message);

        void LogDebug(Exception exception, string message);

        void LogDebug(string message);

        void LogInformation(Exception exception, string message);

        void LogInformation(string message);

        void LogWarning(Exception exception, string message);

        void LogWarning(string message);

        void LogError(Exception exception, string message);

        void LogError(string message);
    }
}
