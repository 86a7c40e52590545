/*
 * Writes the error, context and round-trip local timestamp to standard error.
 */
using System;

namespace Helpers
{
    public static class Logger
    {
        public static void LogError(Exception ex, string context = null)
        {
            Console.Error.WriteLine($"{DateTime.Now:O} ERROR {context}: {ex}");
        }
    }
}
