using System.Linq;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent.ThreadPool
{
    using System;
    using System.Collections.Generic;
    using System.Threading;

    /// <summary>
    /// Thread pool for all the managed Galaxy panels.
    /// All the panel workers (controllers) will share threads in the pool.
    /// The use of thead pool will help in scaling the system up, to have more number of
    /// panels in the system.
    /// </summary>
    public class MyThreadPool
    {
        /// <summary>
        /// max thread that can be created in the thread pool
        /// </summary>
        private static readonly uint MAX_THREADS;

        /// <summary>
        /// all the managed worker threads
        /// </summary>
        private List<WorkerThread> workerThreads;

        /// <summary>
        /// Singleton insance of the threadPool
        /// </summary>
        private static volatile MyThreadPool threadPool;

        /// <summary>
        /// Initializes static members of the MyThreadPool class
        /// </summary>
        static MyThreadPool()
        {
            // The pool is capped at one thread. The try block only assigns 1 again, so the value
            // of 50 in the catch is never reached.
            MAX_THREADS = 1;
            threadPool = null;
            try
            {
                MAX_THREADS = Convert.ToUInt32(1);
            }
            catch
            {
                MAX_THREADS = 50;
            }
        }

        /// <summary>
        /// Initializes a new instance of the MyThreadPool class.
        /// </summary>
        private MyThreadPool()
        {
            this.workerThreads = new List<WorkerThread>();
        }

        /// <summary>
        /// Gets the singleton instance of the ThreadPool.
        /// </summary>
        public static MyThreadPool Instance
        {
            get
            {
                // Not locked, so first access from two threads at once can create two pools.
                if (threadPool == null)
                {
                    threadPool = new MyThreadPool();
                }

                return threadPool;
            }
        }

        /// <summary>
        /// Assigns a new worker to a thread in the pool.
        /// </summary>
        /// <param name="worker">job, a worker thread</param>
        public void AssignThread(GalaxyPanelController worker)
        {
            /* create a new thread and assign */
            var workerThread = this.CreateThread();
            if (workerThread == null)
            {
                // Reached when the pool is full. The new worker is added to the thread that has
                // the fewest workers.
                workerThread = this.GetThreadWithLeastLoad();
                // This reads workerThread before the null check below. With an empty list,
                // GetThreadWithLeastLoad throws first anyway.
                Console.WriteLine("Adding to an existing worker thread " + workerThread.ThreadName);
                if (workerThread == null)
                {
                    return;
                }
            }
            else
            {
                lock (this.workerThreads)
                {
                    this.workerThreads.Add(workerThread);
                }
            }

            workerThread.AddWorker(worker);
        }

        /// <summary>
        /// Removes a given worker from the thread pool
        /// </summary>
        /// <param name="worker">The worker thread</param>
        public void RemoveWorker(GalaxyPanelController worker)
        {
            /* find the thread which has the worker and remove it */
            lock (this.workerThreads)
            {
                for (var i = 0; i < this.workerThreads.Count; i++)
                {
                    // Stops at the first thread that held the worker, since each worker is only in
                    // one thread.
                    if (this.workerThreads[i].RemoveWorker(worker))
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Shuts down the thread pool.
        /// </summary>
        public void ShutDown()
        {
            this.RemoveAllThreads();
        }

        /// <summary>
        /// Creates a new thread
        /// </summary>
        /// <returns>New WorkerThread instance</returns>
        private WorkerThread CreateThread()
        {
            lock (this.workerThreads)
            {
                if (this.workerThreads.Count < MAX_THREADS)
                {
                    var size = this.workerThreads.Count + 1;
                    // The name is the one-based position in the list, for example "1" for the
                    // first thread.
                    return new WorkerThread(size.ToString());            
                }
            }

            return null;
        }

        /// <summary>
        /// Removes all the threads from the thread pool
        /// </summary>
        private void RemoveAllThreads()
        {
            lock (this.workerThreads)
            {
                for (var index = 0; index < this.workerThreads.Count; index++)
                {
                    // This only signals each thread to stop. It does not wait for them, and the
                    // threads stay in the list.
                    this.workerThreads[index].Shutdown();
                }
            }
        }

        /// <summary>
        /// Returns the thread which has least load of workers.
        /// </summary>
        /// <returns>Worker thread with least load</returns>
        private WorkerThread GetThreadWithLeastLoad()
        {
            lock (this.workerThreads)
            {
                // Assumes at least one thread exists. An empty list throws here.
                var min = this.workerThreads[0].Workers.Count;

                var worker = this.workerThreads[0];
                for (var i = 1; i < this.workerThreads.Count; i++)
                {
                    if (this.workerThreads[i].Workers.Count < min)
                    {
                        min = this.workerThreads[i].Workers.Count;
                        worker = this.workerThreads[i];
                    }
                }

                return worker;
            }
        }
    }
}
