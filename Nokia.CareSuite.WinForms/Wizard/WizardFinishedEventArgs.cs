using System;

namespace Nokia.CareSuite.WinForms.Wizard
{
    /// <summary>
    /// Data of the <see cref="WizardController.WizardFinished"/> event.
    /// </summary>
    public class WizardFinishedEventArgs : EventArgs
    {
        private readonly WizardState m_State;
        private readonly Exception m_Exception;

        /// <summary>
        /// Initializes a new instance of the <see cref="WizardFinishedEventArgs"/> class for a wizard that completed.
        /// </summary>
        public WizardFinishedEventArgs()
            : this(WizardState.Completed, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WizardFinishedEventArgs"/> class.
        /// </summary>
        /// <param name="state">The outcome of the wizard.</param>
        /// <param name="exception">The exception that made the wizard fail, if any.</param>
        public WizardFinishedEventArgs(WizardState state, Exception exception)
        {
            m_State = state;
            m_Exception = exception;
        }

        /// <summary>
        /// Gets the outcome of the wizard.
        /// </summary>
        public WizardState State
        {
            get { return m_State; }
        }

        /// <summary>
        /// Gets the exception that made the wizard fail, or <c>null</c>.
        /// </summary>
        public Exception Exception
        {
            get { return m_Exception; }
        }
    }
}
