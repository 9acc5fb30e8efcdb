using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Nokia.CareSuite.ConnectionManager.Dialogs
{
    /// <summary>
    /// This module handles all binding and management functions between the
    /// CareSuiteSplashScreenFormBase user control and any code at the application
    /// level. Management includes cross threading functionality between the main
    /// application thread and the CareSuiteSplashScreen thread. Controlling the
    /// thread application state functions that need to be exposed to the main
    /// application thread are also included. The main/user interface thread will
    /// have a reference to an instance of the CareSuiteSplashScreen class. The main
    /// thread will control the following functions in this class:
    ///   -Show: 
    ///       Call this routine when the main routine starts up to launch the splash
    ///       screen. This routine will launch the forms thread.
    ///   -FadeAway:
    ///       This call will result in the CareSuiteSplashScreenFormBase to fade away 
    ///       and close. This function is called from the Fuse main thread. Only access
    ///       call once the SplashScreen is completed loading. If this is called before
    ///       loading is complete the form will hang.
    ///   -Close: 
    ///       This method forces the CareSuiteSplashScreenFormBase to close prematurely.
    ///       If fadeaway is called befor call close. Only one should be used when
    ///       closing the form.
    ///   -ApplicationLoadingStatusMessage: 
    ///       This method updates the CareSuiteSplashScreenFormStatus message on the
    ///       CareSuiteSplashScreenFormBase.
    ///       
    /// Note: There are three events that will sometimes cause Fuse to hang. We
    ///       were properly handle all events associated with shutting down the
    ///       splash screen under all circumstances. There exists a critical race
    ///       condition between the main thread and the SplashScreen thread that
    ///       was encountered during the course of development. Due to the dynamic
    ///       change of operations being carried out in the returns and startup
    ///       environments while loading, this point was difficult to isolate. At this
    ///       point all issues seems to have been resolved. The events are as follows:
    ///         -During load if the Splash Screen gets shutdown prior to
    ///         CareSuiteSplashScreenFormBase loading complete causes a hang.
    ///         -If the main thread tries to update the message before
    ///         CareSuiteSplashScreenFormBase is created causes a hang.
    ///         -Sometimes the CareSuiteSplashScreenFormBase can get closed other then
    ///         by the main thread.
    ///       
    /// </summary>
    public class CareSuiteSplashScreen
    {        
        /// <summary>
        /// Written on the splash thread and read on the main thread. Once it is true, main-thread
        /// calls stop waiting for the form.
        /// </summary>
        private bool m_bIsFormClosing;                
        private CareSuiteSplashForm _splashForm;
        private Thread _runnerThread;        
        private Image m_backGroundImage;
        /// <summary>
        /// Unsignalled until the splash form's handle exists. BeginInvoke and Invoke need that
        /// handle, so main-thread calls wait on this event first.
        /// </summary>
        private ManualResetEvent m_event = new ManualResetEvent(false);
        /// <summary>
        /// Starts signalled, so the first Show passes. Each later Show blocks until the previous
        /// form has closed or its thread has failed.
        /// </summary>
        private AutoResetEvent m_eventAllowedToShowSplash = new AutoResetEvent(true);

        [DllImport("user32.dll")]
        private static extern int SetForegroundWindow(IntPtr hWnd);

        public Image SplashScreenImage
        {
            set
            {
                m_backGroundImage = value;
            }
        }

        /// <summary>
        /// This method will be called from application thread to launch
        /// the CareSuiteSplashScreenFormBase form into it's own thread and control.
        /// </summary>
        public void Show()
        {
            try
            {
                // Blocks until the previous splash form has raised FormClosed.
                m_eventAllowedToShowSplash.WaitOne();

                m_bIsFormClosing = false;
                // Reset so that callers wait for the new form's handle rather than the old one.
                m_event.Reset();

                if (_runnerThread != null && _runnerThread.IsAlive == true)
                {
                    _runnerThread.Abort();
                }

                _runnerThread = new Thread(ShowSplash);
                // A background thread does not keep the process alive after the main thread ends.
                _runnerThread.IsBackground = true;
                _runnerThread.Start();

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// This method is called from the application thread to close the CareSuiteSplashScreenFormBase 
        /// form in a fading manner
        /// </summary>
        public void FadeAway()
        {
            if (m_bIsFormClosing == false)
            {
                m_event.WaitOne();

                // InvokeRequired is false on the splash thread itself, so a call made from there
                // does nothing.
                if (_splashForm.InvokeRequired)
                {
                    _splashForm.BeginInvoke(new MethodInvoker(_splashForm.FadeAway));
                }
            }
        }

        /// <summary>
        /// This method is called from the application thread to close the CareSuiteSplashScreenFormBase 
        /// form because it is time to shutdown. Then form will shutdown like a normal
        /// form.
        /// </summary>
        public void Close()
        {
            // With no runner thread, m_event is never set and WaitOne would block forever.
            if (m_bIsFormClosing == false && _runnerThread != null)
            {
                m_event.WaitOne();

                if (_splashForm.InvokeRequired)
                {
                    _splashForm.BeginInvoke(new MethodInvoker(_splashForm.Close));
                }
            }
        }

        public void KeepOnTop()
        {
            try
            {
                IntPtr hWnd = IntPtr.Zero;

                // The handle is fetched on the splash thread. Called from that thread, hWnd stays
                // zero and nothing happens.
                if (_splashForm.InvokeRequired)
                {
                    hWnd = (IntPtr)_splashForm.Invoke(new CareSuiteSplashScreenFormBase.GetHandleInvoker(_splashForm.GetHandle));
                }

                if (hWnd != IntPtr.Zero)
                {
                    SetForegroundWindow(hWnd);
                }
            }
            catch 
            {
            }
        }
        
        /// <summary>
        /// Matches SplashScreenMessage so that the update can be marshalled with BeginInvoke.
        /// </summary>
        public delegate void SplashScreenMessageDelegate(string strMessage);
        /// <summary>
        /// This method is a main thread callable method to update the status
        /// message on the CareSuiteSplashScreenFormBase.
        /// </summary>
        /// <param name="strMessage"></param>
        public void ApplicationLoadingStatusMessage(string strMessage)
        {
            try
            {
                if (m_bIsFormClosing == false)
                {
                    m_event.WaitOne();

                    if (_splashForm != null)
                    {
                        Trace.WriteLine("_splashForm.SplashScreenMessage: BeginInvoke");
                        // BeginInvoke returns without waiting for the label to update.
                        _splashForm.BeginInvoke(new SplashScreenMessageDelegate(_splashForm.SplashScreenMessage), strMessage);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// This method is called from the running thread to show the form
        /// </summary>
        private void ShowSplash()
        {
            // Runs on the runner thread. ShowDialog pumps that thread's messages until the form
            // closes.
            try
            {
                _splashForm = new CareSuiteSplashForm();
                _splashForm.FormClosing += OnFormClosing;
                _splashForm.FormClosed += OnFormClosed;                
                _splashForm.BackgroundImage = m_backGroundImage;
                // Subscribed before ShowDialog creates the handle, otherwise the event would be
                // missed and m_event never set.
                _splashForm.HandleCreated += OnHandleCreated;
                _splashForm.TopMost = true;
                _splashForm.ShowDialog();
            }
            catch (Exception)
            {
                // Releases every waiter: the flag stops new waits, m_event frees blocked callers,
                // and the show gate lets a later Show proceed.
                m_bIsFormClosing = true;
                m_event.Set();
                m_eventAllowedToShowSplash.Set();
                if (_splashForm != null && _splashForm.IsHandleCreated)
                {
                    _splashForm.Invoke(new MethodInvoker(_splashForm.Close));
                }
            }
        }

        private void OnHandleCreated(object sender, EventArgs e)
        {
            m_event.Set();
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // Set before the handle is destroyed, so later main-thread calls skip waiting on it.
            m_bIsFormClosing = true;
        }

        private void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            // Allows the next Show to start a new form.
            m_eventAllowedToShowSplash.Set();
        }

    } // Class
}
