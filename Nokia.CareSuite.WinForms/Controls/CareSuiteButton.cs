using System.Windows.Forms;

namespace Nokia.CareSuite.WinForms.Controls
{
    /// <summary>
    /// The push button of the Care Suite's views.
    /// </summary>
    public class CareSuiteButton : Button
    {
    }
}
