/*
 * Hands out one shared log per LogFile, created on first request and named after the enum member.
 */
using System.Collections.Generic;

namespace MUEngine.Implement
{
    /// <summary>
    /// The engine's log channels, one per LogFile.
    /// </summary>
    public static class Logger
    {
        private static readonly Dictionary<LogFile, IMULog> s_files = new Dictionary<LogFile, IMULog>();

        public static IMULog GetFile(LogFile file)
        {
            IMULog log;
            if (!s_files.TryGetValue(file, out log))
            {
                // Kept and reused for every later request of the same channel.
                log = new MULog(file.ToString());
                s_files.Add(file, log);
            }
            return log;
        }
    }
}
