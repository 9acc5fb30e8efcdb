using System;
using System.Text;
using Nokia.CareSuite.WinForms.Wizard;

namespace Nokia.CareSuite.ConnectionManager.Wizard.Pages
{
    /// <summary>
    /// Last wizard step: shows the connection that Finish adds.
    /// </summary>
    public partial class FinishStep : WizardStep
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <c>FinishStep</c> class.
        /// </summary>
        public FinishStep()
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
        /// Starts the step: shows the name, type and parameters of the new connection.
        /// </summary>
        public override void Start()
        {
            AddConnectionWizardController controller = AddConnectionWizardController;
            StringBuilder summary = new StringBuilder();
            summary.AppendLine("Name: " + controller.ConnectionName);
            summary.AppendLine("Type: " + controller.ConnectionType.GetFriendlyName());
            foreach (DcmParameter parameter in controller.ConnectionConfiguration.Parameters)
            {
                summary.AppendLine(parameter.FriendlyName + ": " + parameter.CurrentValue);
            }
            if (controller.IsToBePairedWithServiceAdapter)
            {
                summary.AppendLine("Paired with the service adapter");
            }
            txtSummary.Text = summary.ToString();
            StepState = StepState.Complete;
        }

        /// <summary>
        /// Nothing is entered in this step: its data is always valid.
        /// </summary>
        /// <returns><c>True</c></returns>
        public override bool ValidateData()
        {
            return true;
        }

        /// <summary>
        /// This step sets no data to the wizard controller.
        /// </summary>
        public override void SetDataToContoller()
        {
        }

        #endregion
    }
}
