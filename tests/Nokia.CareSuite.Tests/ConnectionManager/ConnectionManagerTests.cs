/*
 * Runs the Connection Manager's window, its Devices and Advanced views and its Fuse controller
 * inside the test process, against a temporary folder whose connections.txt lists the stored
 * connections and whose devices.txt lists what the device side reports. Each test writes those
 * files, starts a view or controller on the folder, then acts through the controls as a user
 * would: finding them by name, clicking buttons, selecting and editing grid rows. Changes reach
 * the grids asynchronously, so checks poll with WaitFor while a form timer answers any modal
 * dialog and records its text in m_DialogTexts. Dispose drains pending invokes before closing the
 * window, then disposes the controller and deletes the folder.
 */
namespace Nokia.CareSuite.Tests.ConnectionManager
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using FuseLib;
    using Nokia.CareSuite.ConnectionManager;
    using Nokia.CareSuite.ConnectionManager.UserControls;
    using Nokia.CareSuite.ConnectionManager.Wizard;
    using Xunit;

    /// <summary>
    /// The Connection Manager's main window, its two views and its Fuse layer on the Fuse stand-in.
    /// </summary>
    [Collection("WinForms")]
    public class ConnectionManagerTests : IDisposable
    {
        /// <summary>
        /// Port prefix of the USB connections; tests append an instance suffix such as "5&amp;1",
        /// and a phone on such a port shows up as a row named USB1.
        /// </summary>
        private const string UsbPort = @"BUS_NAME:USB PORT_ID:USB\VID_0421&PID_0500\";

        /// <summary>
        /// Each test gets its own folder, since xUnit builds a new instance of the class for every
        /// test, so no test sees another's files.
        /// </summary>
        private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "cm-" + Guid.NewGuid().ToString("N"));
        private readonly FuseController m_FuseController = new FuseController();
        /// <summary>
        /// Text of every modal dialog that AnswerDialogs answered, in order; tests assert both its
        /// count and its content.
        /// </summary>
        private readonly List<string> m_DialogTexts = new List<string>();
        /// <summary>
        /// Set only by Start, so Dispose closes a window only when a test opened one.
        /// </summary>
        private ConnectionManagerUI m_UI;

        public ConnectionManagerTests()
        {
            Directory.CreateDirectory(m_Folder);
            // Each line is id, friendly name and configuration string, tab separated; the last
            // line pairs {A1}. The order fixes the row indices the tests use: row 0 is My FBUS,
            // row 2 is Spare.
            File.WriteAllLines(Path.Combine(m_Folder, "connections.txt"), new[]
            {
                "{A1}\tMy FBUS\tBUS_NAME:FBUS PORT_NUM:1 BIT_RATE:115200 PARITY:NONE",
                "{A2}\tNet phone\tBUS_NAME:TCPIP NET_SERV_NAME:localhost PORT_NUM:15000",
                "{A3}\tSpare\tBUS_NAME:FBUS PORT_NUM:2 BIT_RATE:9600 PARITY:NONE",
                "paired\t{A1}",
            });
        }

        public void Dispose()
        {
            if (m_UI != null)
            {
                // Drain queued invokes first, then close inside AnswerDialogs so that any dialog
                // shown on closing is answered and cannot block the run.
                PumpPendingInvokes();
                AnswerDialogs(m_UI.Close);
            }
            m_FuseController.Dispose();
            Directory.Delete(m_Folder, true);
        }

        /// <summary>
        /// Reads what Fuse itself holds, so tests can check a change reached Fuse independently of
        /// what the grid shows.
        /// </summary>
        private IConnectionManagement Fuse
        {
            get { return m_FuseController.FuseServices.Management; }
        }

        [Fact]
        public void SecondStartEndsQuietlyWhileTheFirstRuns()
        {
            string tmp = Path.Combine(m_Folder, "tmp");
            Directory.CreateDirectory(tmp);
            // Both processes get TMPDIR set to tmp, so the file they share is created there and
            // the test can read it.
            string sharedMemory = Path.Combine(tmp, Environment.UserName + ".Local_sharedMemoryConnectionManagerUI");
            Process first = StartProgram(tmp);
            try
            {
                // Polls for up to 300 × 100 ms = 30 s until the file exists and holds at least one
                // non-zero byte.
                for (int i = 0; i < 300 && !(File.Exists(sharedMemory) && File.ReadAllBytes(sharedMemory).Any(b => b != 0)); i++)
                {
                    Thread.Sleep(100);
                }
                Assert.True(File.ReadAllBytes(sharedMemory).Any(b => b != 0), "the first instance wrote its main window's handle");

                // The second start must exit within 20 s with code 0 while the first keeps
                // running.
                Process second = StartProgram(tmp);
                Assert.True(second.WaitForExit(20000));
                Assert.Equal(0, second.ExitCode);
                Assert.False(first.HasExited);
            }
            finally
            {
                // The first instance never exits by itself, so it is killed even when an assertion
                // fails.
                first.Kill();
            }
        }

        [Fact]
        public void AdvancedViewMadeWithItsDefaultConstructorListsTheConnectionsOfTheControllerGivenLater()
        {
            m_FuseController.InitializeFuseController(m_Folder);
            using (Form form = new Form())
            {
                // The controller is assigned only after the view is built and shown; Activate must
                // then fill the grid from it.
                AdvancedConfiguration view = new AdvancedConfiguration();
                form.Controls.Add(view);
                form.Show();
                view.FuseController = m_FuseController;

                view.Activate();

                WaitFor(() => Rows(Grid(view)).Length == 3);
                Assert.Equal("3 connections", view.Controls.Find("lblAdvancedConfigurationStatusBar", true).Single().Text);
                // Lets the view's last updates arrive before the form is disposed.
                PumpPendingInvokes();
            }
        }

        [Fact]
        public void DevicesViewListsConnectionsAndFollowsTheDevices()
        {
            // The phone line puts RM-123 on My FBUS, and cu4 is why row 0's fourth cell gets the
            // service adapter tooltip.
            DevicesConfiguration view = Start<DevicesConfiguration>("phone | My FBUS | RM-123 | 1\ncu4\n");
            DataGridView grid = Grid(view);

            Assert.Equal(new[] { "My FBUS|FBUS|RM-123", "Net phone|Network|", "Spare|FBUS|" }, Rows(grid));
            Assert.Contains("Service adapter is binded", grid[3, 0].ToolTipText);

            // With the phone moved to a USB port that connections.txt does not list, a USB1 row
            // appears and My FBUS loses its product; an empty device list brings the grid back to
            // the three stored rows.
            SetDevices("phone | " + UsbPort + "5&1 | RM-500 | 2\n");
            WaitFor(() => Rows(grid).Contains("USB1|USB|RM-500") && Rows(grid)[0] == "My FBUS|FBUS|");
            SetDevices("");
            WaitFor(() => Rows(grid).Length == 3);
        }

        [Fact]
        public void ServiceAdapterComingAndGoingKeepsThePairedPhonesRow()
        {
            // Adds USB1 as a stored, paired connection, so its row stays while cu4 comes and goes
            // and only its tooltip changes.
            File.AppendAllText(Path.Combine(m_Folder, "connections.txt"), "{U1}\tUSB1\t" + UsbPort + "5&1\npaired\t{U1}\n");
            string phone = "phone | " + UsbPort + "5&1 | RM-500 | 2\n";
            DataGridView grid = Grid(Start<DevicesConfiguration>(phone));
            Func<string> serviceAdapter = () => grid.Rows.Cast<DataGridViewRow>().Single(r => "USB1".Equals(r.Cells[0].Value)).Cells[3].ToolTipText;

            SetDevices(phone + "cu4\n");
            WaitFor(() => serviceAdapter().Contains("and connected to the PC"));
            SetDevices(phone);
            WaitFor(() => serviceAdapter().Contains("but not connected to the PC"));
            Assert.Contains("USB1|USB|RM-500", Rows(grid));
        }

        [Fact]
        public void AddingAUsbConnectionWithNoPhoneLeavesTheDevicesViewReadyForTheNextAdd()
        {
            DevicesConfiguration view = Start<DevicesConfiguration>("");
            int wizards = 0;
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                // Every 50 ms, any visible wizard is driven through its pages: USB type, name
                // "Bench n", port "7&n", then Finish. Two adds open two wizards, giving Bench 1
                // and Bench 2.
                timer.Tick += (sender, e) =>
                {
                    foreach (AddConnectionWizard wizard in Application.OpenForms.OfType<AddConnectionWizard>().Where(f => f.Visible).ToArray())
                    {
                        wizards++;
                        ((ListBox)wizard.Controls.Find("lstConnectionTypes", true).Single()).SelectedItem = "USB";
                        Click(wizard, "btnNext");
                        wizard.Controls.Find("txtConnectionName", true).Single().Text = "Bench " + wizards;
                        Grid(wizard, "dgvParameters")[1, 0].Value = @"USB\VID_0421&PID_0500\7&" + wizards;
                        Click(wizard, "btnNext");
                        Click(wizard, "btnFinish");
                    }
                };
                timer.Start();
                Click(view, "buttonAdd");
                // The view's cursor back at Default marks the end of one add; the second click
                // tests that the view accepts another add.
                WaitFor(() => view.Cursor == Cursors.Default);
                Click(view, "buttonAdd");
                WaitFor(() => view.Cursor == Cursors.Default);
            }

            Assert.Equal(2, wizards);
            // The new connections follow the original three in Fuse. Without phones on their ports
            // the grid keeps only the three stored rows, and no dialog was shown.
            Assert.Equal(new[] { "Bench 1", "Bench 2" }, Fuse.GetConnections().Skip(3).Select(c => c.FriendlyName));
            Assert.Empty(m_DialogTexts);
            Assert.Equal(3, Grid(view).RowCount);
        }

        [Fact]
        public void AdvancedViewCountsTheConnectionsAndMovesThemInFuse()
        {
            Start<DevicesConfiguration>("");
            m_UI.SwitchView(ButtonStatus.AdvancedConfigurations);
            AdvancedConfiguration view = Views<AdvancedConfiguration>().Single();
            DataGridView grid = Grid(view);

            Assert.Equal("3 connections", view.Controls.Find("lblAdvancedConfigurationStatusBar", true).Single().Text);
            Select(grid, 0);
            // Moving row 0 down swaps the first two connections in Fuse at once; the grid catches
            // up asynchronously, hence WaitFor.
            Click(view, "buttonDown");

            Assert.Equal(new[] { "Net phone", "My FBUS", "Spare" }, Fuse.GetConnections().Select(c => c.FriendlyName));
            WaitFor(() => Rows(grid)[1] == "My FBUS|FBUS|");
        }

        [Fact]
        public void RenamingInTheGridReachesFuse()
        {
            DataGridView grid = Grid(Start<DevicesConfiguration>(""));
            Action<string> rename = name =>
            {
                // Edits the name cell of row 2, Spare, and commits with EndEdit, which is what
                // sends the new name on.
                grid.CurrentCell = grid[0, 2];
                grid.BeginEdit(false);
                grid.EditingControl.Text = name;
                grid.EndEdit();
            };

            // A name in use is refused when the user says No to the warning: the old name comes back.
            AnswerDialogs(() => rename("Net phone"), DialogResult.No);
            Assert.Contains("Net phone", m_DialogTexts.Single());
            Assert.Equal("Spare|FBUS|", Rows(grid)[2]);
            Assert.Equal("Spare", Fuse.GetConnections()[2].FriendlyName);

            // An unused name is taken without a dialog and reaches Fuse before the grid shows it.
            rename("Bench");
            Assert.Equal("Bench", Fuse.GetConnections()[2].FriendlyName);
            WaitFor(() => Rows(grid)[2] == "Bench|FBUS|");
        }

        [Theory]
        [InlineData("", null)]
        [InlineData("reserved | Spare", "reserved by an application")]
        [InlineData("in-use | Spare", "used by an application")]
        public void RemoveAsksFirstAndReportsReservedAndUsedConnections(string devices, string error)
        {
            // An empty device list lets the removal through; a reserved or in-use entry for Spare
            // makes the removal fail with a second dialog whose text the theory names.
            DevicesConfiguration view = Start<DevicesConfiguration>(devices);
            DataGridView grid = Grid(view);
            Select(grid, 2);

            AnswerDialogs(() => Click(view, "buttonRemove"));

            Assert.Contains("Do you want to remove", m_DialogTexts[0]);
            // With no error, the confirmation is the only dialog, the row goes and Spare leaves
            // Fuse; otherwise Spare stays.
            if (error == null)
            {
                Assert.Single(m_DialogTexts);
                WaitFor(() => Rows(grid).Length == 2);
                Assert.DoesNotContain("Spare", Fuse.GetConnections().Select(c => c.FriendlyName));
            }
            else
            {
                Assert.Contains(error, m_DialogTexts[1]);
                Assert.Contains("Spare", Fuse.GetConnections().Select(c => c.FriendlyName));
            }
        }

        [Fact]
        public void RefreshReadsTheProductOnTheConnectionAgain()
        {
            DevicesConfiguration view = Start<DevicesConfiguration>("");
            DataGridView grid = Grid(view);
            Select(grid, 2);

            // The device list changes only after Start, so RM-9 can appear on Spare only through
            // the Refresh button.
            SetDevices("phone | Spare | RM-9 | 3\n");
            AnswerDialogs(() => Click(view, "buttonRefresh"));

            WaitFor(() => Rows(grid)[2] == "Spare|FBUS|RM-9");
            Assert.Empty(m_DialogTexts);
        }

        [Fact]
        public void SwitchingViewsShowsTheOtherViewUpToDate()
        {
            DevicesConfiguration devices = Start<DevicesConfiguration>("");
            m_UI.SwitchView(ButtonStatus.AdvancedConfigurations);
            AdvancedConfiguration advanced = Views<AdvancedConfiguration>().Single();
            Assert.True(advanced.Visible);
            Assert.False(devices.Visible);

            // The rename is made directly in Fuse while the Devices view is hidden; switching back
            // must show it without further waiting.
            Fuse.ModifyConnection(Fuse.GetConnections()[0], "Renamed", "BUS_NAME:FBUS PORT_NUM:1 BIT_RATE:115200 PARITY:NONE");
            WaitFor(() => Rows(Grid(advanced))[0] == "Renamed|FBUS|");
            m_UI.SwitchView(ButtonStatus.ActiveConnections);

            Assert.Equal(ButtonStatus.ActiveConnections, m_UI.ButtonStatus);
            Assert.True(devices.Visible);
            Assert.False(advanced.Visible);
            Assert.Equal("Renamed|FBUS|", Rows(Grid(devices))[0]);
        }

        [Fact]
        public void ConfigurationsAreParsedFromFuseStringsAndBuiltBack()
        {
            // Only the first line is accepted, with FOO:1 dropped. B2 names an unknown bus, and B3
            // differs from a valid line only by putting PORT_NUM before BUS_NAME; both are
            // refused, giving the two startup exceptions checked below.
            File.WriteAllLines(Path.Combine(m_Folder, "connections.txt"), new[]
            {
                "{B1}\tSerial\tBUS_NAME:FBUS PORT_NUM:3 FOO:1 BIT_RATE:9600 PARITY:EVEN",
                "{B2}\tUnknown\tBUS_NAME:NOPE PORT_NUM:1",
                "{B3}\tNo bus\tPORT_NUM:1 BUS_NAME:FBUS",
            });
            m_FuseController.InitializeFuseController(m_Folder);

            ConnectionConfiguration configuration = m_FuseController.GetConnections().Single().Configuration;
            Assert.Equal("BUS_NAME:FBUS PORT_NUM:3 BIT_RATE:9600 PARITY:EVEN", configuration.CurrentConfiguration);
            // Parameters exclude BUS_NAME and keep the string's order: PORT_NUM, BIT_RATE, PARITY.
            Assert.Equal(new[] { "PORT_NUM", "BIT_RATE", "PARITY" }, configuration.Parameters.Select(p => p.Name));
            Assert.Equal(EnumType.Array, configuration.Parameters[2].Limits2.enumType);
            Assert.Equal("NONE/EVEN/ODD", configuration.Parameters[2].Limits);
            Assert.Equal("9600...115200", configuration.Parameters[1].Limits);
            // Changing one value rebuilds the string with the others unchanged.
            configuration.SetParameterValue("PORT_NUM", "4");
            Assert.Equal("BUS_NAME:FBUS PORT_NUM:4 BIT_RATE:9600 PARITY:EVEN", configuration.CurrentConfiguration);
            Assert.All(m_FuseController.FuseServices.ExceptionsDuringStartup,
                e => Assert.Equal("Configuration string format is invalid", e.InnerException.Message));
            Assert.Equal(2, m_FuseController.FuseServices.ExceptionsDuringStartup.Count);
        }

        [Fact]
        public void UsbConnectionsOfOneFlashingPortAreGroupedAndIdleOnesLeftOut()
        {
            File.AppendAllText(Path.Combine(m_Folder, "connections.txt"), "{U9}\tUSB9\t" + UsbPort + "9&1\n");
            // Two RM-500 phones on USB instances 5&1 and 5&2, each with an extra fifth field,
            // while stored USB9 has no phone.
            SetDevices("phone | " + UsbPort + "5&1 | RM-500 | 1 | 0421-0660\nphone | " + UsbPort + "5&2 | RM-500 | 1 | 0421-0661\n");
            m_FuseController.InitializeFuseController(m_Folder);
            FuseConnectionController controller = new FuseConnectionController(m_FuseController);
            controller.Activate();

            FuseConnection grouped = controller.GetConnections().Single(c => c.TypeFriendlyName == "USB");
            Assert.Equal("USB1 USB2", grouped.FriendlyName);
            Assert.True(grouped.VirtualConnection);
            Assert.Equal("RM-500", grouped.ProductIdentity);
            // Four connections: the three FBUS and network ones plus the grouped USB one, so USB9
            // is left out.
            Assert.Equal(4, controller.GetConnections().Count);
            controller.Deactivate();
        }

        private T Start<T>(string devices) where T : UserControl
        {
            // The device list must be written before the controller reads the folder, and the
            // controller assigned before the window initializes; DoEvents lets the views be
            // created before they are looked up.
            SetDevices(devices);
            m_FuseController.InitializeFuseController(m_Folder);
            m_UI = new ConnectionManagerUI { fuseController = m_FuseController };
            m_UI.InitializeConnectionManagerUI(m_Folder);
            m_UI.Show();
            Application.DoEvents();
            return Views<T>().Single();
        }

        private IEnumerable<T> Views<T>() where T : Control
        {
            // Searches only the children of the window's direct child controls, which is where the
            // views sit.
            return m_UI.Controls.Cast<Control>().SelectMany(c => c.Controls.OfType<T>());
        }

        /// <summary>
        /// Lets the Fuse events and the views' subscriptions on their way reach the views before they close: under Mono
        /// an Invoke into a closed view never returns, and at the end of the run such a thread hangs the test host.
        /// </summary>
        private static void PumpPendingInvokes()
        {
            // About 10 × 20 ms = 200 ms of message pumping.
            for (int i = 0; i < 10; i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        private void SetDevices(string devices)
        {
            File.WriteAllText(Path.Combine(m_Folder, "devices.txt"), devices);
        }

        private Process StartProgram(string tmp)
        {
            // Runs the built program under mono with the test folder as its argument.
            ProcessStartInfo startInfo = new ProcessStartInfo("mono", "\"" + typeof(ConnectionManagerUI).Assembly.Location + "\" \"" + m_Folder + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            startInfo.EnvironmentVariables["TMPDIR"] = tmp;
            return Process.Start(startInfo);
        }

        /// <summary>
        /// Find searches all descendants; Single throws when the name matches no control or more
        /// than one.
        /// </summary>
        private static DataGridView Grid(Control view, string name = "connectionsDataGrid")
        {
            return (DataGridView)view.Controls.Find(name, true).Single();
        }

        private static string[] Rows(DataGridView grid)
        {
            // Each row becomes "name|type|product" from its first three cells; an empty cell adds
            // nothing, as in "Spare|FBUS|".
            return grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + "|" + r.Cells[1].Value + "|" + r.Cells[2].Value).ToArray();
        }

        private static void Select(DataGridView grid, int row)
        {
            // Moves the current cell to row's second column, then leaves that row as the only
            // selected one.
            grid.CurrentCell = grid[1, row];
            grid.ClearSelection();
            grid.Rows[row].Selected = true;
        }

        private static void Click(Control parent, string name)
        {
            ((Button)parent.Controls.Find(name, true).Single()).PerformClick();
        }

        private void WaitFor(Func<bool> condition)
        {
            AnswerDialogs(() =>
            {
                // Up to 500 × 20 ms = 10 s of polling, pumping messages each time; it runs inside
                // AnswerDialogs so a dialog raised meanwhile is answered instead of blocking.
                for (int i = 0; i < 500 && !condition(); i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
            });
            // Checked once more after the wait, so a condition never met fails the test.
            Assert.True(condition());
        }

        /// <summary>
        /// Runs an action during which the modal dialogs opened are answered Yes, or the answer given, and their texts kept.
        /// </summary>
        private void AnswerDialogs(Action action, DialogResult answer = DialogResult.Yes)
        {
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                // A WinForms timer ticks on the UI thread, also inside a modal dialog's message
                // loop; setting DialogResult closes that dialog. The list is copied with ToArray
                // because closing forms changes OpenForms.
                timer.Tick += (sender, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToArray())
                    {
                        m_DialogTexts.Add(AllText(form));
                        form.DialogResult = answer;
                    }
                };
                timer.Start();
                action();
            }
        }

        private static string AllText(Control control)
        {
            // Collects the text of the control and all its descendants recursively, one per line,
            // so assertions can look for any phrase of a dialog.
            StringBuilder text = new StringBuilder(control.Text).AppendLine();
            foreach (Control child in control.Controls)
            {
                text.Append(AllText(child));
            }
            return text.ToString();
        }
    }
}
