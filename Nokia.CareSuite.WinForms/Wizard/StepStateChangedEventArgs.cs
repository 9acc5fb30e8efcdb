using System;

namespace Nokia.CareSuite.WinForms.Wizard
{
    /// <summary>
    /// Data of the <see cref="WizardStep.StepStateChanged"/> event.
    /// </summary>
    public class StepStateChangedEventArgs : EventArgs
    {
        private readonly StepState m_NewStepState;

        /// <summary>
        /// Initializes a new instance of the <see cref="StepStateChangedEventArgs"/> class.
        /// </summary>
        /// <param name="newStepState">The state the step changed to.</param>
        public StepStateChangedEventArgs(StepState newStepState)
        {
            m_NewStepState = newStepState;
        }

        /// <summary>
        /// Gets the state the step changed to.
        /// </summary>
        public StepState NewStepState
        {
            get { return m_NewStepState; }
        }
    }
}
