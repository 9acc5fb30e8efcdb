/*
 * Lets the user scan one connection type for attached devices and copy the chosen device's
 * parameter values into a connection configuration. The constructor gets the default scan
 * configuration from the FuseController, fills its parameters from same-named parameters of the
 * target configuration, and shows them in an editable grid. Each Scan click reads the grid into a
 * new configuration built from that template and runs the scan. Each DeviceFound callback is moved
 * onto the UI thread and adds a list row tagged with the device data. OK copies that device's
 * values into the target configuration and records its product type. The scan handler subscribed
 * in the constructor is removed when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FuseLib;

namespace Nokia.CareSuite.ConnectionManager.Dialogs
{
    /// <summary>
    /// Dialog that scans a connection type for attached devices and puts the parameter values
    /// of the chosen device into a connection configuration.
    /// </summary>
    public partial class ScanDevicesDialog : Form
    {
        #region Constants

        /// <summary>
        /// The value under this parameter name becomes the list row's main text and, on OK, the
        /// DeviceType result; it is never listed among the row's details.
        /// </summary>
        private const string ProductTypeParameterName = "PRODUCT_TYPE";

        #endregion

        #region Fields

        /// <summary>
        /// The caller's configuration; its parameters are changed in place when OK is clicked, so
        /// nothing changes if the dialog is cancelled.
        /// </summary>
        private ConnectionConfiguration m_Configuration;
        /// <summary>
        /// Template for every scan: grid edits go into a new configuration built from it at each
        /// Scan click, and grid rows were created from its parameters.
        /// </summary>
        private ConnectionConfiguration m_ScanConfiguration;
        private IDtlDeviceScan m_DeviceScan;
        /// <summary>
        /// Devices reported since the last Scan click; its count is what the status label shows.
        /// </summary>
        private List<DeviceScanEventArgs> m_FoundDevices = new List<DeviceScanEventArgs>();
        /// <summary>
        /// Stays empty unless OK is clicked on a device that reports a PRODUCT_TYPE parameter.
        /// </summary>
        private string m_DeviceType = string.Empty;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <c>ScanDevicesDialog</c> class.
        /// </summary>
        /// <param name="configuration">The configuration that gets the chosen device's parameter values.</param>
        /// <param name="fuseController">The FuseController that gives the scan configuration.</param>
        /// <param name="deviceScan">The device scan, initialized for the connection type.</param>
        /// <param name="connectionType">The connection type scanned.</param>
        [CLSCompliant(false)]
        public ScanDevicesDialog(ConnectionConfiguration configuration, FuseController fuseController, IDtlDeviceScan deviceScan, IDCMInfo connectionType)
        {
            InitializeComponent();

            m_Configuration = configuration;
            m_DeviceScan = deviceScan;
            // The grid and every later scan are built from this default configuration, not from
            // the target configuration.
            m_ScanConfiguration = fuseController.GetDefaultScanConfiguration(connectionType, deviceScan);

            // Prefill: each scan parameter takes the value of the target parameter with the same
            // name; if several share that name, the last one wins, and unmatched parameters keep
            // their defaults.
            foreach (DcmParameter parameter in m_ScanConfiguration.Parameters)
            {
                foreach (DcmParameter configured in configuration.Parameters)
                {
                    if (configured.Name == parameter.Name)
                    {
                        parameter.CurrentValue = configured.CurrentValue;
                    }
                }
                // Every scan parameter gets an editable row, whether or not it was prefilled;
                // btnScan_Click reads these rows back by cell 1.
                ParameterRow.AddParameterRowToGridView(dgvScanParameters, parameter, ParameterRow.ParameterReadOnlyStatus.ReadAndWrite);
            }

            // Subscribed here and removed in ScanDevicesDialog_FormClosed, so callbacks only reach
            // the form while it is open.
            m_DeviceScan.DeviceFound += OnDeviceFound;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the product type of the chosen device, or an empty string.
        /// </summary>
        public string DeviceType
        {
            get { return m_DeviceType; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the strings of an array passed by the device scan.
        /// </summary>
        private static string[] ToStrings(object array)
        {
            // A null or non-array value gives an empty result, so callers loop zero times instead
            // of failing.
            Array values = array as Array;
            string[] strings = new string[values != null ? values.Length : 0];
            for (int i = 0; i < strings.Length; i++)
            {
                // Each element is turned into text; a null element becomes an empty string.
                strings[i] = Convert.ToString(values.GetValue(i));
            }
            return strings;
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Scans for devices with the scan parameters given in the UI.
        /// </summary>
        private void btnScan_Click(object sender, EventArgs e)
        {
            // Commits the cell being edited so its value is in the grid before the rows are read.
            dgvScanParameters.EndEdit();
            ConnectionConfiguration scanConfiguration = new ConnectionConfiguration(m_ScanConfiguration);
            foreach (DataGridViewRow row in dgvScanParameters.Rows)
            {
                // Cell 1's Tag is used as the parameter name and its Value, converted to text, as
                // the new value.
                scanConfiguration.SetParameterValue((string)row.Cells[1].Tag, Convert.ToString(row.Cells[1].Value));
            }

            // Old results are cleared first so the list and the count show only this scan.
            m_FoundDevices.Clear();
            lvDevices.Items.Clear();
            lblStatus.Text = "Scanning...";
            Cursor = Cursors.WaitCursor;
            try
            {
                // Devices reported from another thread arrive through BeginInvoke and may be added
                // after Scan returns, so the count here can be 0 and OnDeviceFound then updates
                // the status itself.
                m_DeviceScan.Scan(scanConfiguration.CurrentConfiguration);
                if (m_FoundDevices.Count > 0)
                {
                    lblStatus.Text = m_FoundDevices.Count + " device(s) found.";
                }
            }
            catch (Exception ex)
            {
                // Any failure of the scan is shown as its message; because every exception is
                // caught, the cursor is always reset below.
                lblStatus.Text = ex.Message;
            }
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Lists a device found by the scan, or shows the scan's error.
        /// </summary>
        private void OnDeviceFound(string scanError, object names, object friendlyNames, object values)
        {
            // Callbacks from a non-UI thread are posted to the UI thread with the same arguments
            // and handled there later; this call returns at once.
            if (InvokeRequired)
            {
                BeginInvoke(new DtlDeviceFoundEventHandler(OnDeviceFound), scanError, names, friendlyNames, values);
                return;
            }

            DeviceScanEventArgs device = new DeviceScanEventArgs(scanError, names, friendlyNames, values);
            // An error report shows its message and adds no row or found device.
            if (!string.IsNullOrEmpty(device.ScanError))
            {
                lblStatus.Text = device.ScanError;
                return;
            }

            string[] parameterNames = ToStrings(device.ParameterNames);
            string[] parameterFriendlyNames = ToStrings(device.ParameterFriendlyNames);
            string[] parameterValues = ToStrings(device.ParameterValues);
            // The row's main text stays empty unless the device reports PRODUCT_TYPE.
            ListViewItem item = new ListViewItem(string.Empty);
            List<string> details = new List<string>();
            for (int i = 0; i < parameterNames.Length; i++)
            {
                if (parameterNames[i] == ProductTypeParameterName)
                {
                    item.Text = parameterValues[i];
                }
                else
                {
                    // Every other parameter becomes "friendly name: value"; for two such
                    // parameters A and B with values 1 and 2 the details read "A: 1, B: 2".
                    details.Add(parameterFriendlyNames[i] + ": " + parameterValues[i]);
                }
            }
            item.SubItems.Add(string.Join(", ", details.ToArray()));
            // The device data rides on the row so btnOK_Click can read it back from the selection.
            item.Tag = device;
            m_FoundDevices.Add(device);
            lvDevices.Items.Add(item);
            lblStatus.Text = m_FoundDevices.Count + " device(s) found.";
        }

        private void lvDevices_SelectedIndexChanged(object sender, EventArgs e)
        {
            // OK is enabled only while a row is selected, which btnOK_Click relies on when it
            // reads SelectedItems[0].
            btnOK.Enabled = lvDevices.SelectedItems.Count > 0;
        }

        /// <summary>
        /// Puts the chosen device's parameter values into the configuration and closes the dialog.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            DeviceScanEventArgs device = (DeviceScanEventArgs)lvDevices.SelectedItems[0].Tag;
            string[] parameterNames = ToStrings(device.ParameterNames);
            string[] parameterValues = ToStrings(device.ParameterValues);
            for (int i = 0; i < parameterNames.Length; i++)
            {
                // The product type is recorded for DeviceType and, like any other value, also
                // copied below if the target has a parameter of that name.
                if (parameterNames[i] == ProductTypeParameterName)
                {
                    m_DeviceType = parameterValues[i];
                }
                // Only parameters that already exist in the target configuration take values;
                // device parameters with no match are dropped.
                foreach (DcmParameter parameter in m_Configuration.Parameters)
                {
                    if (parameter.Name == parameterNames[i])
                    {
                        parameter.CurrentValue = parameterValues[i];
                    }
                }
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void ScanDevicesDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Undoes the constructor's subscription so the scan object no longer calls into a
            // closed form.
            m_DeviceScan.DeviceFound -= OnDeviceFound;
        }

        #endregion
    }
}
