/*
 * Runs the application as a single instance. The first process reserves an instance token, shows
 * the splash screen, builds the UI and the FuseController, writes the main window handle to a
 * named shared-memory block and runs the message loop. A later process skips all of that: it waits
 * while the named "FuseUiIsStarting" event still exists, then reads the handle back and brings
 * that window forward. Errors go through FuseController.ExceptionService once Main has assigned
 * it, and exit paths dispose the shared FuseController.
 */
using System;
using System.Threading;
using System.IO;
using Nokia.CareSuite.ConnectionManager.Patterns;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Windows.Forms;

namespace Nokia.CareSuite.ConnectionManager
{
    static class ConnectionManager
    {
        #region ---Native Methods---
        /// <summary>
        /// Win32 window calls used by SwitchToCurrentInstance to bring an existing window forward.
        /// </summary>
        private static class NativeMethods
        {
            #region Fields

            [DllImport("user32.dll")]
            internal static extern int ShowWindowAsync(IntPtr hWnd, int nCmdShow);
            [DllImport("user32.dll")]
            internal static extern int SetForegroundWindow(IntPtr hWnd);
            [DllImport("user32.dll")]
            internal static extern int IsIconic(IntPtr hWnd);

            /// <summary>
            /// nCmdShow values for ShowWindowAsync: 9 restores a minimized window to its earlier
            /// size and position, and 1 shows it in its normal state.
            /// </summary>
            internal const int SW_RESTORE = 9;
            internal const int SW_SHOWNORMAL = 1;

            #endregion
        }
        #endregion
        #region ---Field/Properties--

        /// <summary>
        /// Instance key passed to ReserveApplicationInstance, taken from the assembly's file name
        /// without its extension.
        /// </summary>
        public static string ApplicationID = Path.GetFileNameWithoutExtension(typeof(ConnectionManager).Assembly.Location);
        /// <summary>
        /// Kernel event name shared between processes: the starting instance holds the event open
        /// during startup, and later instances poll for it.
        /// </summary>
        public static string fuseUiStartingEventName = "FuseUiIsStarting";
        static FuseController s_fuseController;
        private static ConnectionManagerExceptionService s_ExceptionService = new Nokia.CareSuite.ConnectionManager.ConnectionManagerExceptionService();

        private static ConnectionManagerExceptionService ExceptionService
        {
            get
            {
                return s_ExceptionService;
            }
        }

        #endregion
        #region ---Methods---
        /// <summary>
        /// Until Main assigns FuseController.ExceptionService, the exception is rethrown instead of
        /// logged, so a failure reported from Main's catch block before that point propagates out
        /// of Main.
        /// </summary>
        private static void ReportException(Exception exceptionToReport, bool showToUser)
        {
            if (FuseController.ExceptionService != null)
            {
                FuseController.ExceptionService.ReportException("Nokia.ConnectionManager.ConnectionManager", exceptionToReport, showToUser);
                System.Diagnostics.Trace.WriteLine("Exception from Nokia.ConnectionManager.ConnectionManager: " + exceptionToReport.ToString());
            }
            else
            {
                throw exceptionToReport;
            }
        }
        #endregion
        #region ---Events---
        /// <summary>
        /// The method that executes when the program is started. This creates the
        /// ConnectionManagerUI which starts fuse and launches the cares suite
        /// user interface.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                string cmdLine = "";
                if (args.Length > 0)
                {
                    cmdLine = args[0];
                }

                Microsoft.Win32.SystemEvents.SessionEnded += OnSessionEnded;
                System.Windows.Forms.Application.ApplicationExit += OnApplicationExit;
                // CatchException sends UI-thread exceptions to the ThreadException handler on the
                // next line; WinForms requires this mode to be set before any control is created.
                System.Windows.Forms.Application.SetUnhandledExceptionMode(System.Windows.Forms.UnhandledExceptionMode.CatchException);
                System.Windows.Forms.Application.ThreadException += ExceptionService.ThreadExceptionHandler;
                System.Windows.Forms.Application.EnableVisualStyles();
                System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);

                // A null token means another process already holds the reservation. The token is
                // released only after the message loop returns.
                ApplicationInstanceChecker.ApplicationInstanceReservationToken appToken = ApplicationInstanceChecker.ReserveApplicationInstance(ApplicationID);

                if (appToken != null)
                {
                    //--Splash--
                    m_Splash.SplashScreenImage = ConnectionManagerUI.DrawCopyrights(ConnectionManagerResources.SplashScreenBackgroundImage);
                    m_Splash.Show();
                    m_Splash.ApplicationLoadingStatusMessage(ConnectionManagerResources.InitializingMessage_InitializingUserInterface);

                    // While this handle stays open, the named event exists, and other instances
                    // that poll it know startup is still in progress.
                    EventWaitHandle myFuseUiStartingEvent = new EventWaitHandle(true, EventResetMode.ManualReset, fuseUiStartingEventName);

                    // Set before the FuseController is created, so errors raised during Fuse
                    // startup are logged rather than rethrown.
                    FuseController.ExceptionService = ExceptionService;

                    // Create the connection manager UI
                    ConnectionManagerUI connectionManagerUI = new ConnectionManagerUI();

                    // Initialize fuse
                    s_fuseController = new FuseController();
                    s_fuseController.InitializeFuseController(cmdLine);
                    connectionManagerUI.fuseController = s_fuseController;
                    
                    //--Splash--
                    connectionManagerUI.Shown += OnConnectionManagerUIShown;
                    // The lock serialises access to the shared-memory block with the read in
                    // SwitchToCurrentInstance.
                    lock (_lockObject)
                    {
                        // The 8-byte block in the per-session Local namespace is large enough for
                        // a window handle in both 32-bit and 64-bit processes.
                        _sharedMemoryFile = MemoryMappedFile.CreateFile("Local\\sharedMemoryConnectionManagerUI", MemoryMappedFile.FileAccessModifier.ReadWrite, 8);
                    }
                    // Reading Handle forces the window handle to be created, so a real value is
                    // published before the UI is initialised.
                    IntPtr ptrCMUI = connectionManagerUI.Handle;
                    try
                    {
                        _sharedMemoryFile.WriteHandleToFile(ptrCMUI);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("An error occurred while attempting to write the main window handle to shared memory.", ex);
                    }

                    // Inititialize the UI
                    connectionManagerUI.InitializeConnectionManagerUI(cmdLine);

                    // Closing the event lets a waiting second instance stop polling and switch to
                    // this window.
                    myFuseUiStartingEvent.Close();
                    System.Windows.Forms.Application.Run(connectionManagerUI);
                    appToken.Release();
                }
                else
                {
                    // This prevents the application being started when the connection manager is already running
                    // and fuse ui has not been fully initialized, e.g. User is in splash screen, started CM process again
                    // hangs for 3 seconds at least.
                    try
                    {
                        // 30000 ms in 100 ms steps gives at most 300 polls, about 30 seconds.
                        // OpenExisting throws once the event no longer exists, and the empty catch
                        // turns that into an early exit from the loop.
                        int iWait = 30000;
                        while (iWait > 0)
                        {
                            EventWaitHandle myFuseUiStartingEvent = EventWaitHandle.OpenExisting(fuseUiStartingEventName);
                            myFuseUiStartingEvent.Close();
                            System.Threading.Thread.Sleep(100);
                            iWait -= 100;
                        }
                    }
                    catch (System.Exception) { }

                    //--Splash--                    
                    SwitchToCurrentInstance();
                }
            }
            catch (Exception fatalError)
            {
                // The splash is top-most, so it is closed before the fatal error is reported to
                // the user.
                m_Splash.Close();
                ReportException(new Exception("An error occured while attempting to start the Connection Manager. The application is unable to start.", fatalError), true);
                if (s_fuseController != null)
                {
                    s_fuseController.Dispose();
                }
                System.Windows.Forms.Application.Exit();
            }
        }

        /// <summary>
        /// This function will switch from this instance of the
        /// application window to the one that was previous running.
        /// </summary>
        private static void SwitchToCurrentInstance()
        {
            try
            {
                IntPtr hWnd = IntPtr.Zero;
                lock (_lockObject)
                {
                    // Reads the handle written by the first instance. A zero handle leaves every
                    // window untouched.
                    hWnd = MemoryMappedFile.ReadHandleFromFile("Local\\sharedMemoryConnectionManagerUI");
                }

                if (hWnd != IntPtr.Zero)
                {
                    // A minimized window is shown with SW_SHOWNORMAL only. Otherwise the window is
                    // restored and also made the foreground window.
                    if (NativeMethods.IsIconic(hWnd) != 0)
                    {
                        NativeMethods.ShowWindowAsync(hWnd, NativeMethods.SW_SHOWNORMAL);
                    }
                    else
                    {
                        NativeMethods.ShowWindowAsync(hWnd, NativeMethods.SW_RESTORE);
                        NativeMethods.SetForegroundWindow(hWnd);
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("An error occurred while attempting to switch to current instance of the application.", e);
            }
        }

        /// <summary>
        /// This will fade the form away when the connection manager UI is
        /// shown.
        /// </summary>
        /// <param name="sender">the object that called the event</param>
        /// <param name="e">event arguments</param>
        private static void OnConnectionManagerUIShown(object sender, EventArgs e)
        {
            // The sender is the shown main form. Activating and refreshing it before the splash
            // fades keeps it painted underneath.
            Form firstForm = sender as Form;
            if (firstForm != null)
            {
                firstForm.Activate();
                firstForm.Refresh();
            }
            // KeepOnTop raises the splash above the newly shown form so that the fade is visible.
            // FadeAway waits until the splash window handle exists.
            m_Splash.KeepOnTop();
            m_Splash.FadeAway();

            // Exceptions collected by the Fuse services during startup are reported only now,
            // after the main window is visible, so each error dialog has an owner on screen.
            foreach (Exception ex in s_fuseController.FuseServices.ExceptionsDuringStartup)
            {
                ReportException(ex, true);
            }
        }

        /// <summary>
        /// This method is called when the connection manager is shutdown
        /// either manually or automatically.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private static void OnSessionEnded(object sender, SessionEndedEventArgs args)
        {
            // Application.Exit raises ApplicationExit, which runs OnApplicationExit and disposes
            // the controller.
            System.Windows.Forms.Application.Exit();
        }

        /// <summary>
        /// Disposes the fuse controller when the application exits.
        /// </summary>
        private static void OnApplicationExit(object sender, EventArgs e)
        {
            try
            {
                // The null check and the reset to null make a second exit notification a no-op.
                // Any exception thrown while disposing is swallowed so that shutdown continues.
                if(s_fuseController != null)
                {
                    s_fuseController.Dispose();
                    s_fuseController = null;
                }
            }
            catch { }
        }
        #endregion
        #region Splash
        /// <summary>
        /// Guards the shared-memory file reference between the writer in Main and the reader in
        /// SwitchToCurrentInstance.
        /// </summary>
        private static object _lockObject = new object();
        private static MemoryMappedFile _sharedMemoryFile;
        /// <summary>
        /// The splash screen is created when the class is first used, so Main can show it before
        /// the UI or the FuseController exist.
        /// </summary>
        public static Nokia.CareSuite.ConnectionManager.Dialogs.CareSuiteSplashScreen m_Splash = new Nokia.CareSuite.ConnectionManager.Dialogs.CareSuiteSplashScreen();
        #endregion
    }
}
