using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FuseLib;
using Nokia.CareSuite.ConnectionManager.Dialogs;
using Nokia.CareSuite.WinForms.Forms;
using Nokia.CareSuite.WinForms.Wizard;

namespace Nokia.CareSuite.ConnectionManager.Wizard
{
	/// <summary>
	/// Wizard step in which the parameters of a new connection are defined.
	/// </summary>
	public partial class ConnectionParametersStep : WizardStep
	{
		/// <summary>
		/// Represents the visibility of advanced parameters in the UI.
		/// </summary>
		private enum AdvancedParameterVisibility
		{
			Visible,
			NotVisible
		}

		#region Construction

		/// <summary>
		/// Initializes a new instance of the <c>ConnectionParametersStep</c> class.
		/// </summary>
		public ConnectionParametersStep()
		{
			try
			{
				InitializeComponent();

				StepProgressLabel = ConnectionManagerResources.AddConnectionWizard_ConnectionParametersStep_StepProgressLabel;
				StepHeaderLabel = ConnectionManagerResources.AddConnectionWizard_ConnectionParametersStep_StepHeaderLabel;
				chkShowAdvancedParameters.Text = ConnectionManagerResources.AddConnectionWizard_ConnectionParametersStep_ShowAdvancedParametersCheckBox;

				StepStateChanged += new EventHandler<StepStateChangedEventArgs>(ConnectionParametersStep_StepStateChanged);
			}
			catch (Exception ex)
			{
				throw new Exception("An error occurred while attempting to create the Connection Parameters step.", ex);
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the wizard controller for the Add Connection wizard.
		/// </summary>
		private AddConnectionWizardController AddConnectionWizardController
		{
			// The result is null when the controller is of another type, and every member access
			// then throws.
			get { return WizardController as AddConnectionWizardController; }
		}
		#endregion

		#region Members
		/// <summary>
		/// The exception service of the wizard.
		/// </summary>
		private ConnectionManagerExceptionService m_WizardExceptionService = new ConnectionManagerExceptionService();
		IDtlDeviceScan _dtlDeviceScan = null;
		Dictionary<string, ConnectionConfiguration> userChangedConfigurations = new Dictionary<string, ConnectionConfiguration>();
		Dictionary<string, string> userChangedConnectionNames = new Dictionary<string, string>();
		Dictionary<string, bool> userChangedPairWithServiceAdapter = new Dictionary<string, bool>();
		#endregion

		#region Step operations

		/// <summary>
		/// Starts the current step.
		/// Triggered by the Wizard Controller when the current step is navigated to.
		/// </summary>
		public override void Start()
		{
			try
			{
				// Reset the state of this step and all following steps.
				for (int index = WizardController.GetStepIndex(this); index < WizardController.Steps.Count; index++)
				{
					// Re-entering this step resets it and every later step, so steps that were
					// built from an earlier configuration must run again.
					WizardController.Steps[index].StepState = StepState.NotStarted;
				}

				StepState = StepState.Incomplete;

				IDCMInfo connectionType = AddConnectionWizardController.ConnectionType;

				dgvParameters.Rows.Clear();
				

				// Populate the UI with the current connection configuration.
				if (userChangedConfigurations.ContainsKey(connectionType.GetName()))
				{
					AddConnectionWizardController.ConnectionConfiguration = userChangedConfigurations[connectionType.GetName()];
					txtConnectionName.Text = userChangedConnectionNames[connectionType.GetName()];
					checkBoxPairWithServiceAdapter.Checked = userChangedPairWithServiceAdapter[connectionType.GetName()];
				}
				else
				{
					AddConnectionWizardController.ConnectionConfiguration = 
						AddConnectionWizardController.FuseController.GetDefaultConnectionConfiguration(connectionType);
					txtConnectionName.Text = connectionType.GetFriendlyName();
					checkBoxPairWithServiceAdapter.Checked = false;
					userChangedConfigurations[connectionType.GetName()] = new ConnectionConfiguration(AddConnectionWizardController.ConnectionConfiguration);
					userChangedConnectionNames[connectionType.GetName()] = txtConnectionName.Text;
					userChangedPairWithServiceAdapter[connectionType.GetName()] = checkBoxPairWithServiceAdapter.Checked;
				}

				System.Collections.ObjectModel.ReadOnlyCollection<DcmParameter> configurationParameters = AddConnectionWizardController.ConnectionConfiguration.Parameters;
				if (configurationParameters.Count > 0)
				{
					lblStepHeader.Text = ConnectionManagerResources.AddConnectionWizard_ConnectionParametersStep_StepHeader;

					// Show the Show Advanced Parameters checkbox only if the connection configuration contains advanced parameters.
					for (int i = 0; i < configurationParameters.Count; i++)
					{
						if (configurationParameters[i].StrType == ParameterType.ADVANCED.ToString())
						{
							chkShowAdvancedParameters.Visible = true;
							break;
						}
					}
				}
				else
				{
					lblStepHeader.Text = ConnectionManagerResources.AddConnectionWizard_ConnectionParametersStep_StepHeader_2;
				}
				// Advanced parameters always start hidden when the step is entered, whatever their
				// previous checkbox state.
				this.SetConfigurationParametersToUI(configurationParameters, AdvancedParameterVisibility.NotVisible);

				_dtlDeviceScan = this.AddConnectionWizardController.FuseController.FuseServices.Management.DeviceScan;
				// If Initialize throws, the Scan button is never made visible, so connection types
				// that cannot be scanned simply offer no scan.
				try
				{
					_dtlDeviceScan.Initialize(connectionType);
					if (chkShowAdvancedParameters.Visible == true)
					{
						btnScan.Margin = new Padding(43, 0, 0, 0);
					}
					else
					{
						btnScan.Margin = new Padding(214, 0, 0, 0);
					}
					btnScan.Visible = true;
				}
				catch (Exception)
				{
				}
				// Mark the step complete if the configuration is populated.
				if(!string.IsNullOrEmpty(txtConnectionName.Text))
				{
					// The default friendly name usually makes the step complete immediately. An
					// empty name leaves the step Incomplete until the user types.
					SetDataToContoller();
					StepState = StepState.Complete;
				}
			}
			catch (Exception ex)
			{
				StepState = StepState.Failed;

				// Passing false means nothing is shown by the service itself. The user sees only
				// the generic ErrorDialog below.
				this.m_WizardExceptionService.ReportException(GetType().Assembly.FullName, new Exception("An error occurred while attempting to start the Connection Parameters step.", ex), false);

				ErrorDialog errorDialog =
					new ErrorDialog(
						ConnectionManagerResources.AddConnectionWizard_WindowTitle,
						ConnectionManagerResources.AddConnectionWizard_ConnectionParametersStep_ErrorMessage_StepStart);
				errorDialog.ShowDialog();
			}
		}

		/// <summary>
		/// Checks if the current step has valid data and completes it, or return a failure otherwise.
		/// Triggered by the Wizard Controller when the Wizard Finish button is clicked.
		/// </summary>
		/// <returns><c>True</c> if validation is successful; <c>false</c> otherwise</returns>
		public override bool ValidateData()
		{
			// If the step is complete, save the data to the wizard controller.
			if (StepState == StepState.Complete)
			{
				// Only a complete step pushes UI values. Otherwise validation sees whatever the
				// controller already holds.
				SetDataToContoller();
			}
			// The parameter validators run before the name check. The missing-name dialog is shown
			// only for an empty name.
			if (ValidateConnectionParameters() && !string.IsNullOrEmpty(txtConnectionName.Text))
			{
				return true;
			}
			if (string.IsNullOrEmpty(txtConnectionName.Text))
			{
				ErrorDialog errorDialog =
					new ErrorDialog(
						ConnectionManagerResources.AddConnectionWizard_WindowTitle,
						ConnectionManagerResources.AddConnectionWizard_ConnectionParametersStep_ErrorMessage_MissingName);
				errorDialog.ShowDialog();
			}
			return false;
		}


		/// <summary>
		/// Validates the connection parameters.
		/// </summary>
		/// <returns>Whether connection paramter validation sucessfull or not</returns>
		private bool ValidateConnectionParameters()
		{
			// Port validation runs first. If it fails, the connection parameter validator is not
			// run.
			PortNumberParameterValidator portValidator = new PortNumberParameterValidator("", AddConnectionWizardController.ConnectionConfiguration, AddConnectionWizardController.FuseController.FuseServices);
			bool portvalid=portValidator.Validate(ParameterValidationReason.EditConnection);
			if(!portvalid)
			{
				return portvalid;
			}
			ConnectionParameterValidator connParamValidator= new ConnectionParameterValidator(AddConnectionWizardController.ConnectionName,string.Empty,AddConnectionWizardController.ConnectionConfiguration,AddConnectionWizardController.FuseController.FuseServices);
			bool connvalid=connParamValidator.Validate(ParameterValidationReason.NewConnection);
			if(portvalid)
			{
				return connvalid;
			}
			return false;
		}

		/// <summary>
		/// Sets the data in the current step to the wizard controller.
		/// </summary>
		public override void SetDataToContoller()
		{
			AddConnectionWizardController.ConnectionName = this.txtConnectionName.Text.Trim();
			// These keys come from ConnectionConfiguration.Name, but Start reads them by
			// connectionType.GetName(). Edits are restored on revisit only when both give the same
			// string.
			userChangedConnectionNames[AddConnectionWizardController.ConnectionConfiguration.Name] = AddConnectionWizardController.ConnectionName;
			// This also resets all following steps to NotStarted.
			SetNewConnectionConfigurationToController();
			userChangedPairWithServiceAdapter[AddConnectionWizardController.ConnectionConfiguration.Name] = checkBoxPairWithServiceAdapter.Checked;
			this.AddConnectionWizardController.IsToBePairedWithServiceAdapter = checkBoxPairWithServiceAdapter.Checked;
		}

		#endregion

		#region UI population
		/// <summary>
		/// Sets the connection configuration parameters to the UI.
		/// </summary>
		/// <param name="configurationParameters"> Collection of connection parameters</param>
		/// <param name="advancedParametersVisibility"> Whether parameters are advanced or not</param>
		private void SetConfigurationParametersToUI(System.Collections.ObjectModel.ReadOnlyCollection<DcmParameter> configurationParameters, AdvancedParameterVisibility advancedParametersVisibility)
		{
			try
			{
				// Callers must push grid edits into the configuration before calling this method,
				// or those edits are lost here.
				dgvParameters.Rows.Clear();

				// Unhooking the handler before setting Checked stops this programmatic change from
				// re-entering OnShowAdvancedParametersCheckedChanged, which would save and rebuild
				// the grid again. Removing a handler that is not attached does nothing, so -= then
				// += leaves exactly one subscription.
				chkShowAdvancedParameters.CheckedChanged -= new EventHandler(this.OnShowAdvancedParametersCheckedChanged);
				this.chkShowAdvancedParameters.Checked = (advancedParametersVisibility == AdvancedParameterVisibility.Visible);
				this.chkShowAdvancedParameters.CheckedChanged += new EventHandler(this.OnShowAdvancedParametersCheckedChanged);

				for (int i = 0; i < configurationParameters.Count; i++)
				{
					// Hidden advanced parameters get no row, so SetParametersValues leaves their
					// values in the configuration unchanged.
					if (advancedParametersVisibility == AdvancedParameterVisibility.NotVisible &&
						configurationParameters[i].StrType == ParameterType.ADVANCED.ToString())
					{
						continue;
					}

					ParameterRow.AddParameterRowToGridView(dgvParameters, configurationParameters[i], ParameterRow.ParameterReadOnlyStatus.ReadAndWrite);
				}
			}
			catch (Exception ex)
			{
				throw new Exception("An error occurred while attempting to initialize the connection parameters list.", ex);
			}
		}

		#endregion UI population

		#region Routed Events

		/// <summary>
		/// Sets the new connection configuration to the Wizard controller.
		/// </summary>
		private void SetNewConnectionConfigurationToController()
		{
			try
			{
				if (AddConnectionWizardController.ConnectionConfiguration != null)
				{
					SetParametersValues(AddConnectionWizardController.ConnectionConfiguration);

					// Reset all following steps to not started.
					this.AddConnectionWizardController.SetAllNextStepsToNotStarted();

					IWizardStep nextStep = AddConnectionWizardController.GetStep(NextStepId);
					nextStep.StepState = StepState.NotStarted;
				}
			}
			catch (Exception ex)
			{
				StepState = StepState.Failed;

				throw new Exception("An error occurred while attempting set the connection configuration, based on the parameters defined in the UI, to the Wizard controller.", ex);
			}
		}

		/// <summary>
		/// Sets the connection configuration parameters based on the parameter values defined in the UI.
		/// </summary>
		/// <param name="connectionConfiguration">The connection configuarion of the connection.</param>
		private void SetParametersValues(ConnectionConfiguration connectionConfiguration)
		{
			for (int index = 0; index < this.dgvParameters.Rows.Count; index++)
			{
				// Column 1 is ValueColumn, and its Tag holds the parameter name. Rows without a
				// Tag are skipped, and a null cell value is written as an empty string.
				string parameterName = (string)this.dgvParameters[1, index].Tag;

				if (!string.IsNullOrEmpty(parameterName))
				{
					object parameterValue = this.dgvParameters[1, index].Value;
					connectionConfiguration.SetParameterValue(parameterName, parameterValue != null ? parameterValue.ToString() : string.Empty);
				}
			}
		}

		/// <summary>
		/// Handles the TextChanged event of the connection name textbox.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">Parameters associated with the event.</param>
		private void OnConnectionNameTextChanged(object sender, EventArgs e)
		{
			try
			{
				// A name made only of whitespace counts as empty here.
				if (!string.IsNullOrEmpty(txtConnectionName.Text.Trim()))
				{
					StepState = StepState.Complete;
				}
				else
				{
					StepState = StepState.Incomplete;
				}
			}
			catch (Exception ex)
			{
				this.m_WizardExceptionService.ReportException(GetType().Assembly.FullName, new Exception("An error occurred while attempting to process a a change in the connection name textbox.", ex), false);
			}
		}

		/// <summary>
		/// Handles the CheckedChanged for the Show Advanced Parameters checkbox.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">Parameters associated with the event.</param>
		private void OnShowAdvancedParametersCheckedChanged(object sender, EventArgs e)
		{
			try
			{
				CheckBox checkBox = sender as CheckBox;
				if (checkBox != null)
				{
					if (checkBox.Checked)
					{
						// Both branches save before the rebuild, because clearing the grid
						// discards unsaved edits. Without this, showing the advanced rows would
						// lose edits to the visible rows.
						SetDataToContoller();
						SetConfigurationParametersToUI(this.AddConnectionWizardController.ConnectionConfiguration.Parameters, AdvancedParameterVisibility.Visible);
					}
					else
					{
						// When the user un-checks the checkbox advanced parameters are hidden. Therefore any changes the user
						// may have done to these settings will be lost. We need to save them before populating the UI again.
						SetDataToContoller();
						SetConfigurationParametersToUI(this.AddConnectionWizardController.ConnectionConfiguration.Parameters, AdvancedParameterVisibility.NotVisible);
					}
				}
			}
			catch (Exception ex)
			{
				this.m_WizardExceptionService.ReportException(GetType().Assembly.FullName, new Exception("An error occurred while attempting to determine if the Show Advanced Parameters checkbox is checked.", ex), false);
			}
		}

		#endregion Routed Events
		
		/// <summary>
		/// Handles the click event of the scan button.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event arguments.</param>
		private void btnScan_Click_1(object sender, EventArgs e)
		{
			//update the connection configuration,so scan can get the latest values from UI.
			SetParametersValues(AddConnectionWizardController.ConnectionConfiguration);

			var scanDeviceDailog=new ScanDevicesDialog(AddConnectionWizardController.ConnectionConfiguration,AddConnectionWizardController.FuseController,
					_dtlDeviceScan, AddConnectionWizardController.ConnectionType);
			if (scanDeviceDailog.ShowDialog() == DialogResult.OK)
			{
				if (scanDeviceDailog.DeviceType.Length > 0)
				{
					// Everything from the first underscore on is replaced by the scanned device
					// type. For example, "Conn_A" with type "B" becomes "Conn_B". A name that
					// starts with "_" (index 0) is not cut, so "_A" becomes "_A_B".
					int indexToCut = txtConnectionName.Text.IndexOf("_");
					if (indexToCut > 0)
					{
						txtConnectionName.Text = txtConnectionName.Text.Remove(indexToCut);
					}
					txtConnectionName.Text = txtConnectionName.Text + "_" + scanDeviceDailog.DeviceType;
				}
				// The grid is rebuilt so that values set by the scan dialog appear, keeping the
				// current advanced visibility.
				SetConfigurationParametersToUI(AddConnectionWizardController.ConnectionConfiguration.Parameters,
							(chkShowAdvancedParameters.Checked) ? AdvancedParameterVisibility.Visible : AdvancedParameterVisibility.NotVisible);
				this.Cursor = Cursors.Default;
			}
			else
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Fired when the step's state has changed.
		/// </summary>
		/// <param name="sender">The object that raised the event.</param>
		/// <param name="e">The event data.</param>
		private void ConnectionParametersStep_StepStateChanged(object sender, StepStateChangedEventArgs e)
		{
			// Hiding these controls lets Start decide their visibility again.
			if (e.NewStepState.Equals(StepState.NotStarted))
			{
				lblStepHeader.Text = string.Empty;
				btnScan.Visible = false;
				chkShowAdvancedParameters.Visible = false;
			}

			// If a new connection configuration was defined in the Add Connection Wizard, update the UI to reflect 
			// the current configuration parameter values.
			if (this.AddConnectionWizardController.ConnectionConfiguration != null &&
				userChangedConfigurations.ContainsKey(this.AddConnectionWizardController.ConnectionConfiguration.Name))
			{
				// This writes the grid's current values into the cached configuration for this
				// name.
				ConnectionConfiguration cc = userChangedConfigurations[this.AddConnectionWizardController.ConnectionConfiguration.Name];
				SetParametersValues(cc);
			}
		}

		/// <summary>
		/// Prepare the dataggridview for editing on entering the cell
		/// </summary>
		/// <param name="sender">The object that raised the event.</param>
		/// <param name="e">The event data.</param>
		private void dgvParameters_CellEnter(object sender, DataGridViewCellEventArgs e)
		{
			// The true argument selects the cell's whole content, so typing replaces the value.
			this.dgvParameters.BeginEdit(true);
		}
	}
}
