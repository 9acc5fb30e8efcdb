using System.Drawing;
using System.Windows.Forms;

namespace Nokia.CareSuite.WinForms.Forms
{
    /// <summary>
    /// A modal dialog that warns the user and asks how to go on; <see cref="Form.ShowDialog()"/> returns the answer.
    /// </summary>
    public class WarningDialog : Form
    {
        /// <summary>
        /// The sets of buttons a warning dialog can offer.
        /// </summary>
        public enum WarningDialogButtons
        {
            /// <summary>Yes and No, returning <see cref="DialogResult.Yes"/> or <see cref="DialogResult.No"/>.</summary>
            YesNo
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WarningDialog"/> class.
        /// </summary>
        /// <param name="title">The title of the dialog.</param>
        /// <param name="message">The warning.</param>
        /// <param name="buttons">The buttons offered.</param>
        public WarningDialog(string title, string message, WarningDialogButtons buttons)
        {
            DialogLayout.Build(this, SystemIcons.Warning, title, message, null, DialogResult.Yes, DialogResult.No);
        }
    }
}
