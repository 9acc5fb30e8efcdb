using System;
using System.Drawing;
using System.Windows.Forms;
using Nokia.CareSuite.ConnectionManager.Wizard.Pages;
using Nokia.CareSuite.WinForms.Wizard;

namespace Nokia.CareSuite.ConnectionManager.Wizard
{
    /// <summary>
    /// The Add Connection wizard: shows the steps of the <see cref="AddConnectionWizardController"/>
    /// and moves between them.
    /// </summary>
    public partial class AddConnectionWizard : Form
    {
        #region Fields

        private FuseController m_FuseController;
        private AddConnectionWizardController m_WizardController;
        private bool m_ConnectionAdded;
        private ConnectionManagerExceptionService m_ExceptionService = new ConnectionManagerExceptionService();

        #endregion

        #region Events

        /// <summary>
        /// Raised when the wizard closes without adding a connection.
        /// </summary>
        public event EventHandler<EventArgs> ConnectionAddingCancelled;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <c>AddConnectionWizard</c> class.
        /// </summary>
        public AddConnectionWizard()
        {
            InitializeComponent();
            Text = ConnectionManagerResources.AddConnectionWizard_WindowTitle;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the FuseController with which the connection is added.
        /// </summary>
        [CLSCompliant(false)]
        public FuseController FuseController
        {
            get { return m_FuseController; }
            set { m_FuseController = value; }
        }

        /// <summary>
        /// Gets the controller of the wizard's steps.
        /// </summary>
        internal AddConnectionWizardController WizardController
        {
            get { return m_WizardController; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates the wizard controller and its steps and starts the first step.
        /// </summary>
        public void Initialize()
        {
            // FuseController must be set before this call. Its value is copied now, and later
            // changes to the property do not reach the controller.
            m_WizardController = new AddConnectionWizardController();
            m_WizardController.FuseController = m_FuseController;
            m_WizardController.WizardFinished += OnWizardFinished;

            // The order of these calls sets the step numbers in the progress list and makes the
            // first step the one shown first.
            AddStep(new ConnectionTypeSelectionStep());
            AddStep(new ConnectionParametersStep());
            AddStep(new FinishStep());

            ShowStep(m_WizardController.Steps[0].StepId);
        }

        /// <summary>
        /// Adds a step to the wizard controller and to the UI.
        /// </summary>
        /// <param name="step">The step to add.</param>
        private void AddStep(WizardStep step)
        {
            step.Visible = false;
            step.StepStateChanged += OnStepStateChanged;
            m_WizardController.Steps.Add(step);
            pnlStep.Controls.Add(step);

            Label progressLabel = new Label();
            progressLabel.AutoSize = true;
            progressLabel.Margin = new Padding(0, 0, 0, 12);
            // Count is read after the Add, so numbering starts at 1: "1. Connection type".
            progressLabel.Text = m_WizardController.Steps.Count + ". " + step.StepProgressLabel;
            flpProgress.Controls.Add(progressLabel);
        }

        /// <summary>
        /// Navigates to a step and shows it.
        /// </summary>
        /// <param name="stepId">The id of the step to show.</param>
        private void ShowStep(string stepId)
        {
            // The old step is hidden before GoToStep replaces CurrentStep. On the first call there
            // is no current step.
            if (m_WizardController.CurrentStep != null)
            {
                ((Control)m_WizardController.CurrentStep).Visible = false;
            }
            m_WizardController.GoToStep(stepId);

            WizardStep step = (WizardStep)m_WizardController.CurrentStep;
            step.Visible = true;
            lblHeader.Text = step.StepHeaderLabel;
            UpdateButtons();
        }

        /// <summary>
        /// Enables the navigation buttons and marks the current step in the progress list.
        /// </summary>
        private void UpdateButtons()
        {
            IWizardStep step = m_WizardController.CurrentStep;
            bool started = step.StepState == StepState.Complete || step.StepState == StepState.Incomplete;
            btnBack.Enabled = !string.IsNullOrEmpty(step.PreviousStepId);
            btnNext.Enabled = started && !string.IsNullOrEmpty(step.NextStepId);
            // Finish is enabled only on a step with no next step whose state is Complete.
            btnFinish.Enabled = step.StepState == StepState.Complete && string.IsNullOrEmpty(step.NextStepId);
            // Enter triggers Finish on the last step and Next otherwise.
            AcceptButton = btnFinish.Enabled ? btnFinish : btnNext;

            // The progress labels were added in the same order as the steps, so label index i
            // marks step index i.
            int current = m_WizardController.GetStepIndex(step);
            for (int i = 0; i < flpProgress.Controls.Count; i++)
            {
                Font replacedFont = flpProgress.Controls[i].Font;
                flpProgress.Controls[i].Font = new Font(flpProgress.Font, i == current ? FontStyle.Bold : FontStyle.Regular);
                // A label without its own font returns the panel's font. That one belongs to the
                // panel and must not be disposed.
                if (replacedFont != flpProgress.Font)
                {
                    replacedFont.Dispose();
                }
            }
        }

        #endregion

        #region Event handlers

        private void OnStepStateChanged(object sender, StepStateChangedEventArgs e)
        {
            // A step can change state when no step is current, and UpdateButtons would then
            // dereference a null step.
            if (m_WizardController.CurrentStep != null)
            {
                UpdateButtons();
            }
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            ShowStep(m_WizardController.CurrentStep.PreviousStepId);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            IWizardStep step = m_WizardController.CurrentStep;
            // A step that fails validation stays shown.
            if (step.ValidateData())
            {
                ShowStep(step.NextStepId);
            }
        }

        private void btnFinish_Click(object sender, EventArgs e)
        {
            if (m_WizardController.CurrentStep.ValidateData())
            {
                Cursor = Cursors.WaitCursor;
                m_WizardController.Finish();
                Cursor = Cursors.Default;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Closes the wizard when the connection was added, or reports why it was not.
        /// </summary>
        private void OnWizardFinished(object sender, WizardFinishedEventArgs e)
        {
            // On failure the wizard stays open so the user can try again or cancel. A later close
            // still raises ConnectionAddingCancelled.
            if (e.State == WizardState.Failed)
            {
                m_ExceptionService.ReportException(GetType().Assembly.FullName, e.Exception);
                return;
            }
            // This is set before Close so that FormClosed does not raise
            // ConnectionAddingCancelled.
            m_ConnectionAdded = true;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void AddConnectionWizard_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The local copy keeps a handler removed between the check and the call from causing a
            // null call.
            EventHandler<EventArgs> cancelled = ConnectionAddingCancelled;
            if (!m_ConnectionAdded && cancelled != null)
            {
                cancelled(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
