using System;
using System.Windows.Forms;
using System.Threading;
using Microsoft.Win32;
using System.Diagnostics;
using System.Globalization;


namespace BRAVEBEX.Enterprise.Server.SystemTimeChangeEvents
{
    /// <summary>
    /// Hidden window that is used for detecting when the system time was changed.
    /// </summary>
    public class SystemTimeChangeEvents : Form
    {
        public delegate void TimeChangedDelegate();
        public static event TimeChangedDelegate SystemClockChanged;

        private TimerTask _wakeupTimer = null;
        private bool _clockChanged = false;
        private System.ComponentModel.IContainer components = null;


        public SystemTimeChangeEvents()
        {
            InitializeComponent();
        }


        private void HiddenForm_Load(object sender, EventArgs e)
        {
            Microsoft.Win32.SystemEvents.TimeChanged += new EventHandler(SystemEventsTimeChanged);
        }


        private void HiddenFormFormClosing(object sender, FormClosingEventArgs e)
        {
            // A new delegate instance still removes the handler, because delegates compare equal
            // by target and method. Without this, the static event keeps the form reachable.
            Microsoft.Win32.SystemEvents.TimeChanged -= new EventHandler(SystemEventsTimeChanged);
        }


        private void SystemEventsTimeChanged(object sender, EventArgs e)
        {
            Trace.WriteLine("System Time Changed as " + DateTime.Now.ToLongTimeString());

            // Only the first change in a burst starts a timer. Later changes are ignored until
            // WaitCompleted clears the flag. For example, changes at 10:00:00.0 and 10:00:01.5
            // produce one notification at about 10:00:02.0.
            if (!_clockChanged)
            {
                _clockChanged = true;

                _wakeupTimer = new TimerTask(2000);
                _wakeupTimer.Name = " clock change timer " + DateTime.Now.ToString() + "::" + DateTime.Now.Millisecond.ToString();

                // A TimerInfo is passed so that TimerCallback has somewhere to record a
                // cancellation. The wrapped state itself is not used.
                TimerInfo state = new TimerInfo(null);
                _wakeupTimer.Start(WaitCompleted, state);
            }
        }


        /// <summary>
        /// This runs on a thread pool thread rather than the form's thread, so SystemClockChanged
        /// subscribers are called on that thread.
        /// </summary>
        private void WaitCompleted(Object state)
        {
            // The reference is dropped whether the wait timed out or was cancelled. Each burst
            // creates a new TimerTask.
            _wakeupTimer = null;

            if (((TimerInfo)state).Cancellation)
                return;

            if (SystemClockChanged != null)
                SystemClockChanged.Invoke();

            // The flag is cleared only after the subscribers return, so a clock change raised
            // while they run is also ignored.
            _clockChanged = false;
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        ///<summary>
        ///Add initialization code for the HiddenForm.
        ///</summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(0, 0);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "HiddenForm";
            this.Text = "HiddenForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.Load += new System.EventHandler(this.HiddenForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HiddenFormFormClosing);
            this.ResumeLayout(false);
        }
    }


    /// <summary>
    /// Implement the class that represents a variable wait timer.
    /// </summary>
    /// <Remarks>
    /// The timer implementation is based on the wait threads in the threadpool and sets an event after a specific
    /// interval expires.
    /// </Remarks>
    public class TimerTask : Task, IDisposable
    {
        #region Private data members

        private ManualResetEvent _exitEvent = null;
        private long _waitTime;
        private bool _startFlag = false;
        private bool _disposed = false;
        private string _name;
        #endregion Private data members


        #region Constructors and destructor

        /// <summary>
        /// Constructor for the wait timer.
        /// </summary>
        /// <param name="invokeTime">
        /// A number of milliseconds between 0 (zero), which requests immediate
        /// invocation of the delegate after exit of the method where the timer was started, and
        /// (2^31)–2, which specifies an interval equivalent to approximately 24.9 days.
        /// Specify Timeout.Infinite to prevent execution.
        /// </param>
        public TimerTask(long invokeTime)
        {
            // The wait is in milliseconds. 0 fires at once, and Timeout.Infinite fires only when
            // Abort is called.
            _waitTime = invokeTime;
            _exitEvent = new ManualResetEvent(false);
            _taskFinishCallback = null;
            _name = "unknown";
        }

        #endregion

        #region Public properties
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }


        #endregion Public properties


        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion IDisposable Members


        #region Public methods

        /// <summary>
        /// Starts the thread that listens for time expiry on the wait timer.
        /// </summary>
        /// <param name="callback">
        /// Reference to the delegate specified.
        /// </param>
        /// <param name="state">
        /// An object that contains information that the delegate receives.
        /// This may be null.
        /// </param>
        public override void Start(FinishNotify callback, object state)
        {
            //  Prevent spawning multiple timer routines for this object.
            try
            {
                // A TimerTask starts at most once. The flag is never cleared, so later Start calls
                // return without registering.
                if (_startFlag)
                    return;

                _startFlag = true;

                _taskFinishCallback = callback;

                //  Register the wait for this object.
                ThreadPool.RegisterWaitForSingleObject(
                    _exitEvent,					        //  The WaitHandle to be registered. 
                    new WaitOrTimerCallback(TimerCallback),  //  The TimerCallback delegate representing the method to call when the WaitHandle is signaled.
                    state,							        //  An object containing information to be passed to the TimerCallback delegate.
                    _waitTime,						        //  The time-out in milliseconds. 
                    true							        //  TimerCallback is only called once.
                );
            }
            catch (ArgumentOutOfRangeException e)
            {
                Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Start exception as {0}", e.ToString()));
                throw;
            }
        }


        /// <summary>
        /// Stops the thread that is waiting for the timer to expire.
        /// </summary>
        public override void Abort()
        {
            // After Dispose the event is closed and null, so Abort does nothing.
            if (_disposed)
                return;

            // Once the single registered wait has fired, setting the event has no further effect.
            if (_exitEvent != null)
                _exitEvent.Set();
        }
        #endregion Public methods


        #region Protected Methods

        protected void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (_exitEvent != null)
                {
                    _exitEvent.Close();
                    _exitEvent = null;
                }
            }
            // Dispose can be called repeatedly. Only the first call closes the event.
            _disposed = true;
        }
        #endregion Protected Methods


        #region Private Methods

        /// <summary>
        /// Handles the callback on timers posted to the timer threads.
        /// </summary>
        /// <param name="state">
        /// The state object passed in as an argument to the Start method.
        /// </param>
        /// <param name="timeout">
        /// If this is true, the method was called because of a timeout. If it is false
        /// the method was called because the RegisteredWaitHandle was signalled or unregistered.
        /// </param>
        /// <remarks>
        /// This method is guaranteed to only be called once.
        /// </remarks>
        private void TimerCallback(Object state, bool timeout)
        {
            // timeout is true when the interval elapsed and false when Abort set the event. A
            // cancellation is recorded only when the state's type is exactly TimerInfo. With any
            // other state, an abort calls nothing.
            if (timeout)
            {
                if (_taskFinishCallback != null)
                    _taskFinishCallback.Invoke(state);
            }
            else if (state != null && (state.GetType() == typeof(TimerInfo)))
            {
                ((TimerInfo)state).Cancellation = true;
                if (_taskFinishCallback != null)
                    _taskFinishCallback.Invoke(state);
            }
        }
        #endregion
    }


    /// <summary>
    /// Class definition for the state passed to wait timer callback functions.
    /// </summary>
    public class TimerInfo
    {
        private object _stateInfo;
        private bool _cancelFlag = false;

        public TimerInfo(object state)
        {
            _stateInfo = state;
        }

        public object StateInformation
        {
            get { return _stateInfo; }
        }

        public bool Cancellation
        {
            get { return _cancelFlag; }
            set { _cancelFlag = value; }
        }
    }


    public abstract class Task
    {
        public delegate void FinishNotify(object state);
        /// <summary>
        /// The field is internal so that the Start override can store the callback it is given.
        /// </summary>
        internal FinishNotify _taskFinishCallback;

        public abstract void Start(FinishNotify callback, object state);

        public abstract void Abort();
    }
}
