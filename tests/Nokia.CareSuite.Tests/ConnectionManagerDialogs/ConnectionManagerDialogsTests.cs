/*
 * Drives the Add Connection wizard, the scan dialog and the connection settings dialog through
 * their named controls. It then checks, through the Fuse property, what each dialog commits to the
 * connection management service. Each test gets a fresh temp folder holding a devices.txt and a
 * FuseController initialized on that folder, and Dispose removes both. Forms are shown before
 * their buttons are clicked, and any error or warning dialog a click opens is answered by
 * AnswerDialogs, which also keeps the dialog's text for the asserts. AddConnection seeds existing
 * connections and waits until the controller lists them before a dialog is built on them.
 */
namespace Nokia.CareSuite.Tests.ConnectionManagerDialogs
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using FuseLib;
    using Nokia.CareSuite.ConnectionManager;
    using Nokia.CareSuite.ConnectionManager.Dialogs;
    using Nokia.CareSuite.ConnectionManager.Wizard;
    using Nokia.CareSuite.WinForms.Controls;
    using Nokia.CareSuite.WinForms.Forms;
    using Xunit;

    /// <summary>
    /// The Add Connection wizard and the Connection Settings dialog on the Fuse stand-in.
    /// </summary>
    [Collection("WinForms")]
    public class ConnectionManagerDialogsTests : IDisposable
    {
        /// <summary>
        /// A new Guid in the folder name gives every test instance its own folder, so no two tests
        /// share a devices.txt.
        /// </summary>
        private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "cmdlg-" + Guid.NewGuid().ToString("N"));
        private readonly FuseController m_FuseController = new FuseController();
        private readonly List<string> m_DialogTexts = new List<string>();

        public ConnectionManagerDialogsTests()
        {
            Directory.CreateDirectory(m_Folder);
            // The file is written before InitializeFuseController receives the folder; the scan
            // test later replaces this content with its own device line.
            File.WriteAllText(Path.Combine(m_Folder, "devices.txt"), "cu4\n");
            m_FuseController.InitializeFuseController(m_Folder);
        }

        public void Dispose()
        {
            // The controller is disposed before the recursive delete removes the folder and
            // everything written into it.
            m_FuseController.Dispose();
            Directory.Delete(m_Folder, true);
        }

        private IConnectionManagement Fuse
        {
            // Asserts read connections, configurations and pairing from this management interface
            // rather than from the dialogs, so they see only what was committed.
            get { return m_FuseController.FuseServices.Management; }
        }

        [Fact]
        public void WizardAddsTheConnectionToFusePairedWithTheServiceAdapter()
        {
            // FuseController is assigned before Initialize, which is the order every wizard test
            // here keeps.
            AddConnectionWizard wizard = new AddConnectionWizard { FuseController = m_FuseController };
            bool cancelled = false;
            // Finish must close the wizard without raising this event; the flag records whether it
            // was raised.
            wizard.ConnectionAddingCancelled += (sender, e) => cancelled = true;
            wizard.Initialize();
            // The wizard is shown first because Button.PerformClick does nothing on a button that
            // cannot be selected, which includes one whose form is hidden.
            wizard.Show();

            Find<ListBox>(wizard, "lstConnectionTypes").SelectedItem = "Network";
            Click(wizard, "btnNext");
            Find<TextBox>(wizard, "txtConnectionName").Text = "Net phone";
            // Column 1 holds the values; the asserted configuration shows that row 1 is PORT_NUM
            // for the Network type, so this sets the port to 15001.
            Find<DataGridView>(wizard, "dgvParameters")[1, 1].Value = 15001;
            Find<CheckBox>(wizard, "checkBoxPairWithServiceAdapter").Checked = true;
            Click(wizard, "btnNext");
            Click(wizard, "btnFinish");

            Assert.True(wizard.IsDisposed);
            Assert.False(cancelled);
            // Assert.Single fails on zero or several connections, so exactly one connection must
            // have been added.
            DtlConnectionIdentifier added = Assert.Single(Fuse.GetConnections());
            Assert.Equal("Net phone", added.FriendlyName);
            Assert.Equal("BUS_NAME:TCPIP NET_SERV_NAME:localhost PORT_NUM:15001", Fuse.GetConnectionConfiguration(added));
            Assert.Equal(added.Guid, Fuse.GetServiceAdapterPairedConnection().Guid);
        }

        [Fact]
        public void WizardKeepsTheParametersStepWhenTheNameIsEmpty()
        {
            AddConnectionWizard wizard = new AddConnectionWizard { FuseController = m_FuseController };
            wizard.Initialize();
            wizard.Show();
            // No type is selected, so Next moves to the parameters step with whatever type the
            // list starts on.
            Click(wizard, "btnNext");
            Find<TextBox>(wizard, "txtConnectionName").Text = string.Empty;

            // The error dialog is modal, so the click blocks until AnswerDialogs closes the dialog
            // with OK and records its text.
            AnswerDialogs(DialogResult.OK, () => Click(wizard, "btnNext"));
            wizard.Close();

            // Exactly one dialog must open, and nothing may reach the service while the name is
            // empty.
            Assert.Contains("Enter a name", Assert.Single(m_DialogTexts));
            Assert.Empty(Fuse.GetConnections());
        }

        [Fact]
        public void ScanPutsTheChosenDevicesValuesIntoTheConfiguration()
        {
            // The line has pipe-separated fields; the asserts below expect the second field to
            // become the configuration and the third to be reported as the device type.
            File.WriteAllText(Path.Combine(m_Folder, "devices.txt"),
                "phone | BUS_NAME:FBUS PORT_NUM:3 BIT_RATE:115200 PARITY:EVEN | RM-123 | 356938035643809\n");
            // Single throws unless the controller offers exactly one medium named FBUS.
            IDCMInfo fbus = m_FuseController.GetMediaConfigurations().Single(m => m.GetName() == "FBUS");
            ConnectionConfiguration configuration = m_FuseController.GetDefaultConnectionConfiguration(fbus);
            IDtlDeviceScan scan = Fuse.DeviceScan;
            // The scan object is initialized with the same medium that the dialog receives.
            scan.Initialize(fbus);

            using (ScanDevicesDialog dialog = new ScanDevicesDialog(configuration, m_FuseController, scan, fbus))
            {
                dialog.Show();
                Click(dialog, "btnScan");
                // The scan must have found exactly one device; selecting it lets OK take its
                // values.
                Find<ListView>(dialog, "lvDevices").Items.Cast<ListViewItem>().Single().Selected = true;
                Click(dialog, "btnOK");

                Assert.Equal("RM-123", dialog.DeviceType);
            }
            // After the dialog is disposed, the configuration object passed in still holds the
            // chosen device's parameter string.
            Assert.Equal("BUS_NAME:FBUS PORT_NUM:3 BIT_RATE:115200 PARITY:EVEN", configuration.CurrentConfiguration);
        }

        [Fact]
        public void SettingsDialogCommitsNameParametersAndPairingToFuse()
        {
            Connection connection = AddConnection("Serial", "BUS_NAME:FBUS PORT_NUM:1 BIT_RATE:115200 PARITY:NONE");

            using (ConnectionSettingsDialog dialog = new ConnectionSettingsDialog(connection, m_FuseController))
            {
                dialog.Show();
                Find<TextBox>(dialog, "txtConnectionName").Text = "Serial 2";
                // For this serial configuration row 1 is BIT_RATE, so the expected result below
                // reads BIT_RATE:9600 with the other values unchanged.
                Find<DataGridView>(dialog, "dgvParameters")[1, 1].Value = 9600;
                Find<CheckBox>(dialog, "chkPairWithServiceAdapter").Checked = true;
                Click(dialog, "btnOK");

                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }
            DtlConnectionIdentifier modified = Assert.Single(Fuse.GetConnections());
            Assert.Equal("Serial 2", modified.FriendlyName);
            Assert.Equal("BUS_NAME:FBUS PORT_NUM:1 BIT_RATE:9600 PARITY:NONE", Fuse.GetConnectionConfiguration(modified));
            Assert.Equal(modified.Guid, Fuse.GetServiceAdapterPairedConnection().Guid);
        }

        private const string Net = "BUS_NAME:TCPIP NET_SERV_NAME:remotehost PORT_NUM:15000";
        private const string Serial = "BUS_NAME:FBUS PORT_NUM:1 BIT_RATE:115200 PARITY:NONE";

        /// <summary>
        /// Other (localhost:15000) and Cable (port 3) already exist. Malformed hosts and duplicate
        /// address or port are refused with OK. A duplicate name only warns, and Yes commits it
        /// while No does not. The serial port 3 clashes with Cable even though the bus names
        /// differ, and port 4 commits with no dialog.
        /// </summary>
        [Theory]
        [InlineData(Net, "Net", "local host", DialogResult.OK, "must not contain a space or a colon", false)]
        [InlineData(Net, "Net", "localhost:1", DialogResult.OK, "must not contain a space or a colon", false)]
        [InlineData(Net, "Net", "localhost", DialogResult.OK, "same address and port", false)]
        [InlineData(Net, "Other", "otherhost", DialogResult.No, "named 'Other' already exists", false)]
        [InlineData(Net, "Other", "otherhost", DialogResult.Yes, "named 'Other' already exists", true)]
        [InlineData(Serial, "Net", 3, DialogResult.OK, "same port already exists", false)]
        [InlineData(Serial, "Net", 4, DialogResult.OK, null, true)]
        public void ValidatorsRefuseOrWarnBeforeAnEditIsCommitted(string configuration, string name, object value, DialogResult answer, string message, bool committed)
        {
            AddConnection("Other", "BUS_NAME:TCPIP NET_SERV_NAME:localhost PORT_NUM:15000");
            AddConnection("Cable", "BUS_NAME:DKU-5_FBUS PORT_NUM:3");
            Connection connection = AddConnection("Net", configuration);

            using (ConnectionSettingsDialog dialog = new ConnectionSettingsDialog(connection, m_FuseController))
            {
                dialog.Show();
                Find<TextBox>(dialog, "txtConnectionName").Text = name;
                // Row 0 is the first parameter after BUS_NAME: the host for the Net configuration
                // and the port for the serial one.
                Find<DataGridView>(dialog, "dgvParameters")[1, 0].Value = value;
                AnswerDialogs(answer, () => Click(dialog, "btnOK"));
            }

            if (message == null)
            {
                Assert.Empty(m_DialogTexts);
            }
            else
            {
                Assert.Contains(message, Assert.Single(m_DialogTexts));
            }
            // The edited connection is looked up by Guid because the seeded connections are also
            // listed.
            DtlConnectionIdentifier edited = Fuse.GetConnections().Single(c => c.Guid == connection.Guid);
            Assert.Equal(committed ? name : "Net", edited.FriendlyName);
            // A commit is detected by the stored configuration differing from the one the
            // connection was added with, which holds for each committing row because its value
            // changes.
            Assert.Equal(committed, Fuse.GetConnectionConfiguration(edited) != configuration);
        }

        [Fact]
        public void ParameterRowsKeepTheConstraintsOfTheParameters()
        {
            Connection connection = AddConnection("Serial", "BUS_NAME:FBUS PORT_NUM:1 BIT_RATE:115200 PARITY:NONE");

            using (ConnectionSettingsDialog dialog = new ConnectionSettingsDialog(connection, m_FuseController))
            {
                // The grid rows already exist after construction, so this test reads cells without
                // showing the dialog.
                DataGridView grid = Find<DataGridView>(dialog, "dgvParameters");
                XEditorDataGridViewCell bitRate = (XEditorDataGridViewCell)grid[1, 1];
                XEditorDataGridViewCell parity = (XEditorDataGridViewCell)grid[1, 2];

                Assert.Equal("PARITY", parity.Tag);
                Assert.Equal(typeof(DataGridViewComboBoxEditingControl), parity.EditType);
                // MARK is not accepted and parses to NONE, the value the connection was added
                // with; ODD is accepted as it stands.
                Assert.Equal("NONE", Parse(parity, "MARK"));
                Assert.Equal("ODD", Parse(parity, "ODD"));
                // Both a rate that is not allowed and non-numeric text parse to 115200, the rate
                // the connection was added with, instead of throwing.
                Assert.Equal(115200, Parse(bitRate, "9599"));
                Assert.Equal(115200, Parse(bitRate, "fast"));
                Assert.Equal(9600, Parse(bitRate, "9600"));
            }
        }

        /// <summary>
        /// The connection is added straight to the service, then the controller's list is polled
        /// until it holds the new Guid.
        /// </summary>
        private Connection AddConnection(string name, string configuration)
        {
            DtlConnectionIdentifier added = Fuse.AddConnection(name, configuration);
            // At most 100 polls of 50 ms, about 5 seconds in all; if the Guid never appears, the
            // loop ends and GetConnection is called anyway.
            for (int i = 0; i < 100 && !m_FuseController.GetConnections().Any(c => c.Guid == added.Guid); i++)
            {
                Thread.Sleep(50);
            }
            return m_FuseController.GetConnection(added);
        }

        private static object Parse(DataGridViewCell cell, string text)
        {
            // Passing null converters makes the cell convert the text with its own defaults.
            return cell.ParseFormattedValue(text, cell.InheritedStyle, null, null);
        }

        /// <summary>
        /// Runs an action during which the error and warning dialogs opened are answered and their texts kept.
        /// </summary>
        private void AnswerDialogs(DialogResult answer, Action action)
        {
            // A WinForms Timer ticks on the UI thread's message loop. A modal dialog runs its own
            // nested loop, so ticks still fire while action is blocked inside a click.
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    // ToArray takes a snapshot because setting DialogResult closes the form and
                    // changes Application.OpenForms during the loop.
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        if (form is ErrorDialog || form is WarningDialog)
                        {
                            m_DialogTexts.Add(AllText(form));
                            // Setting DialogResult on a modal form closes it and returns this
                            // answer to the code that opened it.
                            form.DialogResult = answer;
                        }
                    }
                };
                timer.Start();
                // If the action opens no dialog it simply returns, and the using block then
                // disposes the timer.
                action();
            }
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            // Controls are searched recursively by name; Single throws when no control or several
            // controls match.
            return (T)parent.Controls.Find(name, true).Single();
        }

        private static void Click(Control parent, string name)
        {
            Find<Button>(parent, name).PerformClick();
        }

        private static string AllText(Control control)
        {
            // Each control's text goes on its own line, followed depth-first by its children's
            // text, so Contains can match a message in any nested label.
            StringBuilder text = new StringBuilder(control.Text).AppendLine();
            foreach (Control child in control.Controls)
            {
                text.Append(AllText(child));
            }
            return text.ToString();
        }
    }
}
