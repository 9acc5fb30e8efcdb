using System;
using System.Threading;
using System.Windows.Forms;
using Nokia.CareSuite.WinForms.Forms;

namespace Nokia.CareSuite.ConnectionManager
{
	/// <summary>
	/// The exception service of the DCM. This class handles all DCM exceptions.
	/// </summary>
	public class ConnectionManagerExceptionService
	{
		#region Constructs

		/// <summary>
		/// Initializes a new instance of the <c>ConnectionManagerExceptionService</c> class.
		/// </summary>
		public ConnectionManagerExceptionService()
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// Processes unhandled exceptions.
		/// </summary>
		/// <param name="sender">The object that raised the exception.</param>
		/// <param name="e">The exception event arguments.</param>
		public void ThreadExceptionHandler(object sender, ThreadExceptionEventArgs e)
		{
			this.ReportException(sender.ToString(), e.Exception);
		}

		/// <summary>
		/// Reports an exception to the user.
		/// </summary>
		/// <param name="exceptionSource">The exception source, relevant for trace information such as the assembly 
		/// from which the exception was raised.</param>
		/// <param name="exception">The exception object.</param>
		public virtual void ReportException(string exceptionSource, Exception exception)
		{
			// The thread exception handler calls this overload, so overriding it changes how
			// unhandled UI-thread exceptions are reported. The base version always shows the
			// dialog.
			this.ReportException(exceptionSource, exception, true);
		}

		/// <summary>
		/// Reports an exception to the user if requested.
		/// </summary>
		/// <param name="exceptionSource">The exception source, relevant for trace information such as the assembly 
		/// from which the exception was raised.</param>
		/// <param name="exception">The exception object.</param>
		/// <param name="showToUser">Whether to show the exception to the user.</param>
		public void ReportException(string exceptionSource, Exception exception, bool showToUser)
		{
			// When showToUser is false, this method has no effect at all.
			if (showToUser)
			{
				this.ShowException(exceptionSource, exception);
			}
		}

		/// <summary>
		/// Shows an exception to the user.
		/// </summary>
		/// <param name="exceptionSource">The exception source, relevant for for trace information such as the assembly 
		/// from which the exception was raised.</param>
		/// <param name="exception">The exception to be shown to the user.</param>
		private void ShowException(string exceptionSource, Exception exception)
		{
			// Any failure while building or showing the dialog is swallowed, so reporting an
			// exception never throws back into the caller, including the thread exception handler.
			try
			{
				ExceptionDialog exceptionDialog = new ExceptionDialog("Error", exceptionSource, exception);
				exceptionDialog.ShowDialog();
				// ShowDialog returns only once the user closes the dialog, so the dialog is
				// disposed only after it has left the screen.
				exceptionDialog.Dispose();
			}
			catch (Exception)
			{
			}
		}
		#endregion
	}
}
