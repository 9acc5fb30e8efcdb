using System;

using FuseLib;
using Nokia.CareSuite.WinForms.Wizard;
using Nokia.CareSuite.ConnectionManager.Wizard.Pages;

namespace Nokia.CareSuite.ConnectionManager.Wizard
{
    /// <summary>
    /// Wizard controller for the Add Connection Wizard provided by Connection Manager.
    /// </summary>
    internal class AddConnectionWizardController : WizardController
    {

        #region Fields

        private FuseController m_FuseController;
        private IDCMInfo m_ConnectionType;
        private ConnectionConfiguration m_ConnectionConfiguration;
        private string m_ConnectionName;
        private DtlConnectionIdentifier m_CreatedConnection;
        private bool isToBePairedWithServiceAdapter;

        #endregion

        #region Events

        public override event EventHandler<WizardFinishedEventArgs> WizardFinished;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates new instance of the <see cref="AddConnectionWizardController"/> class.
        /// </summary>
        internal AddConnectionWizardController()
        {
        }

        #endregion


        #region Properties

        /// <summary>
        /// Gets or sets the FuseController instance associated with the wizard.
        /// </summary>
        internal FuseController FuseController
        {
            get { return m_FuseController; }
            set { m_FuseController = value; }
        }

        /// <summary>
        /// Gets or sets the connection type for the connection being created.
        /// </summary>
        internal IDCMInfo ConnectionType
        {
            get { return m_ConnectionType; }
            set { m_ConnectionType = value; }
        }

        /// <summary>
        /// Gets or sets the name of the connection being created.
        /// </summary>
        internal string ConnectionName
        {
            get { return m_ConnectionName; }
            set { m_ConnectionName = value; }
        }

        /// <summary>
        /// Gets or sets the boolean value if the connection should be paired witht the service adapter aftr creation. 
        /// </summary>
        internal bool IsToBePairedWithServiceAdapter
        {
            get { return isToBePairedWithServiceAdapter; }
            set { isToBePairedWithServiceAdapter = value; }
        }

        /// <summary>
        /// Gets  or sets the configuration configuration parameters for connection to be created. 
        /// </summary>
        internal ConnectionConfiguration ConnectionConfiguration
        {
            get { return m_ConnectionConfiguration; }
            set { m_ConnectionConfiguration = value; }
        }

        /// <summary>
        /// Gets the connection that was created for this wizard.
        /// </summary>
        internal IDtlConnectionIdentifier CreatedConnection
        {
            get { return m_CreatedConnection; }
        }

        #endregion

        #region Overridden Methods

        public override void Finish()
        {
            // Copied once so a handler that unsubscribes between the null check and the call
            // cannot cause a null invocation. The catch block uses the same copy.
            EventHandler<WizardFinishedEventArgs> finished = WizardFinished;
            try
            {
                 DtlConnectionIdentifier dtlConnection=CreateNewConnection();

                // Pairing runs only after creation succeeds. If pairing throws, the connection
                // stays created but the wizard still reports Failed.
                if (IsToBePairedWithServiceAdapter)
                {
                    m_FuseController.PairConnectionWithServiceAdapter(dtlConnection);
                }

                if (finished != null)
                {
                    finished(this, new WizardFinishedEventArgs());
                }
            }
            catch (Exception ex)
            {
                if (finished != null)
                {
                    finished(this, new WizardFinishedEventArgs(WizardState.Failed, new Exception("Failed to create the connection.", ex)));
                }
            }

        }
        /// <summary>
        /// Creates a new connection based on the parameters of the Wizard UI Components like, 
        /// 1) Connectin name
        /// 2) Connection configurations etc.
        /// </summary>
        /// <returns>DtlConnectionIdentifier</returns>
        /// <exception cref="Exception"> An error occured while ....</exception>
        internal DtlConnectionIdentifier CreateNewConnection()
        {
            try
            {
                if (String.IsNullOrEmpty(ConnectionName))
                {
                    // The validation exceptions are wrapped by the catch below, so callers always
                    // receive a plain Exception with these as the inner exception.
                    throw new NullReferenceException("The Connection name cannot be empty.");
                }
                if (this.ConnectionConfiguration == null)
                {
                    throw new NullReferenceException("The Connection configuration cannot be null.");
                }

                // Assigned before the null check, so after a failed add CreatedConnection returns
                // null. A failed validation leaves the previous value in place.
                m_CreatedConnection = this.FuseController.AddConnection(ConnectionName, this.ConnectionConfiguration);

                if (m_CreatedConnection == null)
                {
                    throw new Exception("The creation of a new connection appears to have failed since the returned IConnectionId was null.");
                }
                return m_CreatedConnection;
            }
            catch (Exception ex)
            {
                throw new Exception("An error occurred while attempting to create a new connection", ex);
            }
        }

        public override void GoToStep(string stepId)
        {
            if (CurrentStep != null)
            {
                // A step with no next step is reset before leaving it, so it starts over when it
                // is revisited.
                if (String.IsNullOrEmpty(CurrentStep.NextStepId))
                {
                    CurrentStep.StepState = StepState.NotStarted;
                }
            }
            base.GoToStep(stepId);
        }

        public void SetAllNextStepsToNotStarted()
        {
            foreach (IWizardStep step in this.Steps)
            {
                // Requires CurrentStep to be set. Only steps that come after it in Steps order are
                // reset.
                if (step.StepId != this.CurrentStep.StepId && this.Steps.IndexOf(step) > this.Steps.IndexOf(this.CurrentStep))
                {
                    step.StepState = StepState.NotStarted;
                }
            }
        }
        #endregion
    }
}
