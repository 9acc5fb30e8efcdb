/*
 * Shows the connections held by a FuseController in a four-column grid, one row per connection
 * with its name, configuration type, product identity and a device icon, and lets the user add,
 * edit, rename, remove, refresh and reorder them. Controller events arrive on other threads; each
 * handler first waits on m_isSetToListeningState and then marshals its work through Invoke into
 * methods that take m_advancedConfigurationSyncObject and redraw rows through UpdateConnectionRow.
 * Every row keeps its Connection object in Tag, and FindConnectionRowIndex maps a connection Guid
 * back to a row index. The listening gate is opened either by Activate or by the subscription
 * callback started in the parameterless constructor. For add, remove and move, the buttons only
 * ask the controller to act, and the grid changes when the matching event comes back.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using FuseLib;
using Nokia.CareSuite.ConnectionManager.Dialogs;
using Nokia.CareSuite.ConnectionManager.Wizard;
using Nokia.CareSuite.WinForms.Controls;
using Nokia.CareSuite.WinForms.Forms;

namespace Nokia.CareSuite.ConnectionManager.UserControls
{
    /// <summary>
    /// A user control that mirrors the controller's connection list. All UI mutation runs on the
    /// thread that owns the handle. Two wait handles decide when events and clicks may proceed, and
    /// the Cursor property doubles as a busy flag between a click and the event that completes it.
    /// </summary>
    public class AdvancedConfiguration : UserControl
    {
        /// <summary>
        /// Cell indexes into each grid row, matching the order of the columns added in
        /// InitializeComponent: Name, Type, Product Type and the Devices image column. If the
        /// columns are reordered, these indexes must follow.
        /// </summary>
        private const int CELL_NAME = 0;
        private const int CELL_TYPE = 1;
        private const int CELL_TYPE_DESIGNATOR = 2;
        private const int CELL_INUSE = 3;

        /// <summary>
        /// Supplies connections, services and the exception service. Activate,
        /// UpdateServiceAdapterIcon and the click handlers dereference it without a null check, so
        /// it must be set before the view is activated or shown.
        /// </summary>
        private FuseController fuseController;
        /// <summary>
        /// The row the user asked to move. AddExistingConnections rebuilds every row after the
        /// order change, reselects the new row whose Tag is the same Connection reference, and then
        /// clears this field. Reselection therefore works only if GetConnections returns the same
        /// Connection instances.
        /// </summary>
        private DataGridViewRow m_movedRowOfConnection;
        /// <summary>
        /// The name text captured when editing starts. CellEndEdit writes it back whenever a rename
        /// is empty, fails validation or throws.
        /// </summary>
        private string _currentCellValue;

        /// <summary>
        /// Holds designer components. Dispose releases it only when disposing is true.
        /// </summary>
        private IContainer components;
        private TableLayoutPanel tblRoot;
        private OverviewArea OverviewArea;
        private CareSuiteButton buttonModify;
        private CareSuiteButton buttonAdd;
        private CareSuiteButton buttonDown;
        private CareSuiteButton buttonUp;
        private DataGridView connectionsDataGrid;
        private HeadingLabel lblAdvancedConfigurationHeading;
        private TableLayoutPanel tblAllButtonsContainer;
        private FlowLayoutPanel flowUpDownButtonsContainer;
        private FlowLayoutPanel flowToolButtonsContainer;
        private CareSuiteButton buttonRemove;
        private CareSuiteButton buttonRefresh;
        private Label lblAdvancedConfigurationStatusBar;
        private DataGridViewTextBoxColumn ColumnName;
        private DataGridViewTextBoxColumn ColumnType;
        private DataGridViewTextBoxColumn ColumnTypeDesignator;
        private DataGridViewImageColumn ColumnInUse;

        /// <summary>
        /// Most UI-changing methods lock this object. Monitor locks are reentrant, so nested calls
        /// on the UI thread (for example EnableDisableMainControl into EnableDisableMoveButtons
        /// into EnableDisableMoveUpButton) take it again without blocking.
        /// </summary>
        private readonly object m_advancedConfigurationSyncObject = new object();

        // The icon of a connection with no product: one blank image that every such row shows.
        private static readonly Bitmap s_deviceNotConnected = new Bitmap(1, 1);

        /// <summary>
        /// Self-starting variant. It builds the controls, forces a window handle so the
        /// IsHandleCreated checks pass and Invoke can marshal, and then subscribes to controller
        /// events on a thread-pool thread. SubscriptionCompletedCallback later enables the control
        /// and opens the listening gate.
        /// </summary>
        public AdvancedConfiguration()
        {
            try
            {
                // The initialization handle starts signaled so the grid's selection handlers,
                // which wait on either handle, are not blocked while rows are first filled.
                m_isInInitializationState = new ManualResetEvent(true);
                // The listening gate starts closed. Controller events and button clicks block in
                // WaitOne until it is set.
                m_isSetToListeningState = new ManualResetEvent(false);
                this.InitializeComponent();
                // Without a handle, IsHandleCreated would be false, every event handler would skip
                // its UI work, and the completion callback would not invoke
                // EnableDisableMainControl.
                this.CreateHandle();
                this.InitializeUI();

                // Subscribing returns at once when FuseController is still null, and this
                // constructor has not assigned one. Subscription takes effect only if the property
                // is set before the pool thread reaches the check.
                var respondToEvents = new PassEventSubscription(this.SubscribeToConnectionManagerControllerEvents);
                // The delegate's BeginInvoke queues the subscription on the thread pool, and the
                // callback runs on that pool thread rather than on the UI thread.
                respondToEvents.BeginInvoke(this.SubscriptionCompletedCallback, null);
            }
            catch (Exception e)
            {
                throw new Exception("An error occured while attempting to create the AdvancedConfiguration view.", e);
            }
        }

        /// <summary>
        /// The controller-supplied variant only builds the controls. It creates no handle, skips
        /// InitializeUI and does not subscribe, so the caller must follow it with Initialize and
        /// then Activate. Until Activate runs, the listening gate stays closed.
        /// </summary>
        [CLSCompliant(false)]
        public AdvancedConfiguration(FuseController fuseController)
        {
            try
            {
                m_isInInitializationState = new ManualResetEvent(true);
                m_isSetToListeningState = new ManualResetEvent(false);
                this.fuseController = fuseController;
                this.InitializeComponent();
            }
            catch (Exception e)
            {
                throw new Exception("An error occured while attempting to create the AdvancedConfiguration view.", e);
            }
        }

        #region Instance methods

        /// <summary>
        /// The parent control (dispatcher) will instantiate and set the controller 
        /// to this view.
        /// </summary>
        [CLSCompliant(false)]
        public FuseController FuseController
        {
            get
            {
                return fuseController;
            }
            set
            {
                // Replacing the controller leaves any handlers attached to the old instance's
                // FuseServices. Unsubscribe reads the current value, so Deactivate should run
                // before the property is swapped.
                fuseController = value;
            }
        }

        // for the sake of consistency across views we implementing Initialize(), Activate() and Deactivate() methods.
        public void Initialize()
        {
            // Needed after the controller-taking constructor, which does not call InitializeUI.
            // After the parameterless constructor it runs a second time and resets the same texts,
            // images and disabled button states.
            InitializeUI();
        }

        /// <summary>
        /// The order matters. The list is read and the events subscribed first, then the control is
        /// enabled (it starts disabled in InitializeComponent). Next the grid is filled and the
        /// move buttons are derived from the selection. Only after that does the gate open. Events
        /// arriving meanwhile wait in WaitOne and are applied to the finished grid.
        /// </summary>
        public void Activate()
        {
            var connections = fuseController.GetConnections();
            SubscribeToConnectionManagerControllerEvents();
            EnableDisableMainControl(true);
            AddExistingConnections(connections);
            EnableDisableMoveButtons(true);
            // Opening the gate before clearing the initialization state keeps at least one handle
            // signaled at every moment, so the grid's WaitAny handlers never block during this
            // switch.
            m_isSetToListeningState.Set();
            m_isInInitializationState.Reset();
        }

        /// <summary>
        /// Only the event handlers are detached. The grid keeps its rows and the listening gate
        /// stays open, so a later Activate rebuilds from a fresh GetConnections call.
        /// </summary>
        public void Deactivate()
        {
            UnsubscribeConnectionManagerControllerEvents();
        }

        /// <summary>
        /// Runs on the UI thread through Invoke from OnConnectionRemoved. An unknown Guid makes
        /// FindConnectionRowIndex throw; the wrapped exception travels back through Invoke and is
        /// reported by the event handler.
        /// </summary>
        private void RemoveConnectionFromUI(IDtlConnectionIdentifier dtlConnectionIdentifier)
        {
            try
            {
                lock (m_advancedConfigurationSyncObject)
                {
                    if (IsHandleCreated)
                    {
                        // find the selected connection to be removed
                        var index = FindConnectionRowIndex(dtlConnectionIdentifier.Guid);

                        // remove that connection
                        connectionsDataGrid.Rows.RemoveAt(index);

                        // select the previous connection if any
                        if (index - 1 > -1)
                        {
                            // The selection falls back to the row above the removed one. For
                            // example, removing index 2 of four rows selects index 1, and removing
                            // index 0 while rows remain selects the new row 0.
                            connectionsDataGrid.Rows[index - 1].Selected = true;
                        }
                        // otherwise select the first row if any
                        else if (index == 0 && connectionsDataGrid.Rows.Count > 0)
                        {
                            connectionsDataGrid.Rows[0].Selected = true;
                        }

                        // This call turns the buttons off by itself when the grid is empty. The
                        // block below also disables refresh and both move arrows for that case.
                        EnableDisableModifyAndRemoveButtons(true);

                        // if there is no connection available, disable modify and remove buttons
                        if (connectionsDataGrid.RowCount < 1)
                        {
                            buttonRefresh.Enabled = false;
                            EnableDisableModifyAndRemoveButtons(false);
                            EnableDisableMoveButtons(false);
                        }

                        UpdateStatusBarWithConnectionCount(connectionsDataGrid.Rows.Count);
                        // Clears the wait cursor that buttonRemove_Click may still be showing, so
                        // the Cursor busy check lets the next click through.
                        Cursor = Cursors.Default;
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("An error occured while attempting to remove a Connection from the UI.", e);
            }
        }

        /// <summary>
        /// Copies name, configuration name, product identity and the base device icon from the
        /// row's Tag into its cells. A connection without a Configuration leaves the row untouched.
        /// The handle test lets this run either when a handle exists or, before one exists, on the
        /// creating thread.
        /// </summary>
        private void SetConnectionInformationToUI(DataGridViewRow connectionRow)
        {
            try
            {
                lock (m_advancedConfigurationSyncObject)
                {
                    if (IsHandleCreated || (!IsHandleCreated && !InvokeRequired))
                    {
                        var connection = (Connection)(connectionRow.Tag);

                        var connectionConfiguration = connection.Configuration;
                        if (connectionConfiguration != null)
                        {
                            connectionRow.Cells[CELL_NAME].Value = connection.FriendlyName;
                            connectionRow.Cells[CELL_TYPE].Value = connectionConfiguration.FriendlyName;

                            // The icon and tooltip are always replaced rather than appended. That
                            // lets UpdateServiceAdapterIcon add its suffix on each update without
                            // the text piling up.
                            if (connection.IsProductConnected)
                            {
                                connectionRow.Cells[CELL_INUSE].Value = ConnectionManagerResources.DeviceConnectedIcon;
                                connectionRow.Cells[CELL_INUSE].ToolTipText = @"Product is connected.";
                            }
                            else
                            {
                                // Uses the shared blank bitmap so UpdateServiceAdapterIcon always
                                // has a bitmap to append to. AddBitmapToBitmap draws into a new
                                // bitmap and does not change this shared one.
                                connectionRow.Cells[CELL_INUSE].Value = s_deviceNotConnected;
                                connectionRow.Cells[CELL_INUSE].ToolTipText = @"Product is not connected.";
                            }

                            connectionRow.Cells[CELL_TYPE_DESIGNATOR].Value = connection.ProductIdentity;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("An error occured while attempting to set the connection information to the UI.", e);
            }
        }

        /// <summary>
        /// Only a connected product changes the designator cell here, with a null or empty identity
        /// written as an empty string. For a disconnected product the cell keeps what
        /// SetConnectionInformationToUI wrote.
        /// </summary>
        private void SetDeviceInformationToUI(DataGridViewRow connectionRow)
        {
            try
            {
                lock (m_advancedConfigurationSyncObject)
                {
                    var connection = (Connection)(connectionRow.Tag);

                    if (IsHandleCreated || (!IsHandleCreated && !InvokeRequired && connection != null))
                    {
                        // Get the configuration which can be NULL
                        var connectionConfiguration = connection.Configuration;
                        if (connectionConfiguration == null)
                        {
                            return;
                        }

                        // First take care about the device itself
                        if (connection.IsProductConnected)
                        {
                            if (connection.ProductIdentity != null && connection.ProductIdentity.Length != 0)
                            {
                                connectionRow.Cells[CELL_TYPE_DESIGNATOR].Value = connection.ProductIdentity;
                            }
                            else
                            {
                                connectionRow.Cells[CELL_TYPE_DESIGNATOR].Value = "";
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("An error occured while attempting to set the device information to the UI.", e);
            }
        }

        /// <summary>
        /// Called through Invoke from OnDeviceIdentified. A null identifier is ignored, and a Guid
        /// with no row throws from FindConnectionRowIndex; that exception is wrapped and returned
        /// to the event handler.
        /// </summary>
        private void SetTypeDesignatorInformationToUI(IDtlConnectionIdentifier dtlConnectionIdentifier, string deviceName)
        {
            try
            {
                lock (m_advancedConfigurationSyncObject)
                {
                    if (IsHandleCreated || (!IsHandleCreated && !InvokeRequired))
                    {
                        if (dtlConnectionIdentifier != null)
                        {
                            var index = FindConnectionRowIndex(dtlConnectionIdentifier.Guid);
                            connectionsDataGrid.Rows[index].Cells[CELL_TYPE_DESIGNATOR].Value = deviceName;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("An error occured while attempting to set the type designator information to the UI.", e);
            }
        }

        /// <summary>
        /// Hands the exception to the controller's exception service under this view's source name,
        /// with showToUser deciding whether the user sees it, and traces it. Without a service it
        /// throws instead, and because the callers sit in catch blocks, that new exception leaves
        /// the event or click handler.
        /// </summary>
        private void ReportException(Exception exceptionToReport, bool showToUser)
        {
            if (FuseController.ExceptionService != null)
            {
                FuseController.ExceptionService.ReportException(
                    "Nokia.ConnectionManager.UserControls.AdvancedConfiguration",
                    exceptionToReport,
                    showToUser);

                Trace.WriteLine("Exception from Nokia.ConnectionManager.UserControls.AdvancedConfiguration: " +
                                exceptionToReport);
            }
            else
            {
                throw new Exception(
                    "An error occurred while attempting to report an exception. The " +
                    "ConnectionManagerController.ExceptionService property has not been set.");
            }
        }

        /// <summary>
        /// Chooses between two resource formats by count and passes the count as the first format
        /// argument. A count of 1 uses the single-connection text; 0, 2 or any other value uses the
        /// plural text.
        /// </summary>
        private void UpdateStatusBarWithConnectionCount(int connectionCount)
        {
            try
            {
                lock (m_advancedConfigurationSyncObject)
                {
                    if (connectionCount == 1)
                    {
                        lblAdvancedConfigurationStatusBar.Text =
                            String.Format(
                                ConnectionManagerResources.AdvancedConfiguration_StatusBar_ActiveConnectionsCountOneConnection,
                                connectionCount.ToString());
                    }
                    else
                    {
                        lblAdvancedConfigurationStatusBar.Text =
                            String.Format(
                                ConnectionManagerResources.AdvancedConfiguration_StatusBar_ActiveConnectionsCount,
                                connectionCount.ToString());
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("An error occured while attempting to update the status bar with the count of the connections.", e);
            }
        }

        /// <summary>
        /// Attaches the seven controller event handlers, or does nothing when FuseController is
        /// null. C# events accept the same handler twice, so each call adds another copy. Calls
        /// must be paired with UnsubscribeConnectionManagerControllerEvents, or every event would
        /// be handled more than once.
        /// </summary>
        private void SubscribeToConnectionManagerControllerEvents()
        {
            try
            {
                if (FuseController != null)
                {
                    FuseController.FuseServices.ConnectionAdded += OnConnectionAdded;
                    FuseController.FuseServices.ConnectionRemoved += OnConnectionRemoved;
                    FuseController.FuseServices.ConnectionModified += OnConnectionModified;
                    FuseController.FuseServices.ConnectionOrderChanged += OnConnectionOrderChanged;
                    FuseController.FuseServices.DeviceConnected += OnDeviceConnected;
                    FuseController.FuseServices.DeviceDisconnected += OnDeviceDisconnected;
                    FuseController.FuseServices.DeviceIdentified += OnDeviceIdentified;
                }
            }
            catch (Exception e)
            {
                throw new Exception(
                    "An error occured while attempting to subscribe to the ConnectionManagerController's events.", e);
            }
        }

        /// <summary>
        /// Each removal takes off one attached copy. Removing a handler that is not attached does
        /// nothing, so calling this without a prior subscribe is harmless.
        /// </summary>
        private void UnsubscribeConnectionManagerControllerEvents()
        {
            try
            {
                if (FuseController != null)
                {
                    FuseController.FuseServices.ConnectionAdded -= OnConnectionAdded;
                    FuseController.FuseServices.ConnectionRemoved -= OnConnectionRemoved;
                    FuseController.FuseServices.ConnectionModified -= OnConnectionModified;
                    FuseController.FuseServices.ConnectionOrderChanged -= OnConnectionOrderChanged;
                    FuseController.FuseServices.DeviceConnected -= OnDeviceConnected;
                    FuseController.FuseServices.DeviceDisconnected -= OnDeviceDisconnected;
                    FuseController.FuseServices.DeviceIdentified -= OnDeviceIdentified;
                }
            }
            catch (Exception e)
            {
                throw new Exception(
                    "An error occured while attempting to unsubscribe from the ConnectionManagerController's events.", e);
            }
        }

        /// <summary>
        /// Applies resource texts and images and starts with refresh, modify, remove and both move
        /// buttons disabled. The buttons are turned on again when rows exist.
        /// </summary>
        private void InitializeUI()
        {
            try
            {
                OverviewArea.OverviewText = ConnectionManagerResources.ConnectionManagerOverviewArea;
                buttonUp.Image = ConnectionManagerResources.MoveUpArrow;
                buttonDown.Image = ConnectionManagerResources.MoveDownArrow;
                buttonAdd.Text = ConnectionManagerResources.ButtonAdd;
                buttonModify.Text = ConnectionManagerResources.ButtonModify;
                buttonRemove.Text = ConnectionManagerResources.ButtonRemove;
                buttonRefresh.Enabled = false;
                EnableDisableModifyAndRemoveButtons(false);
                EnableDisableMoveButtons(false);
                lblAdvancedConfigurationHeading.Text = ConnectionManagerResources.AdvancedConfiguration_Header;

                // Tooltips stay up for 5000 ms, appear without delay and take 500 ms to reappear
                // when moving between buttons. ShowAlways shows them even while the form is not
                // active.
                var toolTipProvider = new ToolTip {AutoPopDelay = 5000, InitialDelay = 0, ReshowDelay = 500, ShowAlways = true};
                toolTipProvider.SetToolTip(buttonUp, ConnectionManagerResources.ButtonUpToolTip);
                toolTipProvider.SetToolTip(buttonDown, ConnectionManagerResources.ButtonDownToolTip);
                toolTipProvider.SetToolTip(buttonRefresh, ConnectionManagerResources.ButtonRefreshToolTip);
                toolTipProvider.SetToolTip(buttonAdd, ConnectionManagerResources.ButtonAddToolTip);
                toolTipProvider.SetToolTip(buttonModify, ConnectionManagerResources.ButtonModifyToolTip);
                toolTipProvider.SetToolTip(buttonRemove, ConnectionManagerResources.ButtonRemoveToolTip);
            }
            catch (Exception e)
            {
                throw new Exception("An error occured while attempting to initialize the UI.", e);
            }
        }

        /// <summary>
        /// When true, the enabled state is not forced: each arrow is derived from the selected
        /// row's position. When false, both arrows are turned off with their disabled images.
        /// </summary>
        private void EnableDisableMoveButtons(bool enabled)
        {
            try
            {
                lock (m_advancedConfigurationSyncObject)
                {
                    if (enabled)
                    {
                        UpdateMoveButtonsStatesAccordingToSelection();
                    }
                    else
                    {
                        EnableDisableMoveDownButton(enabled, false);
                        EnableDisableMoveUpButton(enabled, false);
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("An error occured while attempting to enable or disable move buttons.", e);
            }
        }

        /// <summary>
        /// When enabling, the normal arrow is shown. When disabling, the pressed arrow is shown
        /// during a click in progress (useIsPressedImage) and the greyed arrow otherwise.
        /// Properties are assigned only on change. Refresh repaints at once, because the click
        /// handler keeps the UI thread busy in a controller call before the message loop could
        /// paint.
        /// </summary>
        private void EnableDisableMoveDownButton(bool enabled, bool useIsPressedImage)
        {
            try
            {
                lock (m_advancedConfigurationSyncObject)
                {
                    if (enabled)
                    {
                        if (buttonDown.Enabled != enabled)
                        {
                            buttonDown.Enabled = enabled;
                        }

                        if (buttonDown.Image != ConnectionManagerResources.MoveDownArrow)
                        {
                            buttonDown.Image = ConnectionManagerResources.MoveDownArrow;
                        }
                    }
                    else
                    {
                        if (useIsPressedImage)
                        {
                            if (buttonDown.Image != ConnectionManagerResources.MoveDownArrowPressed)
                            {
                                buttonDown.Image = ConnectionManagerResources.MoveDownArrowPressed;
                            }
                        }
                        else
                        {
                            if (buttonDown.Image != ConnectionManagerResources.MoveDownArrowDisabled)
                            {
                                buttonDown.Image = ConnectionManagerResources.MoveDownArrowDisabled;
                            }
                        }

                        if (buttonDown.Enabled != enabled)
                        {
                            buttonDown.Enabled = enabled;
                        }
                    }

                    buttonDown.Refresh();
                }
            }
            catch (Exception e)
            {
                throw new Exception("An error occured while attempting to enable or disable move down button.", e);
            }
        }

        /// <summary>
        /// Mirrors EnableDisableMoveDownButton for the up arrow, with the same image choice and the
        /// same immediate repaint.
        /// </summary>
        private void EnableDisableMoveUpButton(bool enabled, bool useIsPressedImage)
        {
            try
            {
                lock (m_advancedConfigurationSyncObject)
                {
                    if (enabled)
                    {
                        if (buttonUp.Enabled != enabled)
                        {
                            buttonUp.Enabled = enabled;
                        }

                        if (buttonUp.Image != ConnectionManagerResources.MoveUpArrow)
                        {
                            buttonUp.Image = ConnectionManagerResources.MoveUpArrow;
                        }
                    }
                    else
                    {
                        if (useIsPressedImage)
                        {
                            if (buttonUp.Image != ConnectionManagerResources.MoveUpArrowPressed)
                            {
                                buttonUp.Image = ConnectionManagerResources.MoveUpArrowPressed;
                            }
                        }
                        else
                        {
                            if (buttonUp.Image != ConnectionManagerResources.MoveUpArrowDisabled)
                            {
                                buttonUp.Image = ConnectionManagerResources.MoveUpArrowDisabled;
                            }
                        }

                        if (buttonUp.Enabled != enabled)
                        {
                            buttonUp.Enabled = enabled;
                        }
                    }

                    buttonUp.Refresh();
                }
            }
            catch (Exception e)
            {
                throw new Exception("An error occured while attempting to enable or disable move up button.", e);
            }
        }

        /// <summary>
        /// An empty grid forces both buttons off whatever the argument says. There is no check on
        /// selection, so with rows present they are enabled even if nothing is selected.
        /// </summary>
        private void EnableDisableModifyAndRemoveButtons(bool enabled)
        {
            var localEnable = enabled;

            lock (m_advancedConfigurationSyncObject)
            {
                if (connectionsDataGrid.RowCount < 1)
                {
                    localEnable = false;
                }

                buttonModify.Enabled = localEnable;
                buttonRemove.Enabled = localEnable;

                buttonModify.Refresh();
                buttonRemove.Refresh();
            }
        }

        /// <summary>
        /// Switches the whole user control. Disabling also greys both arrows but leaves modify and
        /// remove as they were, since a disabled parent already blocks them. Enabling re-derives
        /// the arrows and turns modify and remove on when rows exist.
        /// </summary>
        internal void EnableDisableMainControl(bool enabled)
        {
            lock (m_advancedConfigurationSyncObject)
            {
                Enabled = enabled;
                EnableDisableMoveButtons(enabled);
                if (enabled)
                {
                    EnableDisableModifyAndRemoveButtons(true);
                }
            }
        }

        /// <summary>
        /// Puts the freshly fetched Connection into the row's Tag before redrawing, so later clicks
        /// and renames work on the updated object rather than the old one.
        /// </summary>
        private void ReportModifiedConnection(Connection connection)
        {
            try
            {
                lock (m_advancedConfigurationSyncObject)
                {
                    if (IsHandleCreated)
                    {
                        var index = FindConnectionRowIndex(connection.Guid);
                        connectionsDataGrid.Rows[index].Tag = connection;

                        UpdateConnectionRow(connectionsDataGrid.Rows[index]);
                        EnableDisableModifyAndRemoveButtons(true);

                        Cursor = Cursors.Default;
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("An error occured while attempting to report modified connection.", e);
            }
        }

        /// <summary>
        /// Runs on the UI thread through Invoke from OnConnectionAdded. It appends a row for the
        /// new connection, redraws every row (so the service-adapter icon and status text stay
        /// current), enables the buttons and selects row 0 only when it is the sole row. Exceptions
        /// are reported here, so nothing propagates back through Invoke.
        /// </summary>
        private void AddConnection(ConnectionIdentifierEventArgs args)
        {
            try
            {
                lock (m_advancedConfigurationSyncObject)
                {
                    if (IsHandleCreated)
                    {
                        var connection = FuseController.GetConnection(args.DtlConnectionIdentifier);

                        var newRow = new DataGridViewRow();
                        newRow.Tag = connection;

                        connectionsDataGrid.Rows.Add(newRow);

                        for (var i = 0; i < connectionsDataGrid.RowCount; i++)
                        {
                            UpdateConnectionRow(connectionsDataGrid.Rows[i]);
                        }

                        if (connectionsDataGrid.Rows.Count > 0)
                        {
                            buttonRefresh.Enabled = true;
                            EnableDisableModifyAndRemoveButtons(true);
                            EnableDisableMoveButtons(true);

                            if (connectionsDataGrid.RowCount == 1)
                            {
                                connectionsDataGrid.Rows[0].Selected = true;
                            }
                        }
                        else
                        {
                            buttonRefresh.Enabled = false;
                            EnableDisableModifyAndRemoveButtons(false);
                            EnableDisableMoveButtons(false);
                        }

                        UpdateStatusBarWithConnectionCount(connectionsDataGrid.Rows.Count);

                        // A non-zero error code still leaves the new row in the grid; the dialog
                        // only warns. ShowDialog keeps the UI thread here until it is closed,
                        // which also keeps the event thread waiting in its Invoke call.
                        if (args.ErrorCode != 0)
                        {
                            var formInfoConnectionAddingFailed = new UserInteractionDialog(
                                UserInteractionDialog.DialogCode.UserInteractionDialogCodeWarning,
                                UserInteractionDialog.DialogType.DialogTypeWarning,
                                ConnectionManagerResources.AddConnectionInfoDialog_Title,
                                ConnectionManagerResources.AddConnectionInfoDialog_Message,
                                null,
                                UserInteractionDialog.ChoiceSet.ChoiceSetOK);

                            formInfoConnectionAddingFailed.ShowDialog();
                        }
                    }

                    // Resets the wait cursor set by buttonAdd_Click even when the handle is gone,
                    // so the busy check does not stay stuck.
                    Cursor = Cursors.Default;
                }
            }
            catch (Exception e)
            {
                ReportException(new Exception("An error occured while attempting to add a connection to the DataGrid.", e), true);
            }
        }

        /// <summary>
        /// Rebuilds the grid from a full list. Activate and OnConnectionOrderChanged both use it. A
        /// null list keeps the current rows but still refreshes button states and the status text.
        /// Layout is suspended around the rebuild so the grid does not lay itself out once per
        /// added row.
        /// </summary>
        private void AddExistingConnections(ReadOnlyCollection<Connection> connections)
        {
            try
            {
                lock (m_advancedConfigurationSyncObject)
                {
                    SuspendLayout();
                    connectionsDataGrid.SuspendLayout();

                    if (connections != null)
                    {
                        // Clearing first makes the loop index equal the row index, so Rows[i] is
                        // the row just added.
                        connectionsDataGrid.Rows.Clear();

                        var connectionCount = connections.Count;
                        for (var i = 0; i < connectionCount; i++)
                        {
                            var newRow = new DataGridViewRow();
                            newRow.Tag = connections[i];

                            connectionsDataGrid.Rows.Add(newRow);

                            UpdateConnectionRow(connectionsDataGrid.Rows[i]);
                        }
                    }

                    // If there is some connection available, select the first row by default
                    if (connectionsDataGrid.Rows.Count > 0)
                    {
                        buttonRefresh.Enabled = true;
                        EnableDisableModifyAndRemoveButtons(true);
                        EnableDisableMoveButtons(true);
                        // The first row is selected by default. A remembered moved row, handled
                        // below, is selected after it.
                        connectionsDataGrid.Rows[0].Selected = true;
                    }
                    else
                    {
                        buttonRefresh.Enabled = false;
                        EnableDisableModifyAndRemoveButtons(false);
                        EnableDisableMoveButtons(false);
                    }

                    UpdateStatusBarWithConnectionCount(connectionsDataGrid.Rows.Count);

                    // Matches by reference on the Tag objects, not by Guid. For example, if the
                    // connection at row 2 was moved up and GetConnections returns the same
                    // instance now at index 1, that row becomes selected.
                    if (m_movedRowOfConnection != null)
                    {
                        foreach (DataGridViewRow row in connectionsDataGrid.Rows)
                        {
                            if (ReferenceEquals(m_movedRowOfConnection.Tag as Connection, row.Tag as Connection))
                            {
                                row.Selected = true;
                            }
                        }

                        m_movedRowOfConnection = null;
                    }

                    // Passing false resumes layout without forcing an immediate layout pass.
                    connectionsDataGrid.ResumeLayout(false);
                    ResumeLayout(false);
                }
            }
            catch (Exception e)
            {
                ReportException(new Exception("An error occured while attempting to add the connections to the DataGrid.", e), true);
            }
        }

        /// <summary>
        /// The order is required. SetConnectionInformationToUI writes the base icon and tooltip,
        /// and UpdateServiceAdapterIcon then appends to them; reversing the two would overwrite the
        /// adapter icon. The status text is rewritten for each row updated.
        /// </summary>
        private void UpdateConnectionRow(DataGridViewRow connectionRow)
        {
            SetConnectionInformationToUI(connectionRow);
            SetDeviceInformationToUI(connectionRow);
            UpdateServiceAdapterIcon(connectionRow);
            UpdateStatusBarWithConnectionCount(connectionsDataGrid.Rows.Count);
        }

        /// <summary>
        /// Only the row whose Guid equals the service adapter's paired connection gets an extra
        /// icon. Both services are queried before the lock is taken. The adapter icon is drawn to
        /// the right of the current cell image, and a sentence is appended to the tooltip. This
        /// does not accumulate, provided the connection has a Configuration, so the base values are
        /// reset first.
        /// </summary>
        private void UpdateServiceAdapterIcon(DataGridViewRow connectionRow)
        {
            var connection = (Connection)(connectionRow.Tag);

            var pairedConnection = fuseController.FuseServices.GetServiceAdapterPairedConnection();
            if (pairedConnection == null || !connection.Guid.Equals(pairedConnection.Guid))
            {
                // This connection is not paired to the service adapter, 
                // so no icon update needed to be done.
                return;
            }

            lock (m_advancedConfigurationSyncObject)
            {
                if (IsHandleCreated || (!IsHandleCreated && !InvokeRequired))
                {
                    // The connected or not-connected adapter icon is chosen from whether
                    // IsCu4Connected reports true.
                    if (fuseController.FuseServices.IsCu4Connected())
                    {
                        var resultImage = AddBitmapToBitmap(
                            (Bitmap)connectionRow.Cells[CELL_INUSE].Value,
                            ConnectionManagerResources.ServiceAdapterConnected);

                        connectionRow.Cells[CELL_INUSE].Value = resultImage;

                        connectionRow.Cells[CELL_INUSE].ToolTipText +=
                            @" Service adapter is binded to this connection and connected to the PC.";
                    }
                    else
                    {
                        var resultImage = AddBitmapToBitmap(
                            (Bitmap)connectionRow.Cells[CELL_INUSE].Value,
                            ConnectionManagerResources.ServiceAdapterNotConnected);

                        connectionRow.Cells[CELL_INUSE].Value = resultImage;

                        connectionRow.Cells[CELL_INUSE].ToolTipText +=
                            @" Service adapter is binded to this connection but not connected to the PC.";
                    }
                }
            }
        }

        /// <summary>
        /// Places addedImage 8 px to the right of original on a transparent canvas as tall as the
        /// taller image. For example, a 1×1 original and a 20×12 addedImage give a 29×12 bitmap
        /// with addedImage at x = 9. A null original returns a copy of addedImage. Any failure,
        /// including a null addedImage, returns original, or addedImage when original is null.
        /// </summary>
        private Bitmap AddBitmapToBitmap(Bitmap original, Bitmap addedImage)
        {
            try
            {
                var spaceAdded = 8;

                if (addedImage == null)
                {
                    throw new ArgumentNullException("addedImage");
                }

                Bitmap result;
                if (original == null)
                {
                    result = new Bitmap(addedImage.Width, addedImage.Height);
                }
                else
                {
                    result = new Bitmap(
                         original.Width + spaceAdded + addedImage.Width,
                        original.Height > addedImage.Height ? original.Height : addedImage.Height);
                }

                using (var resultGraphics = Graphics.FromImage(result))
                {
                    resultGraphics.Clear(Color.Transparent);

                    if (original == null)
                    {
                        resultGraphics.DrawImage(
                            addedImage, 
                            new Rectangle(0, 0, addedImage.Width, addedImage.Height));
                    }
                    else
                    {
                        resultGraphics.DrawImage(
                            original, 
                            new Rectangle(0, 0, original.Width, original.Height));

                        resultGraphics.DrawImage(
                            addedImage, 
                            new Rectangle(
                                original.Width + spaceAdded, 
                                0, 
                                addedImage.Width, 
                                addedImage.Height));
                    }
                }

                return result;
            }
            catch (Exception)
            {
                if (original == null)
                {
                    return addedImage;
                }

                return original;
            }
        }

        /// <summary>
        /// Linear scan returning the first row whose Tag connection has this Guid. When none
        /// matches it throws rather than returning -1, and the device event handlers rely on that
        /// throw to fall back to the service-adapter connection.
        /// </summary>
        private int FindConnectionRowIndex(string connectionGuid)
        {
            var connectionCount = connectionsDataGrid.RowCount;
            for (var i = 0; i < connectionCount; i++)
            {
                var connectionRowTag = connectionsDataGrid.Rows[i].Tag as Connection;
                if (connectionRowTag.Guid.Equals(connectionGuid))
                {
                    return i;
                }
            }

            throw new Exception("Connection was not found (ID = " + connectionGuid + ")");
        }

        /// <summary>
        /// Works on the first selected row only. Up is off at index 0, and down is off when the
        /// index exceeds RowCount - 2, which is the last row. With three rows, index 0 gives up off
        /// and down on, index 2 gives up on and down off, and a single row turns both off. With no
        /// selection, the buttons keep their state.
        /// </summary>
        private void UpdateMoveButtonsStatesAccordingToSelection()
        {
            DataGridViewRow selectedRow = null;

            try
            {
                lock (m_advancedConfigurationSyncObject)
                {
                    if (connectionsDataGrid.SelectedRows != null && connectionsDataGrid.SelectedRows.Count > 0)
                    {
                        selectedRow = connectionsDataGrid.SelectedRows[0];
                    }

                    if (selectedRow != null)
                    {
                        if (selectedRow.Index < 1)
                        {
                            EnableDisableMoveUpButton(false, false);
                        }
                        else
                        {
                            EnableDisableMoveUpButton(true, false);
                        }

                        if (selectedRow.Index > (connectionsDataGrid.RowCount - 2))
                        {
                            EnableDisableMoveDownButton(false, false);
                        }
                        else
                        {
                            EnableDisableMoveDownButton(true, false);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("An error occured while attempting to update move buttons states according to selection.", e);
            }
        }

        /// <summary>
        /// Validates name, Guid and configuration as an edit of an existing connection and returns
        /// only the result. CellEndEdit uses false to restore the previous name.
        /// </summary>
        private bool ValidateConnectionParameters(ModifiableConnection modifiableConnection)
        {
            // validate parameters
            var connectionParameterValidator = new ConnectionParameterValidator(
                modifiableConnection.FriendlyName,
                modifiableConnection.Guid,
                modifiableConnection.Configuration,
                fuseController.FuseServices);
            var isValidationSucceeded = connectionParameterValidator.Validate(ParameterValidationReason.EditConnection);
            

            return isValidationSucceeded;
        }

        /// <param name="previousIndex">The connection's current index position.</param>
        /// <param name="newIndex">Desired new index position.</param>
        private void MoveConnection(int previousIndex, int newIndex)
        {
            var connectionBeingMoved = connectionsDataGrid.Rows[previousIndex].Tag as DtlConnectionIdentifier;
            DtlConnectionIdentifier connectionToChangePositionTo;

            if (previousIndex < newIndex)
            {
                // move connection down
                connectionToChangePositionTo = connectionsDataGrid.Rows[newIndex].Tag as DtlConnectionIdentifier;
                fuseController.MoveConnectionAfter(connectionBeingMoved, connectionToChangePositionTo);
            }
            else
            {
                // move connection up
                connectionToChangePositionTo = connectionsDataGrid.Rows[newIndex].Tag as DtlConnectionIdentifier;
                fuseController.MoveConnectionBefore(connectionBeingMoved, connectionToChangePositionTo);
            }
        }

        #endregion //Instance methods

        #region Event handlers

        /// <summary>
        /// Signaled from construction until listening opens. Only the grid's SelectionChanged and
        /// CellValueChanged handlers wait on it, through WaitAny, so grid events raised while rows
        /// are first filled do not block.
        /// </summary>
        private ManualResetEvent m_isInInitializationState;
        /// <summary>
        /// The gate for controller events and button clicks. It is set by Activate or
        /// SubscriptionCompletedCallback, and also by Dispose so that threads blocked in WaitOne
        /// are released before the handles are closed.
        /// </summary>
        private ManualResetEvent m_isSetToListeningState;

        /// <summary>
        /// Runs on the pool thread after subscription finishes. It enables the control on the UI
        /// thread through a synchronous Invoke first, and only then opens the gate. Events that
        /// waited are therefore applied to an enabled view.
        /// </summary>
        private void SubscriptionCompletedCallback(IAsyncResult result)
        {
            Trace.WriteLine("SubscriptionCompletedCallback in AdvancedConfiguration:" + Thread.CurrentThread.ManagedThreadId + ".");

            if (IsHandleCreated)
            {
                MethodInvoker actionDelegateEnableDiableMainControl = () => EnableDisableMainControl(true);

                Invoke(actionDelegateEnableDiableMainControl);
            }

            m_isSetToListeningState.Set();
            m_isInInitializationState.Reset();
        }

        /// <summary>
        /// Refreshes product presence and identity on the event thread, so the COM reads do not run
        /// on the UI thread. It then marshals the row update and, for a non-zero error code, a
        /// warning dialog. Each Invoke blocks this thread until the UI work finishes.
        /// </summary>
        private void OnConnectionModified(object sender, ConnectionIdentifierEventArgs args)
        {
            try
            {
                // Blocks the event thread until the view is listening. Events raised during setup
                // are held here rather than dropped.
                m_isSetToListeningState.WaitOne();

                if (IsHandleCreated)
                {
                    var modifiedConnection = FuseController.GetConnection(args.DtlConnectionIdentifier);

                    UpdateConnectionPresenceAndIdentificationStates(modifiedConnection);

                    // Execute the invocation required part on the proper thread.
                    MethodInvoker actionDelegateReportModifiedConnection =
                        () => ReportModifiedConnection(modifiedConnection);

                    Invoke(actionDelegateReportModifiedConnection);

                    if (args.ErrorCode != 0)
                    {
                        MethodInvoker actionDelegateShowConnectionModifiedWarning =
                            () => ShowConnectionModifiedWarning(args);

                        Invoke(actionDelegateShowConnectionModifiedWarning);
                    }
                }
            }
            catch (Exception exception)
            {
                ReportException(new Exception("An error occured while handling the OnConnectionModified event.", exception), true);
            }
        }

        /// <summary>
        /// Keeps the sync lock while the modal dialog is open, so another thread trying to take it
        /// waits until the dialog is closed.
        /// </summary>
        private void ShowConnectionModifiedWarning(ConnectionIdentifierEventArgs args)
        {
            lock (m_advancedConfigurationSyncObject)
            {
                var formInfoConnectionModificationFailed = new UserInteractionDialog(
                    UserInteractionDialog.DialogCode.UserInteractionDialogCodeWarning,
                    UserInteractionDialog.DialogType.DialogTypeWarning,
                    ConnectionManagerResources.ModifyConnectionInfoDialog_Title,
                    ConnectionManagerResources.ModifyConnectionInfoDialog_Message,
                    null,
                    UserInteractionDialog.ChoiceSet.ChoiceSetOK);

                formInfoConnectionModificationFailed.ShowDialog();
            }
        }

        /// <summary>
        /// Invoke is synchronous, so the controller's event thread waits until AddConnection,
        /// including any warning dialog, has finished. Once the handle is gone, the event is only
        /// traced.
        /// </summary>
        private void OnConnectionAdded(object sender, ConnectionIdentifierEventArgs args)
        {
            try
            {
                m_isSetToListeningState.WaitOne();
                if (IsHandleCreated)
                {
                    // ControllerEvents are received in a separate thread (callback needed)
                    // therefore we need to marshal the UI updating logic to this thread, otherwise it won't work.
                    MethodInvoker actionDelegateAddConnection = () => AddConnection(args);
                    Invoke(actionDelegateAddConnection);
                }
                else
                {
                    Trace.WriteLine(DateTime.Now + " Shutting down. No need to invoke any more.");
                }
            }
            catch (Exception e)
            {
                ReportException(new Exception("An error occured while handling the OnConnectionAdded event.", e), true);
            }
        }

        /// <summary>
        /// The removed row is found by the identifier's Guid on the UI thread. A failure there
        /// comes back through Invoke and is reported here.
        /// </summary>
        private void OnConnectionRemoved(object sender, ConnectionIdentifierEventArgs args)
        {
            try
            {
                m_isSetToListeningState.WaitOne();

                if (IsHandleCreated)
                {
                    // Execute the invocation required part on the proper thread.
                    MethodInvoker actionDelegateRemoveConnectionFromUI =
                        () => RemoveConnectionFromUI(args.DtlConnectionIdentifier);

                    Invoke(actionDelegateRemoveConnectionFromUI);
                }
            }
            catch (Exception exception)
            {
                ReportException(new Exception("An error occured while handling the OnConnectionRemoved event.", exception), true);
            }
        }

        /// <summary>
        /// First redraws the row matching the event's Guid. Any exception from that attempt,
        /// typically the not-found throw of FindConnectionRowIndex, triggers a second attempt on
        /// the row paired with the service adapter. If that row is missing too, the outer catch
        /// reports it.
        /// </summary>
        private void OnDeviceConnected(object sender, ConnectionIdentifierEventArgs e)
        {
            try
            {
                m_isSetToListeningState.WaitOne();
                if (IsHandleCreated)
                {
                    try
                    {
                        Invoke(new MethodInvoker(() => UpdateConnectionRow(connectionsDataGrid.Rows[FindConnectionRowIndex(e.DtlConnectionIdentifier.Guid)])));
                    }
                    catch (Exception)
                    {
                        // connection was not found with the GUID event. 
                        // Let's find out if the service adapter connection 
                        // has been connected 

                        if (IsHandleCreated)
                        {
                            var serviceAdapterConnection = FuseController.FuseServices.GetServiceAdapterPairedConnection();
                            if (serviceAdapterConnection != null)
                            {
                                Invoke(new MethodInvoker(() => UpdateConnectionRow(connectionsDataGrid.Rows[FindConnectionRowIndex(serviceAdapterConnection.Guid)])));
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                ReportException(new Exception("An error occured while handling the OnDeviceConnected event.", exception), true);
            }
        }

        /// <summary>
        /// Same two-step lookup as OnDeviceConnected. The redraw resets the base icon to the blank
        /// bitmap and the "not connected" tooltip when the product is gone.
        /// </summary>
        private void OnDeviceDisconnected(object sender, ConnectionIdentifierEventArgs e)
        {
            try
            {
                m_isSetToListeningState.WaitOne();

                if (IsHandleCreated)
                {
                    try
                    {
                        Invoke(new MethodInvoker(() => UpdateConnectionRow(connectionsDataGrid.Rows[FindConnectionRowIndex(e.DtlConnectionIdentifier.Guid)])));
                    }
                    catch (Exception)
                    {
                        // cu4 connection was not found with the GUID event. 

                        if (IsHandleCreated)
                        {
                            var serviceAdapterConnection = FuseController.FuseServices.GetServiceAdapterPairedConnection();
                            if (serviceAdapterConnection != null)
                            {
                                Invoke(new MethodInvoker(() => UpdateConnectionRow(connectionsDataGrid.Rows[FindConnectionRowIndex(serviceAdapterConnection.Guid)])));
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                ReportException(new Exception("An error occured while handling the OnDeviceDisconnected event.", exception), true);
            }
        }

        /// <summary>
        /// Only the empty string is filtered out. A null IdentityValue still passes the check and
        /// is written into the designator cell as a null value.
        /// </summary>
        private void OnDeviceIdentified(object sender, MobileDeviceEventArgs e)
        {
            try
            {
                Trace.WriteLine("OnDeviceIdentified event received:" + Thread.CurrentThread.ManagedThreadId + ".");
                m_isSetToListeningState.WaitOne();
                if ((e != null) && (e.IdentityValue != string.Empty) && (IsHandleCreated))
                {
                    MethodInvoker actionDelegateSetTypeDesignatorInformationToUI =
                        () => SetTypeDesignatorInformationToUI(e.DtlConnectionIdentifier, e.IdentityValue);

                    Invoke(actionDelegateSetTypeDesignatorInformationToUI);
                }
            }
            catch (Exception exception)
            {
                ReportException(new Exception("An error occured while handling the DeviceIdentified event.", exception), true);
            }
        }

        private void OnConnectionReservationStateChanged(object sender, ConnectionEventArgs e)
        {
            try
            {
                m_isSetToListeningState.WaitOne();
                if (e != null && e.Connection != null && IsHandleCreated)
                {
                }
            }
            catch (Exception exception)
            {
                ReportException(new Exception("An error occured while handling the OnConnectionReservationStateChanged event.", exception), true);
            }
        }

        /// <summary>
        /// Reads the new order on the event thread, then rebuilds the grid, re-derives the move
        /// buttons and resets the cursor through three separate synchronous Invoke calls. The
        /// cursor reset ends the wait state set by buttonUp_Click or buttonDown_Click.
        /// </summary>
        private void OnConnectionOrderChanged(object sender, EventArgs e)
        {
            try
            {
                m_isSetToListeningState.WaitOne();
                if (IsHandleCreated)
                {
                    var connections = FuseController.GetConnections();
                    Invoke(new MethodInvoker(() => AddExistingConnections(connections)));

                    MethodInvoker actionDelegateEnableDiableMainControl = () => EnableDisableMoveButtons(true);

                    Invoke(actionDelegateEnableDiableMainControl);

                    MethodInvoker actionDelegateChangeMouseCursorToDefault = () => Cursor = Cursors.Default;

                    Invoke(actionDelegateChangeMouseCursorToDefault);
                }
            }
            catch (Exception exception)
            {
                ReportException(new Exception("An error occured while handling the OnConnectionOrderChanged event.", exception), true);
            }
        }

        /// <summary>
        /// Ends the wait cursor set by buttonAdd_Click when the wizard reports a cancelled add, so
        /// the busy check accepts clicks again.
        /// </summary>
        private void OnConnectionAddingCancelled(object sender, EventArgs e)
        {
            Cursor = Cursors.Default;
        }

        #endregion //Event handler

        /// <summary>
        /// The Cursor acts as a busy flag: any non-default cursor means an earlier action is still
        /// running, and the click is ignored. A move asks the controller to place the selected
        /// connection before the one above it; for example, selecting row 3 moves it before row 2's
        /// connection. The grid and cursor are updated later by OnConnectionOrderChanged.
        /// </summary>
        private void buttonUp_Click(object sender, EventArgs e)
        {
            try
            {
                // A click before listening opens blocks the UI thread here until the gate is set.
                m_isSetToListeningState.WaitOne();
                lock (m_advancedConfigurationSyncObject)
                {
                    if (Cursor != Cursors.Default)
                    {
                        return;
                    }

                    Cursor = Cursors.WaitCursor;
                    // Shows the pressed up arrow, disabled, while the move request is in flight.
                    EnableDisableMoveUpButton(false, true);

                    DataGridViewRow row = null;
                    if (connectionsDataGrid != null && connectionsDataGrid.SelectedRows != null && connectionsDataGrid.SelectedRows.Count > 0)
                    {
                        row = connectionsDataGrid.SelectedRows[0];
                    }
                    else
                    {
                        Trace.WriteLine(DateTime.Now + " CS14-Fuse UI, No selection to move up.");
                        Cursor = Cursors.Default;
                        EnableDisableMoveButtons(false);
                    }

                    if (row != null)
                    {
                        var index = row.Index;

                        if (index > 0)
                        {
                            // Remembered so the rebuilt grid can reselect the moved connection
                            // instead of row 0.
                            m_movedRowOfConnection = row;

                            var rowUp = connectionsDataGrid.Rows[index - 1];
                            var connectionToMove = row.Tag as DtlConnectionIdentifier;
                            var connectionDownBeforeMoving = rowUp.Tag as DtlConnectionIdentifier;

                            // Both Tag values must convert to DtlConnectionIdentifier. If either
                            // does not, no move is requested.
                            if ((connectionToMove != null) && (connectionDownBeforeMoving != null))
                            {
                                FuseController.MoveConnectionBefore(connectionToMove, connectionDownBeforeMoving);
                            }
                        }
                        else
                        {
                            // Row 0 cannot move up, so the arrows are re-derived from the
                            // selection instead of requesting a move.
                            EnableDisableMoveButtons(true);
                        }
                    }
                    else
                    {
                        EnableDisableMoveButtons(true);
                    }
                }
            }
            catch (Exception exception)
            {
                Cursor = Cursors.Default;
                ReportException(new Exception("An error occurred while attempting to move up the selected Connection.", exception), true);
            }
        }

        /// <summary>
        /// Mirror of buttonUp_Click. It places the selected connection after the one below it; for
        /// example, row 1 of four rows moves after row 2's connection. The last row is refused by
        /// the index check.
        /// </summary>
        private void buttonDown_Click(object sender, EventArgs e)
        {
            try
            {
                m_isSetToListeningState.WaitOne();
                lock (m_advancedConfigurationSyncObject)
                {
                    if (Cursor != Cursors.Default)
                    {
                        return;
                    }

                    Cursor = Cursors.WaitCursor;
                    EnableDisableMoveDownButton(false, true);

                    DataGridViewRow row = null;
                    if (connectionsDataGrid != null && connectionsDataGrid.SelectedRows != null && connectionsDataGrid.SelectedRows.Count > 0)
                    {
                        row = connectionsDataGrid.SelectedRows[0];
                    }
                    else
                    {
                        Trace.WriteLine("CS14-Fuse UI, No selection to move down.");
                        Cursor = Cursors.Default;
                        EnableDisableMoveButtons(false);
                    }

                    if (row != null)
                    {
                        var index = row.Index;

                        // Example: with 4 rows, indexes 0 to 2 pass and index 3, the last row,
                        // falls through to re-deriving the arrows.
                        if (index < (connectionsDataGrid.Rows.Count - 1))
                        {
                            m_movedRowOfConnection = row;

                            var rowDown = connectionsDataGrid.Rows[index + 1];
                            var connectionToMove = row.Tag as DtlConnectionIdentifier;
                            var connectionUpBeforeMoving = rowDown.Tag as DtlConnectionIdentifier;

                            if ((connectionToMove != null) && (connectionUpBeforeMoving != null))
                            {
                                FuseController.MoveConnectionAfter(connectionToMove, connectionUpBeforeMoving);
                            }
                        }
                        else
                        {
                            EnableDisableMoveButtons(true);
                        }
                    }
                    else
                    {
                        EnableDisableMoveButtons(true);
                    }
                }
            }
            catch (Exception exception)
            {
                Cursor = Cursors.Default;
                ReportException(new Exception("An error occurred while attempting to move down the selected Connection.", exception), true);
            }
        }

        /// <summary>
        /// Opens the add-connection wizard modally with the current controller. The wait cursor
        /// stays on after the wizard closes, until AddConnection or the cancel event resets it. The
        /// wizard is disposed once ShowDialog returns.
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            try
            {
                m_isSetToListeningState.WaitOne();
                lock (m_advancedConfigurationSyncObject)
                {
                    if (Cursor != Cursors.Default)
                    {
                        return;
                    }

                    Cursor = Cursors.WaitCursor;

                    var addConnectionWizard = new AddConnectionWizard();

                    addConnectionWizard.FuseController = FuseController;
                    addConnectionWizard.Initialize();
                    addConnectionWizard.ConnectionAddingCancelled +=
                        OnConnectionAddingCancelled;

                    addConnectionWizard.ShowDialog();
                    addConnectionWizard.Dispose();
                }
            }
            catch (Exception exception)
            {
                Cursor = Cursors.Default;
                ReportException(new Exception("An error occurred while attempting to add a new Connection.", exception), true);
            }
        }

        /// <summary>
        /// Opens the settings dialog for the selected connection and then redraws every row,
        /// whether or not the dialog ended with OK. The finally block resets the cursor on every
        /// path, including the early return taken when the cursor was already busy.
        /// </summary>
        private void buttonModify_Click(object sender, EventArgs e)
        {
            try
            {
                m_isSetToListeningState.WaitOne();
                lock (m_advancedConfigurationSyncObject)
                {
                    if (Cursor != Cursors.Default)
                    {
                        return;
                    }

                    Cursor = Cursors.WaitCursor;

                    if (connectionsDataGrid.SelectedRows != null && connectionsDataGrid.SelectedRows.Count > 0)
                    {
                        var connectionToEdit = connectionsDataGrid.SelectedRows[0].Tag as Connection;
                        if (connectionToEdit != null)
                        {
                            var connectionSettingsDialog = new ConnectionSettingsDialog(connectionToEdit, fuseController);

                            // user didn't complete the dialog
                            if (connectionSettingsDialog.ShowDialog() != DialogResult.OK)
                            {
                                Cursor = Cursors.Default;
                            }
                            connectionSettingsDialog.Dispose();

                            // refresh list of connections
                            for (var i = 0; i < connectionsDataGrid.RowCount; i++)
                            {
                                UpdateConnectionRow(connectionsDataGrid.Rows[i]);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                ReportException(new Exception("An error occurred while attempting to modify the selected Connection.", exception), true);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Updates the product presence and product identification information.
        /// </summary>
        private void UpdateConnectionPresenceAndIdentificationStates(Connection connectionToEdit)
        {
            // Presence is assumed absent before the read, so a failed read, or any state other
            // than product available, leaves the connection marked as not connected with an empty
            // identity.
            try
            {
                // Always assume that there is no product connected
                connectionToEdit.InternalConnection.IsProductConnected = false;

                // Presence is read by the internal connection's DTL identifier. The identity read
                // below uses the device read type and keeps only the sales-type value.
                var presenceState = FuseController.FuseServices.ProductPresence.ReadProductPresence(
                    connectionToEdit.InternalConnection.DtlConnectionIdentifier);

                // Product is connected
                if (presenceState == EnumDtlProductPresenceState.ProductPresenceStateProductAvailable)
                {
                    // Mark that the product is connected
                    connectionToEdit.InternalConnection.IsProductConnected = true;

                    // Read the identity of the connected product
                    var readProductIdentity = FuseController.FuseServices.ProductIdentification.ReadProductIdentity(
                        connectionToEdit.DtlConnectionIdentifier,
                        (uint)EnumDtlConnectionIDReadType.ConnectionIDReadTypeDevice);

                    // The sales-type value becomes ProductIdentity, which
                    // SetConnectionInformationToUI later shows in the Product Type column.
                    connectionToEdit.InternalConnection.ProductIdentity =
                        readProductIdentity.GetIdentityValue(EnumProductIdentification.ProductIdentificationSalesType);
                }
                // No product connected
                else
                {
                    connectionToEdit.InternalConnection.ProductIdentity = "";
                }
            }
            catch (COMException)
            {
                // We need to handle at least the cu-local connection with the service adapter where the
                // product connected can not be detected and the identification simply fails. 
                // Design decision has been made that we are just going to simply ignore the error and
                // report that not product is connected
                connectionToEdit.InternalConnection.IsProductConnected = false;
                connectionToEdit.InternalConnection.ProductIdentity = "";
            }
        }

        /// <summary>
        /// Without a selection the click returns before the wait cursor is shown. After a Yes
        /// confirmation the controller removes the connection, and the row disappears when
        /// OnConnectionRemoved arrives. The finally block resets the cursor on every path,
        /// including the early returns.
        /// </summary>
        private void buttonRemove_Click(object sender, EventArgs e)
        {
            try
            {
                m_isSetToListeningState.WaitOne();
                lock (m_advancedConfigurationSyncObject)
                {
                    if (Cursor != Cursors.Default)
                    {
                        return;
                    }

                    DataGridViewRow row = null;
                    if (connectionsDataGrid != null && connectionsDataGrid.SelectedRows != null && connectionsDataGrid.SelectedRows.Count > 0)
                    {
                        row = connectionsDataGrid.SelectedRows[0];
                    }
                    else
                    {
                        return;
                    }

                    Cursor = Cursors.WaitCursor;

                    var confirmationDialog = new UserInteractionDialog(
                        UserInteractionDialog.DialogCode.UserInteractionDialogCodeWarning,
                        UserInteractionDialog.DialogType.DialogTypeQuestion,
                        ConnectionManagerResources.RemoveConnectionDialog_Title,
                        ConnectionManagerResources.RemoveConnectionDialog_Message,
                        null,
                        UserInteractionDialog.ChoiceSet.ChoiceSetYesNo);

                    if (confirmationDialog.ShowDialog() == UserInteractionDialog.ChoiceCode.ChoiceCodeYes)
                    {
                        FuseController.RemoveConnection(row.Tag as Connection);
                    }
                }
            }
            catch (COMException comException)
            {
                // COM error codes are compared with the provider's return values cast to int, to
                // choose a message. A reserved connection and a connection in use get their own
                // messages, and any other code gets the general one.
                if (comException.ErrorCode == (int)CableMediaProvider.ConnectionManager.ConnectionManagerReturnValues.ErrorConnectionReserved)
                {
                    ReportException(
                        new Exception("Connection is currently reserved by an application and can not be removed.",
                            comException), true);
                }
                else if (comException.ErrorCode == (int)CableMediaProvider.ConnectionManager.ConnectionManagerReturnValues.ErrorConnectionInUse)
                {
                    ReportException(
                        new Exception("Connection is currently used by an application and can not be removed.",
                            comException), true);
                }
                else
                {
                    ReportException(
                        new Exception("An error occurred while attempting to remove the selected a Connection.",
                            comException), true);
                }
            }
            catch (Exception exception)
            {
                ReportException(
                    new Exception("An error occurred while attempting to remove the selected a Connection.", exception),
                    true);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Refreshes only the selected connection through the controller and then redraws that row
        /// synchronously. The finally block enables the refresh button again even when the refresh
        /// failed, and the cursor reset after it runs on both paths.
        /// </summary>
        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                m_isSetToListeningState.WaitOne();
                lock (m_advancedConfigurationSyncObject)
                {
                    if (e != null)
                    {
                        Cursor = Cursors.WaitCursor;
                        buttonRefresh.Enabled = false;

                        if (connectionsDataGrid.SelectedRows != null && connectionsDataGrid.SelectedRows.Count > 0)
                        {
                            var connection = connectionsDataGrid.SelectedRows[0].Tag as Connection;
                            FuseController.RefreshConnection(connection);
                            UpdateConnectionRow(connectionsDataGrid.SelectedRows[0]);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                ReportException(new Exception("An error occurred while attempting to refresh the selected Connection.", exception), true);
            }
            finally
            {
                buttonRefresh.Enabled = true;
            }

            Cursor = Cursors.Default;
        }

        private void connectionsDataGrid_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            try
            {
                m_isSetToListeningState.WaitOne();
                lock (m_advancedConfigurationSyncObject)
                {
                    //Commit the checkbox change as soon as it happens and not wait for lost focus. Lost focus might occur after the selection changes.
                    if (connectionsDataGrid.IsCurrentCellDirty && connectionsDataGrid.CurrentCell is DataGridViewCheckBoxCell)
                    {
                        connectionsDataGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
                    }
                }
            }
            catch (Exception exception)
            {
                ReportException(new Exception("An error occurred while attempting to enable/disable a Connection.", exception), true);
            }
            
        }

        private void connectionsDataGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                var waitResult = WaitHandle.WaitAny(new WaitHandle[] {  m_isInInitializationState , m_isSetToListeningState});
                lock (m_advancedConfigurationSyncObject)
                {
                    // DataGridViewChecbox has been used and there is nothing to do here anymore.
                }
            }
            catch (Exception exception)
            {
                ReportException(new Exception("An error occurred while attempting to enable/disable a Connection.", exception), true);
            }
        }

        /// <summary>
        /// Initialization is cleared only after listening is set, so one of the two handles is
        /// signaled at all times and selection changes during setup are not held back. Called on
        /// the UI thread, Invoke runs the update directly.
        /// </summary>
        private void connectionsDataGrid_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                var waitResult = WaitHandle.WaitAny(new WaitHandle[] {  m_isInInitializationState , m_isSetToListeningState});
                lock (m_advancedConfigurationSyncObject)
                {
                    if (sender != null)
                    {
                        MethodInvoker actionDelegateUpdateMoveButtonsStatesAccordingToSelection =
                            () => UpdateMoveButtonsStatesAccordingToSelection();

                        Invoke(actionDelegateUpdateMoveButtonsStatesAccordingToSelection);
                    }
                }
            }
            catch (Exception exception)
            {
                ReportException(new Exception("An error occurred while attempting to connectionsDataGrid_SelectionChanged.", exception), true);
            }
        }

        /// <summary>
        /// Completes an in-grid rename. The button row disabled at edit start is re-enabled. A null
        /// name, or one that is only whitespace, restores the old text, and the rest is trimmed
        /// (for example "  Lab 2 " becomes "Lab 2"). The new name is validated on a modifiable copy
        /// and committed only if validation succeeds; failure or an exception restores
        /// _currentCellValue.
        /// </summary>
        private void connectionsDataGrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                tblAllButtonsContainer.Enabled = true;

                if (connectionsDataGrid.Rows[e.RowIndex].Cells[CELL_NAME].Value == null)
                {
                    connectionsDataGrid.Rows[e.RowIndex].Cells[CELL_NAME].Value = _currentCellValue;
                    return;
                }

                // check to see if the user has inputted a correct name 
                var newFriendlyName = connectionsDataGrid.Rows[e.RowIndex].Cells[CELL_NAME].Value.ToString().Trim();
                if (newFriendlyName.Length == 0)
                {
                    connectionsDataGrid.Rows[e.RowIndex].Cells[CELL_NAME].Value = _currentCellValue;
                    return;
                }

                // fetch and setup editable connection
                var connectionToEdit = connectionsDataGrid.Rows[e.RowIndex].Tag as Connection;
                var modifiableConnection = fuseController.GetModifiableConnection(connectionToEdit);
                modifiableConnection.FriendlyName = newFriendlyName;

                // validate connection parameters
                var isParameterValidationSucceeded = ValidateConnectionParameters(modifiableConnection);

                if (!isParameterValidationSucceeded)
                {
                    connectionsDataGrid.Rows[e.RowIndex].Cells[CELL_NAME].Value = _currentCellValue;
                    return;
                }

                // connection has already been validated, no need to validate it again.
                modifiableConnection.CommitChanges(fuseController);
            }
            catch (Exception exception)
            {
                connectionsDataGrid.Rows[e.RowIndex].Cells[CELL_NAME].Value = _currentCellValue;
                ReportException(new Exception("An error occurred while attempting to rename the selected Connection.", exception), true);
            }
        }

        /// <summary>
        /// Disables every button while a cell is edited, so no move or remove can change the rows
        /// under the edit. With full-row, single selection, the selected row is the edited row, and
        /// its name is saved for a possible restore.
        /// </summary>
        private void connectionsDataGrid_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            tblAllButtonsContainer.Enabled = false;

            if (connectionsDataGrid.SelectedRows != null && connectionsDataGrid.SelectedRows.Count > 0)
            {
                _currentCellValue = connectionsDataGrid.SelectedRows[0].Cells[CELL_NAME].Value.ToString();
            }
        }

        /// <summary>
        /// Accepts a move only when the drag is over this grid and carries a Connection object;
        /// anything else shows no drop effect.
        /// </summary>
        private void connectionsDataGrid_DragOver(object sender, DragEventArgs e)
        {
            if ((e != null) && ((sender as DataGridView) == connectionsDataGrid) && (e.Data.GetData(typeof(Connection)) != null))
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Under the sync lock, it detaches the controller events and the selection handler, then
        /// sets the listening gate so threads blocked in WaitOne can leave. It then disposes
        /// components and closes both wait handles before the base dispose. Any exception on the
        /// way is traced and swallowed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                lock (m_advancedConfigurationSyncObject)
                {
                    if (disposing)
                    {
                        UnsubscribeConnectionManagerControllerEvents();
                        connectionsDataGrid.SelectionChanged -= connectionsDataGrid_SelectionChanged;

                        if (m_isSetToListeningState != null)
                        {
                            m_isSetToListeningState.Set();
                        }
                    }

                    if (disposing && (components != null))
                    {
                        components.Dispose();
                    }

                    if (m_isSetToListeningState != null)
                    {
                        m_isSetToListeningState.Close();
                    }

                    if (m_isInInitializationState != null)
                    {
                        m_isInInitializationState.Close();
                    }

                    base.Dispose(disposing);
                }
            }
            catch (Exception)
            {
                Trace.WriteLine(DateTime.Now + " An error occured while disposing AdvancedConfigurations.");
            }
        }

        private void connectionsDataGrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        #region Component Designer generated code

        /// <summary>
        /// Builds a five-row layout: heading, overview, the grid taking the remaining height, a 53
        /// px button row and a 20 px status line. The grid allows no user-added or deleted rows,
        /// selects one full row at a time and leaves only the Name column editable. The control and
        /// both arrows start disabled. The tool buttons flow right to left, so Remove, added first,
        /// sits at the far right.
        /// </summary>
        private void InitializeComponent()
        {
            var dataGridViewCellStyle1 = new DataGridViewCellStyle();
            var dataGridViewCellStyle2 = new DataGridViewCellStyle();
            var dataGridViewCellStyle3 = new DataGridViewCellStyle();
            this.tblRoot = new TableLayoutPanel();
            this.lblAdvancedConfigurationStatusBar = new Label();
            this.lblAdvancedConfigurationHeading = new HeadingLabel();
            this.OverviewArea = new OverviewArea();
            this.connectionsDataGrid = new DataGridView();
            this.ColumnName = new DataGridViewTextBoxColumn();
            this.ColumnType = new DataGridViewTextBoxColumn();
            this.ColumnTypeDesignator = new DataGridViewTextBoxColumn();
            this.ColumnInUse = new DataGridViewImageColumn();
            this.tblAllButtonsContainer = new TableLayoutPanel();
            this.flowUpDownButtonsContainer = new FlowLayoutPanel();
            this.buttonUp = new CareSuiteButton();
            this.buttonDown = new CareSuiteButton();
            this.flowToolButtonsContainer = new FlowLayoutPanel();
            this.buttonRemove = new CareSuiteButton();
            this.buttonModify = new CareSuiteButton();
            this.buttonAdd = new CareSuiteButton();
            this.buttonRefresh = new CareSuiteButton();
            this.tblRoot.SuspendLayout();
            ((ISupportInitialize)(this.connectionsDataGrid)).BeginInit();
            this.tblAllButtonsContainer.SuspendLayout();
            this.flowUpDownButtonsContainer.SuspendLayout();
            this.flowToolButtonsContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // tblRoot
            // 
            this.tblRoot.ColumnCount = 1;
            this.tblRoot.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tblRoot.Controls.Add(this.lblAdvancedConfigurationStatusBar, 0, 4);
            this.tblRoot.Controls.Add(this.lblAdvancedConfigurationHeading, 0, 0);
            this.tblRoot.Controls.Add(this.OverviewArea, 0, 1);
            this.tblRoot.Controls.Add(this.connectionsDataGrid, 0, 2);
            this.tblRoot.Controls.Add(this.tblAllButtonsContainer, 0, 3);
            this.tblRoot.Dock = DockStyle.Fill;
            this.tblRoot.Location = new Point(0, 0);
            this.tblRoot.Name = "tblRoot";
            this.tblRoot.RowCount = 5;
            this.tblRoot.RowStyles.Add(new RowStyle());
            this.tblRoot.RowStyles.Add(new RowStyle());
            this.tblRoot.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tblRoot.RowStyles.Add(new RowStyle(SizeType.Absolute, 53F));
            this.tblRoot.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tblRoot.Size = new Size(300, 300);
            this.tblRoot.TabIndex = 0;
            // 
            // lblAdvancedConfigurationStatusBar
            // 
            this.lblAdvancedConfigurationStatusBar.AutoSize = true;
            this.lblAdvancedConfigurationStatusBar.Dock = DockStyle.Fill;
            this.lblAdvancedConfigurationStatusBar.Location = new Point(3, 280);
            this.lblAdvancedConfigurationStatusBar.Name = "lblAdvancedConfigurationStatusBar";
            this.lblAdvancedConfigurationStatusBar.Size = new Size(294, 20);
            this.lblAdvancedConfigurationStatusBar.TabIndex = 22;
            this.lblAdvancedConfigurationStatusBar.Text = "{0} active connections.";
            this.lblAdvancedConfigurationStatusBar.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblAdvancedConfigurationHeading
            // 
            this.lblAdvancedConfigurationHeading.AutoSize = true;
            this.lblAdvancedConfigurationHeading.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.lblAdvancedConfigurationHeading.BackColor = Color.FromArgb(246, 246, 246);
            this.lblAdvancedConfigurationHeading.BorderColor = Color.FromArgb(205, 205, 205);
            this.lblAdvancedConfigurationHeading.Dock = DockStyle.Fill;
            this.lblAdvancedConfigurationHeading.Font = new Font("Microsoft Sans Serif", 15F, FontStyle.Bold, GraphicsUnit.Pixel, 0);
            this.lblAdvancedConfigurationHeading.ForeColor = Color.FromArgb(17, 17, 17);
            this.lblAdvancedConfigurationHeading.Location = new Point(0, 0);
            this.lblAdvancedConfigurationHeading.Margin = new Padding(0);
            this.lblAdvancedConfigurationHeading.MinimumSize = new Size(0, 28);
            this.lblAdvancedConfigurationHeading.Name = "lblAdvancedConfigurationHeading";
            this.lblAdvancedConfigurationHeading.Size = new Size(300, 30);
            this.lblAdvancedConfigurationHeading.TabIndex = 20;
            this.lblAdvancedConfigurationHeading.Text = "DefaultLabel";
            // 
            // OverviewArea
            // 
            this.OverviewArea.AutoSize = true;
            this.OverviewArea.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.OverviewArea.BackColor = Color.Transparent;
            this.OverviewArea.ColumnCount = 1;
            this.OverviewArea.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 220F));
            this.OverviewArea.Dock = DockStyle.Fill;
            this.OverviewArea.Heading = "Overview";
            this.OverviewArea.Location = new Point(0, 30);
            this.OverviewArea.Margin = new Padding(0);
            this.OverviewArea.Name = "OverviewArea";
            this.OverviewArea.OverviewAreaVisibilityLinkVisible = true;
            this.OverviewArea.OverviewImage = null;
            this.OverviewArea.OverviewText = "";
            this.OverviewArea.OverviewWarningText = "";
            this.OverviewArea.Padding = new Padding(40, 5, 40, 5);
            this.OverviewArea.RowCount = 2;
            this.OverviewArea.RowStyles.Add(new RowStyle());
            this.OverviewArea.RowStyles.Add(new RowStyle());
            this.OverviewArea.RowStyles.Add(new RowStyle());
            this.OverviewArea.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.OverviewArea.Size = new Size(300, 82);
            this.OverviewArea.TabIndex = 1;
            // 
            // connectionsDataGrid
            // 
            this.connectionsDataGrid.AllowDrop = true;
            this.connectionsDataGrid.AllowUserToAddRows = false;
            this.connectionsDataGrid.AllowUserToDeleteRows = false;
            this.connectionsDataGrid.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = Color.FromArgb(244, 244, 244);
            dataGridViewCellStyle1.SelectionBackColor = Color.FromArgb(122, 190, 223);
            dataGridViewCellStyle1.SelectionForeColor = Color.White;
            this.connectionsDataGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.connectionsDataGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.connectionsDataGrid.BackgroundColor = Color.White;
            this.connectionsDataGrid.BorderStyle = BorderStyle.None;
            this.connectionsDataGrid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = Color.White;
            dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            this.connectionsDataGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.connectionsDataGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.connectionsDataGrid.Columns.AddRange(new DataGridViewColumn[] {
            this.ColumnName,
            this.ColumnType,
            this.ColumnTypeDesignator,
            this.ColumnInUse});
            this.connectionsDataGrid.Dock = DockStyle.Fill;
            this.connectionsDataGrid.GridColor = SystemColors.ControlLight;
            this.connectionsDataGrid.Location = new Point(0, 112);
            this.connectionsDataGrid.Margin = new Padding(0);
            this.connectionsDataGrid.MultiSelect = false;
            this.connectionsDataGrid.Name = "connectionsDataGrid";
            this.connectionsDataGrid.RowHeadersVisible = false;
            dataGridViewCellStyle3.SelectionBackColor = Color.FromArgb(122, 190, 223);
            dataGridViewCellStyle3.SelectionForeColor = Color.White;
            this.connectionsDataGrid.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.connectionsDataGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.connectionsDataGrid.ShowEditingIcon = false;
            this.connectionsDataGrid.Size = new Size(300, 115);
            this.connectionsDataGrid.TabIndex = 13;
            this.connectionsDataGrid.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.connectionsDataGrid_CellBeginEdit);
            this.connectionsDataGrid.CellContentClick += new DataGridViewCellEventHandler(this.connectionsDataGrid_CellContentClick);
            this.connectionsDataGrid.CellEndEdit += new DataGridViewCellEventHandler(this.connectionsDataGrid_CellEndEdit);
            this.connectionsDataGrid.CellValueChanged += new DataGridViewCellEventHandler(this.connectionsDataGrid_CellValueChanged);
            this.connectionsDataGrid.CurrentCellDirtyStateChanged += new EventHandler(this.connectionsDataGrid_CurrentCellDirtyStateChanged);
            this.connectionsDataGrid.SelectionChanged += new EventHandler(this.connectionsDataGrid_SelectionChanged);
            this.connectionsDataGrid.DragOver += new DragEventHandler(this.connectionsDataGrid_DragOver);
            // 
            // ColumnName
            // 
            this.ColumnName.FillWeight = 173.4878F;
            this.ColumnName.HeaderText = "Name";
            this.ColumnName.MinimumWidth = 50;
            this.ColumnName.Name = "ColumnName";
            this.ColumnName.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnType
            // 
            this.ColumnType.FillWeight = 105.2659F;
            this.ColumnType.HeaderText = "Type";
            this.ColumnType.MinimumWidth = 20;
            this.ColumnType.Name = "ColumnType";
            this.ColumnType.ReadOnly = true;
            this.ColumnType.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnTypeDesignator
            // 
            this.ColumnTypeDesignator.FillWeight = 155.69F;
            this.ColumnTypeDesignator.HeaderText = "Product Type";
            this.ColumnTypeDesignator.MinimumWidth = 20;
            this.ColumnTypeDesignator.Name = "ColumnTypeDesignator";
            this.ColumnTypeDesignator.ReadOnly = true;
            // 
            // ColumnInUse
            // 
            this.ColumnInUse.FillWeight = 111.0998F;
            this.ColumnInUse.HeaderText = "Devices";
            this.ColumnInUse.MinimumWidth = 20;
            this.ColumnInUse.Name = "ColumnInUse";
            this.ColumnInUse.ReadOnly = true;
            // 
            // tblAllButtonsContainer
            // 
            this.tblAllButtonsContainer.BackColor = Color.Transparent;
            this.tblAllButtonsContainer.ColumnCount = 2;
            this.tblAllButtonsContainer.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
            this.tblAllButtonsContainer.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 80F));
            this.tblAllButtonsContainer.Controls.Add(this.flowUpDownButtonsContainer, 0, 0);
            this.tblAllButtonsContainer.Controls.Add(this.flowToolButtonsContainer, 1, 0);
            this.tblAllButtonsContainer.Dock = DockStyle.Fill;
            this.tblAllButtonsContainer.Location = new Point(0, 227);
            this.tblAllButtonsContainer.Margin = new Padding(0);
            this.tblAllButtonsContainer.Name = "tblAllButtonsContainer";
            this.tblAllButtonsContainer.RowCount = 1;
            this.tblAllButtonsContainer.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tblAllButtonsContainer.Size = new Size(300, 53);
            this.tblAllButtonsContainer.TabIndex = 21;
            // 
            // flowUpDownButtonsContainer
            // 
            this.flowUpDownButtonsContainer.BackColor = Color.Transparent;
            this.flowUpDownButtonsContainer.Controls.Add(this.buttonUp);
            this.flowUpDownButtonsContainer.Controls.Add(this.buttonDown);
            this.flowUpDownButtonsContainer.Dock = DockStyle.Fill;
            this.flowUpDownButtonsContainer.Location = new Point(8, 9);
            this.flowUpDownButtonsContainer.Margin = new Padding(8, 9, 9, 9);
            this.flowUpDownButtonsContainer.Name = "flowUpDownButtonsContainer";
            this.flowUpDownButtonsContainer.Size = new Size(43, 35);
            this.flowUpDownButtonsContainer.TabIndex = 0;
            // 
            // buttonUp
            // 
            this.buttonUp.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.buttonUp.BackColor = Color.Transparent;
            this.buttonUp.DialogResult = DialogResult.None;
            this.buttonUp.Enabled = false;
            this.buttonUp.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Pixel, 0);
            this.buttonUp.ForeColor = Color.FromArgb(17, 17, 17);
            this.buttonUp.Image = ConnectionManagerResources.MoveUpArrow;
            this.buttonUp.ImageAlign = ContentAlignment.MiddleCenter;
            this.buttonUp.Location = new Point(0, 0);
            this.buttonUp.Margin = new Padding(0);
            this.buttonUp.MaximumSize = new Size(10000, 35);
            this.buttonUp.MinimumSize = new Size(35, 35);
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.Size = new Size(40, 35);
            this.buttonUp.TabIndex = 14;
            this.buttonUp.UseVisualStyleBackColor = true;
            this.buttonUp.Click += new EventHandler(this.buttonUp_Click);
            // 
            // buttonDown
            // 
            this.buttonDown.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.buttonDown.BackColor = Color.Transparent;
            this.buttonDown.DialogResult = DialogResult.None;
            this.buttonDown.Enabled = false;
            this.buttonDown.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Pixel, 0);
            this.buttonDown.ForeColor = Color.FromArgb(17, 17, 17);
            this.buttonDown.Image = ConnectionManagerResources.MoveDownArrow;
            this.buttonDown.ImageAlign = ContentAlignment.MiddleCenter;
            this.buttonDown.Location = new Point(0, 35);
            this.buttonDown.Margin = new Padding(0);
            this.buttonDown.MaximumSize = new Size(10000, 35);
            this.buttonDown.MinimumSize = new Size(35, 35);
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.Size = new Size(40, 35);
            this.buttonDown.TabIndex = 15;
            this.buttonDown.UseVisualStyleBackColor = true;
            this.buttonDown.Click += new EventHandler(this.buttonDown_Click);
            // 
            // flowToolButtonsContainer
            // 
            this.flowToolButtonsContainer.AutoSize = true;
            this.flowToolButtonsContainer.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.flowToolButtonsContainer.BackColor = Color.Transparent;
            this.flowToolButtonsContainer.Controls.Add(this.buttonRemove);
            this.flowToolButtonsContainer.Controls.Add(this.buttonModify);
            this.flowToolButtonsContainer.Controls.Add(this.buttonAdd);
            this.flowToolButtonsContainer.Controls.Add(this.buttonRefresh);
            this.flowToolButtonsContainer.Dock = DockStyle.Fill;
            this.flowToolButtonsContainer.FlowDirection = FlowDirection.RightToLeft;
            this.flowToolButtonsContainer.Location = new Point(68, 9);
            this.flowToolButtonsContainer.Margin = new Padding(8, 9, 9, 9);
            this.flowToolButtonsContainer.Name = "flowToolButtonsContainer";
            this.flowToolButtonsContainer.Size = new Size(223, 35);
            this.flowToolButtonsContainer.TabIndex = 1;
            // 
            // buttonRemove
            // 
            this.buttonRemove.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.buttonRemove.BackColor = Color.Transparent;
            this.buttonRemove.DialogResult = DialogResult.None;
            this.buttonRemove.Dock = DockStyle.Right;
            this.buttonRemove.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Pixel, 0);
            this.buttonRemove.ForeColor = Color.FromArgb(17, 17, 17);
            this.buttonRemove.Image = null;
            this.buttonRemove.ImageAlign = ContentAlignment.MiddleCenter;
            this.buttonRemove.Location = new Point(129, 0);
            this.buttonRemove.Margin = new Padding(8, 0, 0, 0);
            this.buttonRemove.MaximumSize = new Size(10000, 35);
            this.buttonRemove.MinimumSize = new Size(94, 35);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new Size(94, 35);
            this.buttonRemove.TabIndex = 20;
            this.buttonRemove.Text = "&Remove";
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new EventHandler(this.buttonRemove_Click);
            // 
            // buttonModify
            // 
            this.buttonModify.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.buttonModify.BackColor = Color.Transparent;
            this.buttonModify.DialogResult = DialogResult.None;
            this.buttonModify.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Pixel, 0);
            this.buttonModify.ForeColor = Color.FromArgb(17, 17, 17);
            this.buttonModify.Image = null;
            this.buttonModify.ImageAlign = ContentAlignment.MiddleCenter;
            this.buttonModify.Location = new Point(27, 0);
            this.buttonModify.Margin = new Padding(0);
            this.buttonModify.MaximumSize = new Size(10000, 35);
            this.buttonModify.MinimumSize = new Size(94, 35);
            this.buttonModify.Name = "buttonModify";
            this.buttonModify.Size = new Size(94, 35);
            this.buttonModify.TabIndex = 17;
            this.buttonModify.Text = "&Edit...";
            this.buttonModify.UseVisualStyleBackColor = true;
            this.buttonModify.Click += new EventHandler(this.buttonModify_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.buttonAdd.BackColor = Color.Transparent;
            this.buttonAdd.DialogResult = DialogResult.None;
            this.buttonAdd.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Pixel, 0);
            this.buttonAdd.ForeColor = Color.FromArgb(17, 17, 17);
            this.buttonAdd.Image = null;
            this.buttonAdd.ImageAlign = ContentAlignment.MiddleCenter;
            this.buttonAdd.Location = new Point(129, 35);
            this.buttonAdd.Margin = new Padding(0);
            this.buttonAdd.MaximumSize = new Size(10000, 35);
            this.buttonAdd.MinimumSize = new Size(94, 35);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new Size(94, 35);
            this.buttonAdd.TabIndex = 16;
            this.buttonAdd.Text = "&Add...";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new EventHandler(this.buttonAdd_Click);
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.buttonRefresh.BackColor = Color.Transparent;
            this.buttonRefresh.DialogResult = DialogResult.None;
            this.buttonRefresh.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Pixel, 0);
            this.buttonRefresh.ForeColor = Color.FromArgb(17, 17, 17);
            this.buttonRefresh.Image = null;
            this.buttonRefresh.ImageAlign = ContentAlignment.MiddleCenter;
            this.buttonRefresh.Location = new Point(35, 35);
            this.buttonRefresh.Margin = new Padding(0);
            this.buttonRefresh.MaximumSize = new Size(10000, 35);
            this.buttonRefresh.MinimumSize = new Size(94, 35);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new Size(94, 35);
            this.buttonRefresh.TabIndex = 21;
            this.buttonRefresh.Text = "Refre&sh";
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new EventHandler(this.buttonRefresh_Click);
            // 
            // AdvancedConfiguration
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = Color.White;
            this.Controls.Add(this.tblRoot);
            this.Enabled = false;
            this.Margin = new Padding(0);
            this.MinimumSize = new Size(300, 300);
            this.Name = "AdvancedConfiguration";
            this.Size = new Size(300, 300);
            this.tblRoot.ResumeLayout(false);
            this.tblRoot.PerformLayout();
            ((ISupportInitialize)(this.connectionsDataGrid)).EndInit();
            this.tblAllButtonsContainer.ResumeLayout(false);
            this.tblAllButtonsContainer.PerformLayout();
            this.flowUpDownButtonsContainer.ResumeLayout(false);
            this.flowToolButtonsContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// A parameterless delegate, so the constructor can run the subscription through
        /// BeginInvoke on a thread-pool thread with a completion callback.
        /// </summary>
        private delegate void PassEventSubscription();		
	}
}
