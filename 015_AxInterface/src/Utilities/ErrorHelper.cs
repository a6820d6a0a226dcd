/*
 * Builds log text for an exception chain and finds the deepest inner exception. FormatException
 * puts the inner exceptions on a stack so that they print innermost first. Each one becomes an
 * arrow line with its type, its trimmed message and, if it was thrown, its stack trace. The outer
 * exception always comes last, with no trailing newline.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace AxInterface.Utilities
{
    public static class ErrorHelper
    {
        public static string FormatException(Exception exception)
        {
            if (exception == null)
            {
                return string.Empty;
            }

            string message = exception.Message;

            Stack<Exception> exceptions = new Stack<Exception>();
            Exception ex = exception;

            // Pushing from the outside in means the stack yields the innermost first: for A
            // wrapping B wrapping C, the output order is C, then B, then A.
            while (ex.InnerException != null)
            {
                ex = ex.InnerException;
                exceptions.Push(ex);
            }

            StringBuilder result = new StringBuilder();
            foreach (var e in exceptions)
            {
                result.Append("-> ");
                result.Append(e.GetType());

                if (e.Message != null)
                {
                    result.Append(": " + e.Message.TrimEnd());
                }

                StackTrace innerStackTrace = new StackTrace(e, true);
                // An exception that was created but never thrown has no frames, so only its type
                // and message line is written.
                if (innerStackTrace.FrameCount > 0)
                {
                    // Add a new line if there is a stacktrace following the message and type
                    result.AppendLine();
                    result.Append(innerStackTrace.ToString().TrimEnd());
                }
                result.AppendLine();
            }

            result.Append("-> ");
            result.Append(exception.GetType());
            if (message != null && message.Length > 0)
            {
                result.Append(": " + message.TrimEnd());
            }

            StackTrace currentStackTrace = new StackTrace(exception, true);
            if (currentStackTrace.FrameCount > 0)
            {
                // Add a new line if there is a stacktrace following the message and type
                result.AppendLine();
                result.Append(currentStackTrace.ToString().TrimEnd());
            }

            return result.ToString();
        }

        /// <summary>
        /// Expects a non-null exception and follows InnerException recursively; an exception with
        /// no inner exception is returned as itself.
        /// </summary>
        public static Exception GetInnermost(this Exception exception)
        {
            if (exception.InnerException != null)
            {
                return GetInnermost(exception.InnerException);
            }
            return exception;
        }
    }
}
