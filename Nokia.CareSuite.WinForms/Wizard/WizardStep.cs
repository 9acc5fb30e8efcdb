using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Nokia.CareSuite.WinForms.Wizard
{
    /// <summary>
    /// The base of the wizard steps: a user control that a <see cref="WizardController"/> navigates to.
    /// </summary>
    public class WizardStep : UserControl, IWizardStep
    {
        #region Fields

        private string m_StepId = string.Empty;
        private string m_NextStepId = string.Empty;
        private string m_PreviousStepId = string.Empty;
        private string m_StepProgressLabel = string.Empty;
        private string m_StepHeaderLabel = string.Empty;
        private StepState m_StepState = StepState.NotStarted;
        private WizardController m_WizardController;

        #endregion

        #region Events

        /// <summary>
        /// Occurs when the state of the step changes.
        /// </summary>
        public event EventHandler<StepStateChangedEventArgs> StepStateChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the identifier of the step.
        /// </summary>
        public string StepId
        {
            get { return m_StepId; }
            set { m_StepId = value; }
        }

        /// <summary>
        /// Gets or sets the identifier of the next step; empty for the last step.
        /// </summary>
        public string NextStepId
        {
            get { return m_NextStepId; }
            set { m_NextStepId = value; }
        }

        /// <summary>
        /// Gets or sets the identifier of the previous step; empty for the first step.
        /// </summary>
        public string PreviousStepId
        {
            get { return m_PreviousStepId; }
            set { m_PreviousStepId = value; }
        }

        /// <summary>
        /// Gets or sets the text naming the step in the wizard's progress list.
        /// </summary>
        public string StepProgressLabel
        {
            get { return m_StepProgressLabel; }
            set { m_StepProgressLabel = value; }
        }

        /// <summary>
        /// Gets or sets the header text of the step.
        /// </summary>
        public string StepHeaderLabel
        {
            get { return m_StepHeaderLabel; }
            set { m_StepHeaderLabel = value; }
        }

        /// <summary>
        /// Gets or sets the state of the step; a change raises <see cref="StepStateChanged"/>.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StepState StepState
        {
            get { return m_StepState; }
            set
            {
                if (m_StepState == value)
                {
                    return;
                }
                m_StepState = value;
                EventHandler<StepStateChangedEventArgs> handler = StepStateChanged;
                if (handler != null)
                {
                    handler(this, new StepStateChangedEventArgs(value));
                }
            }
        }

        /// <summary>
        /// Gets or sets the controller of the wizard the step belongs to.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public WizardController WizardController
        {
            get { return m_WizardController; }
            set { m_WizardController = value; }
        }

        #endregion

        #region Step operations

        /// <summary>
        /// Starts the step; called by the controller when the step is navigated to.
        /// </summary>
        public virtual void Start()
        {
            StepState = StepState.Incomplete;
        }

        /// <summary>
        /// Checks the step's data before the wizard finishes.
        /// </summary>
        /// <returns><c>true</c> if the step is complete; <c>false</c> otherwise.</returns>
        public virtual bool ValidateData()
        {
            return StepState == StepState.Complete;
        }

        /// <summary>
        /// Passes the step's data to the wizard controller; this step has none.
        /// </summary>
        public virtual void SetDataToContoller()
        {
        }

        #endregion
    }
}
