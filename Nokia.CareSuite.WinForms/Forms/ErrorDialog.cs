using System.Drawing;
using System.Windows.Forms;

namespace Nokia.CareSuite.WinForms.Forms
{
    /// <summary>
    /// A modal dialog that tells the user about an error.
    /// </summary>
    public class ErrorDialog : Form
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorDialog"/> class.
        /// </summary>
        /// <param name="title">The title of the dialog.</param>
        /// <param name="message">The error message.</param>
        public ErrorDialog(string title, string message)
        {
            DialogLayout.Build(this, SystemIcons.Error, title, message, null, DialogResult.OK);
        }
    }
}
