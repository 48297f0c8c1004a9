using System;
using System.Collections.Concurrent;

namespace PelneTix.RalviLio.Core.Facades
{
    /// <summary>
    /// Per-key monitors. Entries are removed on release, so the dictionary only holds keys in use.
    /// </summary>
    public static class Lock
    {
        private static readonly ConcurrentDictionary<string, object> lockObjects = new ConcurrentDictionary<string, object>();

        /// <summary>
        /// Must be paired with ReleaseForKey on the same thread. Monitor.Exit from another thread
        /// throws SynchronizationLockException.
        /// </summary>
        public static bool AcquireForKey(string key)
        {
            // GetOrAdd returns the existing object when the key is present; the new object is then
            // discarded.
            object lockObject = lockObjects.GetOrAdd(key, new object());
            bool lockTaken = false;

            System.Threading.Monitor.Enter(lockObject, ref lockTaken);

            // A holder before us may have removed this object while we waited and a new one may stand for the key: then take that one.
            if (lockObjects.GetOrAdd(key, lockObject) != lockObject)
            {
                System.Threading.Monitor.Exit(lockObject);
                return AcquireForKey(key);
            }

            return lockTaken;
        }

        public static void ReleaseForKey(string key)
        {
            // Does nothing when the key has no entry.
            if (lockObjects.TryGetValue(key, out var lockObject))
            {
                // Removed before the exit, so it cannot take away the entry of the next holder.
                lockObjects.TryRemove(key, out _);
                System.Threading.Monitor.Exit(lockObject);
            }
        }

        /// <summary>
        /// Runs lockedAction while holding the key. The entry is removed afterwards, so waiters on
        /// the old object see the mismatch and requeue.
        /// </summary>
        public static void ByKey(string key, Action lockedAction)
        {
            object lockObject = lockObjects.GetOrAdd(key, new object());

            lock (lockObject)
            {
                // A holder before us may have removed this object while we waited and a new one may stand for the key: then queue on that one.
                if (lockObjects.GetOrAdd(key, lockObject) != lockObject)
                {
                    ByKey(key, lockedAction);
                    return;
                }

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
                // A holder before us may have removed this object while we waited and a new one may stand for the key: then queue on that one.
                if (lockObjects.GetOrAdd(key, lockObject) != lockObject)
                {
                    return ByKey(key, lockedAction);
                }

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
