namespace Synetors.Olap
{
    using System.Threading;
    using System.Security;
    using System.Threading.Tasks;

    // Summary:
    //     Represents an object that can schedule units of work to run on the UI Thread.
    internal class UITaskScheduler
    {
        /// <summary>
        /// Cached for the process lifetime; later calls from any thread reuse the scheduler
        /// captured on the first call.
        /// </summary>
        private static TaskScheduler _instance;

        //************************************************
        // Summary:
        //     Gets the current UI Thread's Task Scheduler.
        // Returns:
        //     A reference to the Task Scheduler.
        //************************************************
        public static TaskScheduler Instance
        {
            get
            {
                // The lock makes concurrent first calls create the scheduler only once.
                lock (typeof(UITaskScheduler))
                {
                    if (UITaskScheduler._instance == null)
                    {
                        UITaskScheduler.InitializeInstance();
                    }
                }
                return UITaskScheduler._instance;
            }
        }

        //******************
        // Summary:
        //     Initializes the UITaskScheduler.Instance property..
        //******************
        [SecuritySafeCritical]
        static void InitializeInstance()
        {
            // FromCurrentSynchronizationContext throws if the calling thread has no
            // synchronization context, so the first call must come from the UI thread.
            UITaskScheduler._instance = TaskScheduler.FromCurrentSynchronizationContext();
        }
    }
}
