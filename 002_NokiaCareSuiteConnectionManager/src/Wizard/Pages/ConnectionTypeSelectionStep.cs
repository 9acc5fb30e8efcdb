using System;
using System.Collections.ObjectModel;
using FuseLib;
using Nokia.CareSuite.WinForms.Wizard;

namespace Nokia.CareSuite.ConnectionManager.Wizard.Pages
{
    /// <summary>
    /// Wizard step in which the type of a new connection is selected.
    /// </summary>
    public partial class ConnectionTypeSelectionStep : WizardStep
    {
        #region Fields

        private ReadOnlyCollection<IDCMInfo> m_ConnectionTypes;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <c>ConnectionTypeSelectionStep</c> class.
        /// </summary>
        public ConnectionTypeSelectionStep()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the wizard controller for the Add Connection wizard.
        /// </summary>
        private AddConnectionWizardController AddConnectionWizardController
        {
            get { return WizardController as AddConnectionWizardController; }
        }

        #endregion

        #region Step operations

        /// <summary>
        /// Starts the step: lists the connection types of Fuse and selects the first one.
        /// </summary>
        public override void Start()
        {
            StepState = StepState.Incomplete;
            if (m_ConnectionTypes == null)
            {
                m_ConnectionTypes = AddConnectionWizardController.FuseController.GetMediaConfigurations();
                foreach (IDCMInfo connectionType in m_ConnectionTypes)
                {
                    lstConnectionTypes.Items.Add(connectionType.GetFriendlyName());
                }
            }
            if (lstConnectionTypes.SelectedIndex < 0 && lstConnectionTypes.Items.Count > 0)
            {
                lstConnectionTypes.SelectedIndex = 0;
            }
            OnSelectedConnectionTypeChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Checks that a connection type is selected and sets it to the controller.
        /// </summary>
        /// <returns><c>True</c> if a connection type is selected; <c>false</c> otherwise</returns>
        public override bool ValidateData()
        {
            if (lstConnectionTypes.SelectedIndex < 0)
            {
                return false;
            }
            SetDataToContoller();
            return true;
        }

        /// <summary>
        /// Sets the selected connection type to the wizard controller.
        /// </summary>
        public override void SetDataToContoller()
        {
            AddConnectionWizardController.ConnectionType = m_ConnectionTypes[lstConnectionTypes.SelectedIndex];
        }

        #endregion

        #region Event handlers

        private void OnSelectedConnectionTypeChanged(object sender, EventArgs e)
        {
            if (lstConnectionTypes.SelectedIndex < 0)
            {
                lblDescription.Text = string.Empty;
                StepState = StepState.Incomplete;
                return;
            }
            lblDescription.Text = m_ConnectionTypes[lstConnectionTypes.SelectedIndex].GetDescription();
            SetDataToContoller();
            StepState = StepState.Complete;
        }

        #endregion
    }
}
