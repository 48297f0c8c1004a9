using System;
using System.Collections.Concurrent;

namespace PelneTix.RalviLio.Core.Facades
{
    public static class Lock
    {
        private static readonly ConcurrentDictionary<string, object> lockObjects = new ConcurrentDictionary<string, object>();

        public static bool AcquireForKey(string key)
        {
            object lockObject = lockObjects.GetOrAdd(key, new object());
            bool lockTaken = false;

            System.Threading.Monitor.Enter(lockObject, ref lockTaken);

            return lockTaken;
        }

        public static void ReleaseForKey(string key)
        {
            if (lockObjects.TryGetValue(key, out var lockObject))
            {
                System.Threading.Monitor.Exit(lockObject);
                lockObjects.TryRemove(key, out _);
            }
        }

        public static void ByKey(string key, Action lockedAction)
        {
            object lockObject = lockObjects.GetOrAdd(key, new object());

            lock (lockObject)
            {
                try
                {
                    lockedAction();
                }
                finally
                {
                    // Remove the lock object
                    lockObjects.TryRemove(key, out _);
                }
            }
        }

        public static T ByKey<T>(string key, Func<T> lockedAction)
        {
            object lockObject = lockObjects.GetOrAdd(key, new object());

            lock (lockObject)
            {
                try
                {
                    return lockedAction();
                }
                finally
                {
                    // Remove the lock object
                    lockObjects.TryRemove(key, out _);
                }
            }
        }
    }
}
