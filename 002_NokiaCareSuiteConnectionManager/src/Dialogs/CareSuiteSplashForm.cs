using System.Drawing;

namespace Nokia.CareSuite.ConnectionManager.Dialogs
{
    /// <summary>
    /// The splash screen of the Connection Manager, shown while it starts.
    /// </summary>
    public class CareSuiteSplashForm : CareSuiteSplashScreenFormBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CareSuiteSplashForm"/> class.
        /// </summary>
        public CareSuiteSplashForm()
        {
            Text = "Connection Manager";
            BackColor = Color.White;
        }
    }
}
