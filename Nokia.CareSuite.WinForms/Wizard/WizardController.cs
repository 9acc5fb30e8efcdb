using System;
using System.Collections.ObjectModel;

namespace Nokia.CareSuite.WinForms.Wizard
{
    /// <summary>
    /// Holds the steps of a wizard, navigates between them and finishes the wizard.
    /// </summary>
    public abstract class WizardController
    {
        #region Nested types

        /// <summary>
        /// The steps of a wizard; a step added to it gets the wizard's controller.
        /// </summary>
        private sealed class StepCollection : Collection<IWizardStep>
        {
            private readonly WizardController m_Controller;

            internal StepCollection(WizardController controller)
            {
                m_Controller = controller;
            }

            protected override void InsertItem(int index, IWizardStep item)
            {
                base.InsertItem(index, item);
                item.WizardController = m_Controller;
            }

            protected override void SetItem(int index, IWizardStep item)
            {
                base.SetItem(index, item);
                item.WizardController = m_Controller;
            }
        }

        #endregion

        #region Fields

        private readonly Collection<IWizardStep> m_Steps;
        private IWizardStep m_CurrentStep;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="WizardController"/> class.
        /// </summary>
        protected WizardController()
        {
            m_Steps = new StepCollection(this);
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when the wizard has finished, successfully or not.
        /// </summary>
        public abstract event EventHandler<WizardFinishedEventArgs> WizardFinished;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the steps of the wizard, in order.
        /// </summary>
        public Collection<IWizardStep> Steps
        {
            get { return m_Steps; }
        }

        /// <summary>
        /// Gets the step the wizard is at, or <c>null</c> before the first navigation.
        /// </summary>
        public IWizardStep CurrentStep
        {
            get { return m_CurrentStep; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the step with an identifier.
        /// </summary>
        /// <param name="stepId">The identifier of the step.</param>
        /// <returns>The step, or <c>null</c> if the wizard has no such step.</returns>
        public IWizardStep GetStep(string stepId)
        {
            foreach (IWizardStep step in m_Steps)
            {
                if (step.StepId == stepId)
                {
                    return step;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the position of a step in the wizard.
        /// </summary>
        /// <param name="step">The step.</param>
        /// <returns>The zero-based index of the step, or -1 if it is not a step of the wizard.</returns>
        public int GetStepIndex(IWizardStep step)
        {
            return m_Steps.IndexOf(step);
        }

        /// <summary>
        /// Makes a step the current step and starts it.
        /// </summary>
        /// <param name="stepId">The identifier of the step.</param>
        /// <exception cref="ArgumentException">The wizard has no step with that identifier.</exception>
        public virtual void GoToStep(string stepId)
        {
            IWizardStep step = GetStep(stepId);
            if (step == null)
            {
                throw new ArgumentException("The wizard has no step '" + stepId + "'.", "stepId");
            }
            m_CurrentStep = step;
            step.Start();
        }

        /// <summary>
        /// Does the wizard's work with the data its steps gathered, and raises <see cref="WizardFinished"/>.
        /// </summary>
        public abstract void Finish();

        #endregion
    }
}
