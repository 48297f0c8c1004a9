/*
 * Times named tasks and the gaps between successive marks, writing each result through Log.Info
 * with "profiler" as the message and the timing text as data, only while Config.UseProfiler is on.
 * Start times live in a static dictionary shared by all callers, so StartTask and StopTask must
 * use the same name.
 */
using System;
using System.Collections.Concurrent;

namespace PelneTix.RalviLio.Core.Facades
{
    public static class Profiler
    {
        private static ConcurrentDictionary<string, DateTime> Tasks = new ConcurrentDictionary<string, DateTime>();

        private static DateTime? CurrentMark;

        public static void StartTask(string name, bool logStart = false)
        {
            if (Config.UseProfiler)
            {
                // Starting a name that is already running overwrites its start time.
                Tasks[name] = DateTime.UtcNow;

                if (logStart)
                {
                    Log.Info("profiler", name + " : STARTED");
                }
            }
        }

        public static void StopTask(string name, bool logTimeTaken = true)
        {
            if (Config.UseProfiler)
            {
                // Stopping a name that was never started, or was already stopped, logs nothing.
                if (Tasks.TryRemove(name, out var started))
                {
                    if (logTimeTaken)
                    {
                        Log.Info("profiler", name + " : " + (DateTime.UtcNow - started).TotalMilliseconds + "ms");
                    }
                }
            }
        }

        public static void Mark(string message)
        {
            if (Config.UseProfiler)
            {
                // The first mark after startup or ResetMark has nothing to measure from, so only
                // the message is logged.
                if (CurrentMark.HasValue)
                {
                    Log.Info("profiler", message + " : " + (DateTime.UtcNow - CurrentMark.Value).TotalMilliseconds + "ms");
                }
                else
                {
                    Log.Info("profiler", message);
                }

                CurrentMark = DateTime.UtcNow;
            }
        }

        public static void ResetMark()
        {
            CurrentMark = null;
        }
    }
}
