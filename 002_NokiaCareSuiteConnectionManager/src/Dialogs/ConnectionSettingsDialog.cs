/*
 * The dialog loads a connection's name, type and parameters into its controls and records whether
 * Fuse currently pairs this connection with the service adapter. On OK it ends any open cell edit,
 * rejects a blank name, copies the grid values onto a modifiable connection obtained from the
 * FuseController, validates ports and parameters, and commits. Pairing is changed only after a
 * successful commit, and only when the checkbox differs from the state read at construction.
 */
using System;
using System.Windows.Forms;
using FuseLib;
using Nokia.CareSuite.ConnectionManager.Wizard;
using Nokia.CareSuite.WinForms.Forms;

namespace Nokia.CareSuite.ConnectionManager.Dialogs
{
    /// <summary>
    /// Dialog in which the name, the parameters and the service adapter pairing of a connection are edited.
    /// </summary>
    public partial class ConnectionSettingsDialog : Form
    {
        #region Fields

        private Connection m_Connection;
        private FuseController m_FuseController;
        /// <summary>
        /// Read once in the constructor; btnOK_Click compares the checkbox against it so pairing
        /// calls are made only when the user changed it.
        /// </summary>
        private bool m_IsPairedWithServiceAdapter;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <c>ConnectionSettingsDialog</c> class.
        /// </summary>
        /// <param name="connection">The connection to edit.</param>
        /// <param name="fuseController">The FuseController through which the changes are committed.</param>
        [CLSCompliant(false)]
        public ConnectionSettingsDialog(Connection connection, FuseController fuseController)
        {
            // Must run first, because the controls filled below are created here.
            InitializeComponent();

            m_Connection = connection;
            m_FuseController = fuseController;

            txtConnectionName.Text = connection.FriendlyName;
            lblConnectionTypeValue.Text = connection.Configuration.FriendlyName;
            foreach (DcmParameter parameter in connection.Configuration.Parameters)
            {
                // Each parameter becomes one grid row; btnOK_Click expects cell 1 of each row to
                // hold the value and carry the parameter key in its Tag.
                ParameterRow.AddParameterRowToGridView(dgvParameters, parameter, ParameterRow.ParameterReadOnlyStatus.ReadAndWrite);
            }

            IDtlConnectionIdentifier pairedConnection = fuseController.FuseServices.GetServiceAdapterPairedConnection();
            // A null result means no connection is paired; otherwise the Guids decide whether it
            // is this one.
            m_IsPairedWithServiceAdapter = pairedConnection != null && pairedConnection.Guid == connection.Guid;
            chkPairWithServiceAdapter.Checked = m_IsPairedWithServiceAdapter;
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Validates the edited settings and commits them to Fuse.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Pushes a value still being typed into its cell, so the loop below reads it.
                dgvParameters.EndEdit();

                // Trimming makes a whitespace-only name such as "   " empty, so it is rejected
                // like a blank one.
                string connectionName = txtConnectionName.Text.Trim();
                if (connectionName.Length == 0)
                {
                    using (ErrorDialog errorDialog = new ErrorDialog(Text, ConnectionManagerResources.AddConnectionWizard_ConnectionParametersStep_ErrorMessage_MissingName))
                    {
                        errorDialog.ShowDialog();
                    }
                    return;
                }

                ModifiableConnection modifiableConnection = m_FuseController.GetModifiableConnection(m_Connection);
                modifiableConnection.FriendlyName = connectionName;
                foreach (DataGridViewRow row in dgvParameters.Rows)
                {
                    object value = row.Cells[1].Value;
                    // A cell with no value is stored as an empty string.
                    modifiableConnection.Configuration.SetParameterValue((string)row.Cells[1].Tag, value != null ? value.ToString() : string.Empty);
                }

                PortNumberParameterValidator portValidator = new PortNumberParameterValidator(modifiableConnection.Guid, modifiableConnection.Configuration, m_FuseController.FuseServices);
                ConnectionParameterValidator validator = new ConnectionParameterValidator(connectionName, modifiableConnection.Guid, modifiableConnection.Configuration, m_FuseController.FuseServices);
                // The port check runs first and short-circuits the second check; on failure
                // nothing is committed and the dialog stays open.
                if (!portValidator.Validate(ParameterValidationReason.EditConnection) || !validator.Validate(ParameterValidationReason.EditConnection))
                {
                    return;
                }

                modifiableConnection.CommitChanges(m_FuseController);

                // Checked and not yet paired pairs; unchecked and paired unpairs; an unchanged
                // checkbox makes no call.
                if (chkPairWithServiceAdapter.Checked && !m_IsPairedWithServiceAdapter)
                {
                    m_FuseController.PairConnectionWithServiceAdapter(m_Connection);
                }
                else if (!chkPairWithServiceAdapter.Checked && m_IsPairedWithServiceAdapter)
                {
                    m_FuseController.UnpairServiceAdapter();
                }

                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                // Any failure is reported here; DialogResult is not set to OK and the dialog stays
                // open.
                FuseController.ExceptionService.ReportException(GetType().Assembly.FullName, new Exception("An error occurred while attempting to modify the connection.", ex));
            }
        }

        /// <summary>
        /// Starts editing a parameter value when its cell is entered.
        /// </summary>
        private void dgvParameters_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Passing true selects the cell's contents, so typing replaces the existing value.
            dgvParameters.BeginEdit(true);
        }

        #endregion
    }
}
