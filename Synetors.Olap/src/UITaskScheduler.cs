#region Using directives

using System.Threading.Tasks;

#endregion // Using directives

namespace Synetors.Olap
{
	/// <summary>
	/// A class used for scheduling tasks on the UI thread
	/// </summary>
	internal class UITaskScheduler
    {
        #region Instance

        /// <summary>
        /// Captured once, so every later caller gets the scheduler of the synchronization context
        /// that was current on the first access, whatever thread it comes from.
        /// </summary>
        private static TaskScheduler _instance;

        /// <summary>
        /// Returns an instance of the <see cref="TaskScheduler"/> class from the current synchronization context
        /// </summary>
        public static TaskScheduler Instance
        {
            get
            {
                // The lock ensures that two threads making the first access cannot capture two
                // different contexts.
                lock (typeof(UITaskScheduler))
                {
                    if (_instance == null)
                        InitializeInstance();
                }

                return _instance;
            }
        }

        [System.Security.SecuritySafeCritical]
        private static void InitializeInstance()
        {
            // This throws if the calling thread has no current synchronization context. The first
            // access must therefore happen on the UI thread.
            _instance = TaskScheduler.FromCurrentSynchronizationContext();
        }
        #endregion // Instance
    }
}
