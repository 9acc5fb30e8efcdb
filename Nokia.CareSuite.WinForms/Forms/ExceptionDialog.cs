using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Nokia.CareSuite.WinForms.Forms
{
    /// <summary>
    /// A modal dialog that shows an exception: its message, and in the details its source and inner exceptions.
    /// </summary>
    public class ExceptionDialog : Form
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExceptionDialog"/> class.
        /// </summary>
        /// <param name="title">The title of the dialog.</param>
        /// <param name="source">Where the exception came from, such as the assembly that raised it.</param>
        /// <param name="exception">The exception.</param>
        public ExceptionDialog(string title, string source, Exception exception)
        {
            StringBuilder details = new StringBuilder("Source: " + source);
            for (Exception inner = exception; inner != null; inner = inner.InnerException)
            {
                details.Append(Environment.NewLine).Append(inner.GetType().FullName).Append(": ").Append(inner.Message);
            }
            DialogLayout.Build(this, SystemIcons.Error, title, exception.Message, details.ToString(), DialogResult.OK);
        }
    }
}
