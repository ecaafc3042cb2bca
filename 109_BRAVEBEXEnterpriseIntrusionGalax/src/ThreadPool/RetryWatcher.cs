/*
 * Keeps one pending response timeout per panel controller, held as a CancellationTokenSource in a
 * shared static map. AddForResponse cancels any earlier timeout for the controller, stores a fresh
 * source and starts a 10-second delay. If nothing cancels it first, timer_ElapsedCmdTimeout either
 * resends the controller's current message or moves the controller on to its next job.
 * RemoveFromResponse and ResendLast cancel the pending timeout, and ResendLast then sends the
 * current message again at once.
 */
namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent.ThreadPool
{
    using System;
    using System.Collections.Concurrent;
    using System.Threading;
    using System.Threading.Tasks;

    internal class RetryWatcher
    {
        private static readonly RetryWatcher _instance = new RetryWatcher();
        /// <summary>
        /// Keyed by controller; a cancelled source stays in the map until the next AddItemToList
        /// for that controller replaces it.
        /// </summary>
        private static readonly ConcurrentDictionary<GalaxyPanelController, CancellationTokenSource> _list = new ConcurrentDictionary<GalaxyPanelController, CancellationTokenSource>();
        private static readonly ReaderWriterLockSlim _lockForlist = new ReaderWriterLockSlim();

        public static void AddItemToList(GalaxyPanelController tcpClient, CancellationTokenSource retryTokenSource)
        {
            _lockForlist.EnterWriteLock();
            try
            {
                _list[tcpClient] = retryTokenSource;
            }
            catch (Exception)
            {

            }
            finally
            {
                _lockForlist.ExitWriteLock();

            }
        }

        public static void RemoveItemfromList(GalaxyPanelController tcpClient)
        {
            _lockForlist.EnterReadLock();
            try
            {
                CancellationTokenSource retryTokenSource;
                if (_list.TryGetValue(tcpClient, out retryTokenSource))
                {
                    if (retryTokenSource != null && !retryTokenSource.IsCancellationRequested)
                    {
                        retryTokenSource.Cancel();
                        retryTokenSource.Token.WaitHandle.WaitOne();
                        retryTokenSource.Dispose();
                    }
                }
            }
            catch (ObjectDisposedException)
            {

            }
            catch (Exception)
            {

            }
            finally
            {
                _lockForlist.ExitReadLock();
            }
        }

        private RetryWatcher()
        {

        }

        public static RetryWatcher Instance()
        {
            return _instance;
        }

        public static void AddForResponse(GalaxyPanelController tcpClient)
        {
            RemoveItemfromList(tcpClient);
            CancellationTokenSource retryTokenSource = new CancellationTokenSource();
            AddItemToList(tcpClient, retryTokenSource);
            if (!retryTokenSource.IsCancellationRequested)
            {
                // Passing the token to ContinueWith means a cancel within the 10000 ms skips the
                // continuation as well as ending the delay, so only an unanswered message reaches
                // the timeout handler.
                Task.Delay(10000, retryTokenSource.Token).ContinueWith(timer_ElapsedCmdTimeout, tcpClient, retryTokenSource.Token);
            }
        }

        public static void RemoveFromResponse(GalaxyPanelController tcpClient)
        {
            RemoveItemfromList(tcpClient);
        }

        private static void timer_ElapsedCmdTimeout(Task t, object objectStateInfo)
        {
            try
            {
                var tcpClient = (GalaxyPanelController)objectStateInfo;
                // With retries left, the same message is sent again; at zero the controller drops
                // it and takes its next queued job.
                if (tcpClient.CurrentGalaxyMessage.RetryCount > 0)
                {
                    tcpClient.SendMessage(tcpClient.CurrentGalaxyMessage);
                }
                else
                {
                    tcpClient.ProcessNextJob();
                }
            }
            catch (Exception ex)
            {
                String.Format(System.Globalization.CultureInfo.CurrentCulture, "Receiver.timer_Elapsed got exception as {0} ", ex.Message);
            }
        }

        public static void ResendLast(GalaxyPanelController client)
        {
            // Cancelling first keeps the old timeout from firing on top of this resend.
            RemoveFromResponse(client);
            client.SendMessage(client.CurrentGalaxyMessage);
        }
    }
}
