/*
 * A WinForms view that lists the connections held by a connection controller in a grid and lets
 * the user add them through a wizard, edit, rename in place, remove and refresh them. Each row
 * shows a connection's name, type, product identity and a status icon, keeps its connection object
 * in Tag, and is found again by reference to that object. Controller events are handled by methods
 * that first block on a listening event set in Activate, then hand their grid work to the UI
 * thread with Invoke, where the UI-side methods share one lock. The expected order is construction
 * with a controller, Initialize, Activate to fill the grid and subscribe, and then Deactivate or
 * Dispose to unsubscribe. A wait cursor doubles as a busy flag: Add, Edit and Remove return at
 * once while the cursor is not the default one.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Nokia.CareSuite.CableMediaProvider;
using Nokia.CareSuite.WinForms.Controls;
using Nokia.CareSuite.WinForms.Forms;

#endregion

namespace Nokia.CareSuite.ConnectionManager.UserControls
{
    /// <summary>
    /// UserControl of DevicesConfiguration for ConnectionsManager.
    /// </summary>
    public class DevicesConfiguration : UserControl
    {
        #region Constants

        /// <summary>
        /// Cell indexes into each row, matching the order in which InitializeComponent adds the
        /// four columns (name, type, product type, devices icon); reordering the columns there
        /// means changing these to match.
        /// </summary>
        private const int CELL_NAME = 0;
        private const int CELL_TYPE = 1;
        private const int CELL_TYPE_DESIGNATOR = 2;
        private const int CELL_INUSE = 3;

        #endregion


        #region Constructors

        /// <summary>
        /// 
        /// </summary>
        public DevicesConfiguration()
        {
            // Builds only the designer layout: the controller and both wait events stay null, so
            // Activate and the controller event handlers need the constructor that takes a
            // controller. Any failure is rethrown wrapped in this view's message.
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                throw new Exception("An error occured while attempting to create the DevicesConfiguration view.", ex); //$NON-NLS-1$
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="fuseController"></param>
        [CLSCompliant(false)]
        public DevicesConfiguration(FuseController fuseController)
            : this(new FuseConnectionController(fuseController))
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="connectionController"></param>
        [CLSCompliant(false)]
        internal DevicesConfiguration(FuseConnectionController connectionController)
        {
            try
            {
                // The initialization event starts signaled and the listening event unsignaled.
                // Controller event handlers and button clicks block on the listening event until
                // Activate sets it, while the grid selection handler waits on either one and so
                // can run during the first fill.
                this.m_isInInitializationState = new ManualResetEvent(true);
                this.m_isSetToListeningState = new ManualResetEvent(false);
                this.fuseController = connectionController;

                InitializeComponent();
            }
            catch (Exception ex)
            {
                throw new Exception("An error occured while attempting to create the DevicesConfiguration view.", ex); //$NON-NLS-1$
            }
        }

        #endregion

        #region Private Variables

        // Private controller for handling the connections.
        private FuseConnectionController fuseController;

        // Row of a connection that was moved and has to be reselected.
        private DataGridViewRow m_movedRowOfConnection;

        /// <summary>
        /// Signaled from construction until Activate has done its first fill; grid handlers accept
        /// it as an alternative to the listening event so that grid events raised on the UI thread
        /// before Activate finishes cannot block that thread.
        /// </summary>
        private ManualResetEvent m_isInInitializationState;
        /// <summary>
        /// Unsignaled until Activate or Dispose sets it, and never reset in this class; every
        /// controller event handler and every button click waits on it before touching the grid.
        /// </summary>
        private ManualResetEvent m_isSetToListeningState;

        // Name of the connection before the user started to edit it.
        private string _currentCellValue;

        /// <summary>
        /// Shared lock for grid and button updates. A C# lock is reentrant for the thread that
        /// holds it, so nested calls such as EnableDisableMainControl into
        /// EnableDisableModifyAndRemoveButtons do not deadlock. Work passed in through Invoke while
        /// a modal dialog opened under this lock is pumping messages does not deadlock either.
        /// </summary>
        private object m_DevicesConfigurationSyncObject = new object();

        // The icon of a connection with no product: one blank image that every such row shows.
        private static readonly Bitmap s_DeviceNotConnectedIcon = new Bitmap(1, 1);

        #endregion

        #region Designer Variables

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tblRoot;
        private Nokia.CareSuite.WinForms.Controls.OverviewArea OverviewArea;
        private Nokia.CareSuite.WinForms.Controls.CareSuiteButton buttonModify;
        private Nokia.CareSuite.WinForms.Controls.CareSuiteButton buttonAdd;
        /// <summary>
        /// Each row's Tag holds its connection object; FindConnectionRowIndex compares these by
        /// reference.
        /// </summary>
        private System.Windows.Forms.DataGridView connectionsDataGrid;
        private Nokia.CareSuite.WinForms.Controls.HeadingLabel lblAdvancedConfigurationHeading;
        private System.Windows.Forms.TableLayoutPanel tblAllButtonsContainer;
        private System.Windows.Forms.FlowLayoutPanel flowToolButtonsContainer;
        private Nokia.CareSuite.WinForms.Controls.CareSuiteButton buttonRemove;
        private Nokia.CareSuite.WinForms.Controls.CareSuiteButton buttonRefresh;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnType;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnTypeDesignator;
        private System.Windows.Forms.DataGridViewImageColumn ColumnInUse;

        #endregion

        #region Delegates

        private delegate void PassEventSubscription();

        #endregion

        #region Public Methods

        /// <summary>
        /// Applies resource texts and tooltips. It touches only controls, not the controller, and
        /// leaves Refresh, Edit and Remove disabled until rows are added.
        /// </summary>
        public void Initialize()
        {
            InitializeUI();
        }

        /// <summary>
        /// Activates the view by making the view to subscribe certain events.
        /// </summary>
        public void Activate()
        {
            // Must run on the UI thread, since it fills the grid directly. The controller is
            // activated before its list is read, the grid is filled from that snapshot, and only
            // then are events subscribed, so no handler sees a half-filled grid. Setting the
            // listening event releases waiting clicks. Resetting the initialization event leaves
            // grid handlers waiting on the listening event alone, which is now set.
            fuseController.Activate();

            // Get the connections from controller.
            System.Collections.ObjectModel.ReadOnlyCollection<FuseConnection> connections = fuseController.GetConnections();

            // The designer creates the view with Enabled false, so this is what first makes it
            // usable; Edit and Remove still stay off if the list turns out empty.
            EnableDisableMainControl(true);
            AddExistingConnections(connections);
            this.SubscribeToConnectionManagerControllerEvents();
            m_isSetToListeningState.Set();
            m_isInInitializationState.Reset();
        }

        /// <summary>
        /// Deactivates the view by making the view to unsubscribe from certain events.
        /// </summary>
        public void Deactivate()
        {
            // Unsubscribes before deactivating the controller, so events it raises while
            // deactivating no longer reach this view. The listening event stays set, so later
            // clicks are not blocked.
            this.UnsubscribeConnectionManagerControllerEvents();
            fuseController.Deactivate();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// 
        /// </summary>
        /// <param name="dtlConnectionIdentifier"></param>
        private void RemoveConnectionFromUI(FuseConnection dtlConnectionIdentifier)
        {
            // Runs on the UI thread through Invoke from OnConnectionRemoved. A connection with no
            // row makes FindConnectionRowIndex throw. That exception is wrapped and rethrown here,
            // and Invoke carries it back to the handler, which reports it. Without a window handle
            // nothing changes.
            try
            {
                lock (m_DevicesConfigurationSyncObject)
                {
                    int index;

                    if (this.IsHandleCreated)
                    {
                        index = FindConnectionRowIndex(dtlConnectionIdentifier);
                        this.connectionsDataGrid.Rows.RemoveAt(index);

                        // Set the selected the row above the removed row
                        if ((index - 1) > -1)
                        {
                            // Keeps the selection near the removed row: removing row 3 of 5
                            // selects row 2, and removing row 0 selects the new row 0 if any row
                            // is left.
                            this.connectionsDataGrid.Rows[index - 1].Selected = true;
                        }
                        // Or set the first row selected, if it exists
                        else if (index == 0 && this.connectionsDataGrid.Rows.Count > 0)
                        {
                            this.connectionsDataGrid.Rows[0].Selected = true;
                        }

                        // Passing true still leaves both buttons disabled when the grid is now
                        // empty, because EnableDisableModifyAndRemoveButtons forces false for zero
                        // rows; the next block also turns Refresh off.
                        this.EnableDisableModifyAndRemoveButtons(true);

                        if (this.connectionsDataGrid.RowCount < 1)
                        {
                            this.buttonRefresh.Enabled = false;
                            this.EnableDisableModifyAndRemoveButtons(false);
                        }

                        // Ends the wait cursor, which the Add, Edit and Remove clicks treat as a
                        // busy flag.
                        this.Cursor = Cursors.Default;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("An error occured while attempting to remove a Connection from the UI.", ex); //$NON-NLS-1$
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="connectionRow"></param>
        private void SetConnectionInformationToUI(DataGridViewRow connectionRow)
        {
            // Writes a row's name, type, status icon and product identity from the connection in
            // its Tag. It overwrites both the icon and its tooltip, so it has to run before
            // UpdateServiceAdapterIcon appends to them. UpdateConnectionRow keeps that order,
            // which means repeated refreshes never stack overlays. A row whose Tag is not a
            // connection fails with a null reference, wrapped and rethrown.
            FuseConnection connection;

            try
            {
                lock (m_DevicesConfigurationSyncObject)
                {
                    // Accepts either a created handle or a call on the owning thread before any
                    // handle exists, so rows can be filled during Activate before the view is
                    // shown.
                    if (this.IsHandleCreated || (!this.IsHandleCreated && !this.InvokeRequired))
                    {
                        connection = connectionRow.Tag as FuseConnection;
                        // Virtual connections get a read-only name cell, so in-place rename
                        // through CellBeginEdit and CellEndEdit is possible only for the others.
                        connectionRow.Cells[CELL_NAME].ReadOnly = connection.VirtualConnection;
                        connectionRow.Cells[CELL_NAME].Value = connection.FriendlyName;
                        connectionRow.Cells[CELL_TYPE].Value = connection.TypeFriendlyName;

                        // product connected status icon
                        if (connection.IsProductConnected)
                        {
                            connectionRow.Cells[CELL_INUSE].Value = ConnectionManagerResources.DeviceConnectedIcon;
                            connectionRow.Cells[CELL_INUSE].ToolTipText = "Product is connected.";
                        }
                        else
                        {
                            // Rows without a product show the shared 1x1 blank bitmap, which is
                            // also the left part that UpdateServiceAdapterIcon widens on the
                            // paired row.
                            connectionRow.Cells[CELL_INUSE].Value = s_DeviceNotConnectedIcon;
                            connectionRow.Cells[CELL_INUSE].ToolTipText = "Product is not connected.";
                        }
                        connectionRow.Cells[CELL_TYPE_DESIGNATOR].Value = connection.ProductIdentity;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("An error occured while attempting to set the connection information to the UI.", ex); //$NON-NLS-1$
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="connectionRow"></param>
        private void SetDeviceInformationToUI(DataGridViewRow connectionRow)
        {
            // Refines the product-identity cell written by SetConnectionInformationToUI. Only when
            // a product is connected does it write the identity, or an empty string when the
            // identity is null or empty. For a row with no product, the cell keeps what the
            // previous step wrote.
            FuseConnection connection;

            try
            {
                lock (m_DevicesConfigurationSyncObject)
                {
                    connection = connectionRow.Tag as FuseConnection;
                    if (this.IsHandleCreated || (!this.IsHandleCreated && !this.InvokeRequired && connection != null))
                    {
                        // set the connection product identity to ui                       
                        if (connection.IsProductConnected)
                        {
                            if (connection.ProductIdentity != null && connection.ProductIdentity.Length > 0)
                            {
                                connectionRow.Cells[CELL_TYPE_DESIGNATOR].Value = connection.ProductIdentity;
                            }
                            else
                            {
                                connectionRow.Cells[CELL_TYPE_DESIGNATOR].Value = string.Empty;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("An error occured while attempting to set the device information to the UI.", ex); //$NON-NLS-1$
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="deviceName"></param>
        private void SetTypeDesignatorInformationToUI(FuseConnection connection, string deviceName)
        {
            // Writes one product-identity string into the row of the given connection, as
            // OnDeviceIdentified does after identification. A null connection does nothing; a
            // connection with no row throws from FindConnectionRowIndex, wrapped and rethrown.
            int index;
            try
            {
                lock (m_DevicesConfigurationSyncObject)

                {
                    if (this.IsHandleCreated || (!this.IsHandleCreated && !this.InvokeRequired))
                    {
                        if (connection != null)
                        {
                            index = FindConnectionRowIndex(connection);
                            this.connectionsDataGrid.Rows[index].Cells[CELL_TYPE_DESIGNATOR].Value = deviceName;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("An error occured while attempting to set the type designator information to the UI.", ex); //$NON-NLS-1$
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="exceptionToReport"></param>
        /// <param name="showToUser"></param>
        private void ReportException(Exception exceptionToReport, bool showToUser)
        {
            // Forwards to the static exception service, with this view's name as source and the
            // flag for showing it to the user, then traces the text. With no service set it throws
            // a new exception that does not carry the one being reported. Because callers use this
            // inside catch blocks, that exception leaves the handler that called it.
            if (FuseController.ExceptionService != null)
            {
                FuseController.ExceptionService.ReportException(
                    "Nokia.ConnectionManager.UserControls.DevicesConfiguration", //$NON-NLS-1$
                    exceptionToReport,
                    showToUser
                    );
                Trace.WriteLine("Exception from Nokia.ConnectionManager.UserControls.DevicesConfiguration: " + exceptionToReport.ToString()); //$NON-NLS-1$
            }
            else
            {
                throw new Exception("An error occurred while attempting to report an exception. The ConnectionManagerController.ExceptionService property has not been set."); //$NON-NLS-1$
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private void SubscribeToConnectionManagerControllerEvents()
        {
            // Attaches the seven controller events to this view's handlers. Each call adds one
            // more copy, so Activate must not run twice without a Deactivate in between, or every
            // event would be handled twice. A null controller is skipped.
            try
            {
                if (fuseController != null)
                {
                    fuseController.ConnectionAdded += new EventHandler<FuseConnectionEventArgs>(this.OnConnectionAdded);
                    fuseController.ConnectionRemoved += new EventHandler<FuseConnectionEventArgs>(this.OnConnectionRemoved);
                    fuseController.ConnectionModified += new EventHandler<FuseConnectionEventArgs>(this.OnConnectionModified);
                    fuseController.ConnectionOrderChanged += new EventHandler<EventArgs>(this.OnConnectionOrderChanged);
                    fuseController.DeviceConnected += new EventHandler<FuseConnectionEventArgs>(this.OnDeviceConnected);
                    fuseController.DeviceDisconnected += new EventHandler<FuseConnectionEventArgs>(this.OnDeviceDisconnected);
                    fuseController.DeviceIdentified += new EventHandler<FuseConnectionEventArgs>(this.OnDeviceIdentified);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("An error occured while attempting to subscribe to the ConnectionManagerController's events.", ex); //$NON-NLS-1$
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private void UnsubscribeConnectionManagerControllerEvents()
        {
            // Removal matches delegates by target and method, so the fresh delegates here detach
            // the ones added on subscription. Removing a handler that is not attached has no
            // effect, which lets both Deactivate and Dispose call this.
            try
            {
                if (fuseController != null)
                {
                    fuseController.ConnectionAdded -= new EventHandler<FuseConnectionEventArgs>(this.OnConnectionAdded);
                    fuseController.ConnectionRemoved -= new EventHandler<FuseConnectionEventArgs>(this.OnConnectionRemoved);
                    fuseController.ConnectionModified -= new EventHandler<FuseConnectionEventArgs>(this.OnConnectionModified);
                    fuseController.ConnectionOrderChanged -= new EventHandler<EventArgs>(this.OnConnectionOrderChanged);
                    fuseController.DeviceConnected -= new EventHandler<FuseConnectionEventArgs>(this.OnDeviceConnected);
                    fuseController.DeviceDisconnected -= new EventHandler<FuseConnectionEventArgs>(this.OnDeviceDisconnected);
                    fuseController.DeviceIdentified -= new EventHandler<FuseConnectionEventArgs>(this.OnDeviceIdentified);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("An error occured while attempting to unsubscribe from the ConnectionManagerController's events.", ex); //$NON-NLS-1$
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private void InitializeUI()
        {
            try
            {
                // Set the overview information.
                this.OverviewArea.OverviewText = ConnectionManagerResources.DevicesManagerOverviewArea; //$NON-NLS-1$
                this.buttonAdd.Text = ConnectionManagerResources.ButtonAdd;                             //$NON-NLS-1$
                this.buttonModify.Text = ConnectionManagerResources.ButtonModify;                       //$NON-NLS-1$
                this.buttonRemove.Text = ConnectionManagerResources.ButtonRemove;                       //$NON-NLS-1$
                // Refresh and the row buttons start disabled; AddExistingConnections and
                // AddConnection turn them on once a row exists.
                this.buttonRefresh.Enabled = false;
                // Buttons for connection list
                this.EnableDisableModifyAndRemoveButtons(false);
                this.lblAdvancedConfigurationHeading.Text = ConnectionManagerResources.DevicesView_Header; //$NON-NLS-1$

                // Create and init ToolTip service
                ToolTip toolTip = new ToolTip();
                // Tooltips appear at once, stay for 5000 ms, take 500 ms to reappear when moving
                // between buttons, and show even when the form is inactive.
                toolTip.AutoPopDelay = 5000;
                toolTip.InitialDelay = 0;
                toolTip.ReshowDelay = 500;
                toolTip.ShowAlways = true;

                // Set up the ToolTip text for the Buttons
                toolTip.SetToolTip(this.buttonRefresh, ConnectionManagerResources.ButtonRefreshToolTip);
                toolTip.SetToolTip(this.buttonAdd, ConnectionManagerResources.ButtonAddToolTip);
                toolTip.SetToolTip(this.buttonModify, ConnectionManagerResources.ButtonModifyToolTip);
                toolTip.SetToolTip(this.buttonRemove, ConnectionManagerResources.ButtonRemoveToolTip);
            }
            catch (Exception ex)
            {
                throw new Exception("An error occured while attempting to initialize the UI.", ex); //$NON-NLS-1$
            }
        }

        /// <summary>
        /// Enables/Disables the modify and remove buttons.
        /// </summary>
        /// <param name="enabled"></param>
        private void EnableDisableModifyAndRemoveButtons(bool enabled)
        {
            // The argument is an upper bound, since an empty grid forces both buttons off: true
            // with zero rows disables both, and true with two rows enables both. Refresh repaints
            // the buttons at once, so the change shows before the UI thread moves on.
            bool enableButtons = enabled;

            lock (m_DevicesConfigurationSyncObject)
            {
                if (this.connectionsDataGrid.RowCount < 1)
                {
                    enableButtons = false;
                }
                this.buttonModify.Enabled = enableButtons;
                this.buttonRemove.Enabled = enableButtons;

                this.buttonModify.Refresh();
                this.buttonRemove.Refresh();
            }
        }

        /// <summary>
        /// Enables/Disables the main control.
        /// </summary>
        /// <param name="enabled"></param>
        internal void EnableDisableMainControl(bool enabled)
        {
            // Disabling the whole control greys out every child, the grid included; enabling it
            // re-applies the row-count rule to Edit and Remove. Disabling leaves those buttons'
            // own Enabled flags untouched.
            lock (m_DevicesConfigurationSyncObject)
            {
                this.Enabled = enabled;
                if (enabled)
                {
                    this.EnableDisableModifyAndRemoveButtons(true);
                }
            }
        }

        /// <summary>
        /// Handles the connection modified for UI.
        /// </summary>
        /// <param name="connection"></param>
        private void ReportModifiedConnection(FuseConnection connection)
        {
            // Runs on the UI thread through Invoke from OnConnectionModified. For a non-null
            // connection the matching row is rebuilt from it. If no row matches,
            // FindConnectionRowIndex throws, and that exception is wrapped here and reported by
            // the handler.
            int index;

            try
            {
                lock (m_DevicesConfigurationSyncObject)
                {
                    if (this.IsHandleCreated)
                    {
                        // A USB connection added with no device on it has no row until one comes: only the wait ends.
                        if (connection == null)
                        {
                            this.Cursor = Cursors.Default;
                            return;
                        }
                        index = FindConnectionRowIndex(connection);
                        this.connectionsDataGrid.Rows[index].Tag = connection;
                        // Rebuilds the whole row from the connection's current state, including
                        // any service-adapter overlay.
                        this.UpdateConnectionRow(this.connectionsDataGrid.Rows[index]);
                        this.EnableDisableModifyAndRemoveButtons(true);
                        this.Cursor = Cursors.Default;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("An error occured while attempting to report modified connection.", ex); //$NON-NLS-1$
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="args"></param>
        private void AddConnection(FuseConnectionEventArgs args)
        {
            // Runs on the UI thread through Invoke from OnConnectionAdded. The new row is appended
            // at the bottom, then every row is rebuilt, not only the new one, so status icons and
            // the service-adapter overlay match the controller's current state across the list.
            // Failures are reported to the user rather than rethrown.
            FuseConnection connection;
            DataGridViewRow newConnectionRow;
            int i;
            UserInteractionDialog warningDialog;

            try
            {
                lock (m_DevicesConfigurationSyncObject)  
                {
                    if (this.IsHandleCreated)
                    {
                        connection = args.FuseConnection;

                        // Create a DataGridViewRow object for the connection.
                        newConnectionRow = new DataGridViewRow();
                        newConnectionRow.Tag = connection;

                        // Add row.
                        this.connectionsDataGrid.Rows.Add(newConnectionRow);

                        // Update rows
                        for (i = 0; i < this.connectionsDataGrid.RowCount; i++)
                        {
                            this.UpdateConnectionRow(this.connectionsDataGrid.Rows[i]);
                        }

                        if (this.connectionsDataGrid.Rows.Count > 0)
                        {
                            this.buttonRefresh.Enabled = true;

                            this.EnableDisableModifyAndRemoveButtons(true);
                            // Only the very first row is selected automatically; when rows were
                            // already present, the user's selection is left alone.
                            if (this.connectionsDataGrid.RowCount == 1)
                            {
                                this.connectionsDataGrid.Rows[0].Selected = true;
                            }
                        }
                        else
                        {
                            this.buttonRefresh.Enabled = false;

                            this.EnableDisableModifyAndRemoveButtons(false);
                        }

                        // A failed add still leaves its row in the grid, and the warning only
                        // informs. ShowDialog is modal, so this Invoke call, and the controller
                        // thread waiting on it, stay blocked until the user closes the dialog.
                        if (args.ErrorCode != CableMediaProvider.ConnectionManager.ConnectionManagerReturnValues.Success)
                        {
                            warningDialog = new UserInteractionDialog(UserInteractionDialog.DialogCode.UserInteractionDialogCodeWarning, UserInteractionDialog.DialogType.DialogTypeWarning, ConnectionManagerResources.AddConnectionInfoDialog_Title, ConnectionManagerResources.AddConnectionInfoDialog_Message, null, UserInteractionDialog.ChoiceSet.ChoiceSetOK);
                            warningDialog.ShowDialog();
                        }
                    }
                    // Runs even without a handle, ending the busy state that buttonAdd_Click
                    // started when it opened the wizard.
                    this.Cursor = Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                ReportException(new Exception("An error occured while attempting to add a connection to the DataGrid.", ex), true); //$NON-NLS-1$
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="connections"></param>
        private void AddExistingConnections(System.Collections.ObjectModel.ReadOnlyCollection<FuseConnection> connections)
        {
            // Rebuilds the grid from a full list, in list order. Rows are cleared first, so the
            // loop index equals the new row's index. A null list keeps the existing rows but still
            // re-applies button states and the first-row selection. Activate uses this for the
            // first fill, and OnConnectionOrderChanged uses it after a reorder.
            int index;
            DataGridViewRow newConnectionRow;

            try
            {
                lock (this.m_DevicesConfigurationSyncObject)
                {
                    // Layout is suspended for the batch of adds and resumed with false, which
                    // re-enables layout without forcing an immediate pass.
                    this.SuspendLayout();
                    this.connectionsDataGrid.SuspendLayout();

                    if (connections != null)
                    {
                        this.connectionsDataGrid.Rows.Clear();

                        for (index = 0; index < connections.Count; index++)
                        {
                            // Create a DataGridViewRow object for the connection.
                            newConnectionRow = new DataGridViewRow();
                            newConnectionRow.Tag = connections[index];

                            // Add row.
                            this.connectionsDataGrid.Rows.Add(newConnectionRow);
                            this.UpdateConnectionRow(this.connectionsDataGrid.Rows[index]);
                        }
                    }

                    if (this.connectionsDataGrid.Rows.Count > 0)
                    {
                        this.buttonRefresh.Enabled = true;

                        this.EnableDisableModifyAndRemoveButtons(true);
                        // The first row is selected after every rebuild, so an earlier selection
                        // is not carried over by position.
                        this.connectionsDataGrid.Rows[0].Selected = true;
                    }
                    else
                    {
                        this.buttonRefresh.Enabled = false;

                        this.EnableDisableModifyAndRemoveButtons(false);
                    }

                    // Reselect the connection if moved one earlier.
                    if (this.m_movedRowOfConnection != null)
                    {
                        foreach (DataGridViewRow row in this.connectionsDataGrid.Rows)
                        {
                            if (this.m_movedRowOfConnection.Tag == row.Tag)
                            {
                                row.Selected = true;
                            }
                        }

                        this.m_movedRowOfConnection = null;
                    }

                    this.connectionsDataGrid.ResumeLayout(false);
                    this.ResumeLayout(false);
                }
            }
            catch (Exception ex)
            {
                ReportException(new Exception("An error occured while attempting to add the connections to the DataGrid.", ex), true); //$NON-NLS-1$
            }
        }

        /// <summary>
        /// Handles UI update of the connection.
        /// </summary>
        /// <param name="connectionRow"></param>
        private void UpdateConnectionRow(DataGridViewRow connectionRow)
        {
            // Naming info
            this.SetConnectionInformationToUI(connectionRow);
            // Identification
            this.SetDeviceInformationToUI(connectionRow);
            // Overlay service adapter connected status
            this.UpdateServiceAdapterIcon(connectionRow);
        }
        
        /// <summary>
        /// Update the Service Adapter connected icon in its paired connection.
        /// </summary>
        private void UpdateServiceAdapterIcon(DataGridViewRow connectionRow)
        {
            // Only the row whose connection is the very object the controller reports as paired
            // with the service adapter gets an overlay; every other row returns unchanged. The
            // controller is queried outside the lock. The overlay is appended to the icon and
            // tooltip that SetConnectionInformationToUI has just written, with the connected or
            // not-connected adapter image chosen by IsCu4Connected.
            Bitmap icon;
            FuseConnection connection = connectionRow.Tag as FuseConnection;

            FuseConnection pairedConnection = fuseController.GetServiceAdapterPairedConnection();

            // Only need to work with the connection which has a paired SA.
            if (pairedConnection != connection) // if they are different objects
            {
                return;
            }

            lock (m_DevicesConfigurationSyncObject)
            {
                if (this.IsHandleCreated || (!this.IsHandleCreated && !this.InvokeRequired))
                {
                    if (fuseController.IsCu4Connected())
                    {
                        // With the 1x1 blank icon and, say, a 16x16 adapter image, the result is 1
                        // + 8 + 16 = 25 pixels wide and 16 high, with the blank at the left.
                        icon = AddBitmapToBitmap(connectionRow.Cells[CELL_INUSE].Value as Bitmap, ConnectionManagerResources.ServiceAdapterConnected);
                        connectionRow.Cells[CELL_INUSE].Value = icon;
                        connectionRow.Cells[CELL_INUSE].ToolTipText += " Service adapter is binded to this connection and connected to the PC."; //$NON-NLS-1$                 
                    }
                    else // service adapter not connected
                    {
                        icon = AddBitmapToBitmap(connectionRow.Cells[CELL_INUSE].Value as Bitmap, ConnectionManagerResources.ServiceAdapterNotConnected);
                        connectionRow.Cells[CELL_INUSE].Value = icon;
                        connectionRow.Cells[CELL_INUSE].ToolTipText += " Service adapter is binded to this connection but not connected to the PC."; //$NON-NLS-1$
                    }
                }
            }
        }
        
        /// <summary>
        /// 
        /// </summary>
        /// <param name="original"></param>
        /// <param name="addedImage"></param>
        /// <returns></returns>
        private Bitmap AddBitmapToBitmap(Bitmap original, Bitmap addedImage)
        {
            // Returns a new bitmap with original at the left, an 8-pixel gap, then addedImage, on
            // a transparent background; its width is the sum and its height the taller of the two.
            // With no original it is a copy of addedImage at its own size. Any failure, the null
            // check on addedImage included, is caught below and yields an input unchanged, so only
            // two null inputs give null back.
            Bitmap newBitmap;

            try
            {
                int spaceBetweenImages = 8;


                if (addedImage == null)
                {
                    throw new ArgumentNullException("addedImage"); //$NON-NLS-1$
                }

                // Define the new size (to fit the two images)
                if (original == null)
                {
                    newBitmap = new Bitmap(addedImage.Width, addedImage.Height);
                }
                else
                {
                    // Example: a 20x16 original and a 16x24 added image give a 44x24 bitmap, 20 +
                    // 8 + 16 wide and max(16, 24) high.
                    newBitmap = new Bitmap(original.Width + spaceBetweenImages + addedImage.Width, original.Height > addedImage.Height ? original.Height : addedImage.Height);
                }

                // Create a graphics object for the new bitmap
                using (Graphics g = Graphics.FromImage(newBitmap))
                {
                    // Draw the backgorund of the bitmap 
                    g.Clear(Color.Transparent);
                    if (original == null)
                    {
                        g.DrawImage(addedImage, new Rectangle(0, 0, addedImage.Width, addedImage.Height));
                    }
                    else
                    {
                        // Copy the original bitmap in the left corner
                        g.DrawImage(original, new Rectangle(0, 0, original.Width, original.Height));

                        // Copy the second bitmap to the right side of the image
                        g.DrawImage(addedImage, new Rectangle(original.Width + spaceBetweenImages, 0, addedImage.Width, addedImage.Height));
                    }
                }
            }
            catch (Exception)
            {
                if (original == null)
                {
                    return addedImage;
                }
                return original;
            }

            return newBitmap;
        }

        /// <summary>
        /// Finds the row index of the connection from the connection object.
        /// </summary>
        /// <param name="fuseConnection"></param>
        /// <returns></returns>
        private int FindConnectionRowIndex(FuseConnection fuseConnection)
        {
            // Linear search that compares each row's Tag with the argument by reference, because
            // Tag is typed object, so an equal but distinct connection object is not found.
            // Instead of returning -1 it throws. The device handlers rely on that throw to fall
            // back to the service adapter's paired row.
            foreach (DataGridViewRow row in this.connectionsDataGrid.Rows)
            {
                if (row.Tag == fuseConnection)
                {
                    return row.Index;
                }
            }
            throw new Exception("Connection was not found (ID = " + fuseConnection + ")"); //$NON-NLS-1$  //$NON-NLS-2$
        }

        /// <summary>
        /// Validate the modifiable connection parameter.
        /// Mostly likely you are modifying the friendly name only.
        /// </summary>
        private bool ValidateConnectionParameters(ModifiableConnection modifiableConnection)
        {
            // Builds a validator from the edited name, guid and configuration plus the
            // controller's services, and checks them for an edit. A false result makes CellEndEdit
            // put the old name back instead of committing.
            Nokia.CareSuite.ConnectionManager.Wizard.ConnectionParameterValidator validator
                = new Nokia.CareSuite.ConnectionManager.Wizard.ConnectionParameterValidator(
                    modifiableConnection.FriendlyName,
                    modifiableConnection.Guid,
                    modifiableConnection.Configuration,
                    fuseController.GetFuseServices());
            return validator.Validate(Nokia.CareSuite.ConnectionManager.Wizard.ParameterValidationReason.EditConnection);
        }

        #endregion

        #region Private Callback Methods

        /// <summary>
        /// 
        /// </summary>
        /// <param name="result"></param>
        private void SubscriptionCompletedCallback(IAsyncResult result)
        {
            Trace.WriteLine("SubscriptionCompletedCallback in DevicesConfiguration:" + Thread.CurrentThread.ManagedThreadId + ".");
            if (this.IsHandleCreated)
            {
                this.Invoke((MethodInvoker)delegate { this.EnableDisableMainControl(true); });
            }

            m_isSetToListeningState.Set();
            m_isInInitializationState.Reset();
        }

        /// <summary>
        /// Handles the Connection Modified events.
        /// NOTE: This event comes even when the connection is removed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnConnectionModified(object sender, FuseConnectionEventArgs args)
        {
            // Blocks the raising thread until Activate has run, then does the row update and the
            // warning as two synchronous Invoke calls, so the warning appears after the row
            // already shows the new state. A null connection in the arguments is passed through to
            // ReportModifiedConnection.
            try
            {
                // First, wait for the view to finish its initialization
                this.m_isSetToListeningState.WaitOne();

                // Update the UI only if UI has been initialized.
                if (this.IsHandleCreated)
                {
                    FuseConnection connection = args.FuseConnection;

                    UpdateConnectionPresenceAndIdentificationStates(connection);

                    this.Invoke((MethodInvoker)delegate { this.ReportModifiedConnection(connection); });
                    // Show a warning if the modification did not succeed.
                    if (CableMediaProvider.ConnectionManager.ConnectionManagerReturnValues.Success != args.ErrorCode)
                    {
                        // ShowConnectionModifiedWarning is modal, so this thread waits until the
                        // user dismisses it.
                        this.Invoke((MethodInvoker)this.ShowConnectionModifiedWarning);
                    }
                }
            }
            catch (Exception ex)
            {
                ReportException(new Exception("An error occured while handling the OnConnectionModified event.", ex), true); //$NON-NLS-1$
            }
        }

        private void ShowConnectionModifiedWarning()
        {
            // Runs on the UI thread and holds the shared lock while the modal dialog is open. Work
            // arriving through Invoke can still run meanwhile, because the lock is reentrant on
            // that thread.
            lock (m_DevicesConfigurationSyncObject)
            {
                UserInteractionDialog warningDialog = new UserInteractionDialog(
                    UserInteractionDialog.DialogCode.UserInteractionDialogCodeWarning,
                    UserInteractionDialog.DialogType.DialogTypeWarning,
                    ConnectionManagerResources.ModifyConnectionInfoDialog_Title,
                    ConnectionManagerResources.ModifyConnectionInfoDialog_Message,
                    null,
                    UserInteractionDialog.ChoiceSet.ChoiceSetOK);
                warningDialog.ShowDialog();
            }
        }

        /// <summary>
        /// Handles the connection added events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnConnectionAdded(object sender, FuseConnectionEventArgs args)
        {
            // After the listening wait, adding is handed to the UI thread. Once the handle is
            // gone, as during shutdown, the event is only traced.
            try
            {
                // First, wait for the view to finish its initialization
                this.m_isSetToListeningState.WaitOne();

                // Update the UI only if UI has been initialized.
                if (this.IsHandleCreated)
                {
                    this.Invoke((MethodInvoker)delegate { this.AddConnection(args); });
                }
                else
                {
                    Trace.WriteLine(DateTime.Now + " Shutting down. No need to invoke any more."); //$NON-NLS-1$
                }
            }
            catch (Exception ex)
            {
                ReportException(new Exception("An error occured while handling the OnConnectionAdded event.", ex), true); //$NON-NLS-1$
            }
        }

        /// <summary>
        /// Handles the connection removed events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnConnectionRemoved(object sender, FuseConnectionEventArgs args)
        {
            // Row removal is handed to the UI thread. A connection without a row surfaces here
            // from RemoveConnectionFromUI through Invoke and is reported to the user.
            try
            {
                // First, wait for the view to finish its initialization
                this.m_isSetToListeningState.WaitOne();
                // Update the UI only if UI has been initialized.
                if (this.IsHandleCreated)
                {
                    this.Invoke((MethodInvoker)delegate { this.RemoveConnectionFromUI(args.FuseConnection); });
                }
            }
            catch (Exception ex)
            {
                ReportException(new Exception("An error occured while handling the OnConnectionRemoved event.", ex), true); //$NON-NLS-1$
            }
        }

        /// <summary>
        /// Handles the DeviceConnected event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDeviceConnected(object sender, FuseConnectionEventArgs e)
        {
            // The first Invoke rebuilds the row of the connection named in the event. If that
            // fails, for example because the connection has no row and FindConnectionRowIndex
            // throws, the exception comes back to this thread. The inner catch then rebuilds the
            // row paired with the service adapter, which redraws its adapter overlay. If that row
            // is missing too, the outer catch reports it.
            try
            {
                // First, wait for the view to finish its initialization
                this.m_isSetToListeningState.WaitOne();

                if (this.IsHandleCreated)
                {
                    // In case the event arguments refer to a found connection:                        
                    try
                    {
                        this.Invoke((MethodInvoker)delegate { this.UpdateConnectionRow(this.connectionsDataGrid.Rows[this.FindConnectionRowIndex(e.FuseConnection)]); });
                    }
                    // Device is connected that's not added to UI
                    catch (Exception)
                    {
                        // Maybe its Service Adapter is connected?
                        if (this.IsHandleCreated)
                        {
                            FuseConnection pairedConnection = fuseController.GetServiceAdapterPairedConnection();
                            if (pairedConnection != null)
                            {
                                this.Invoke((MethodInvoker)delegate { this.UpdateConnectionRow(this.connectionsDataGrid.Rows[this.FindConnectionRowIndex(pairedConnection)]); });
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ReportException(new Exception("An error occured while handling the OnDeviceConnected event.", ex), true); //$NON-NLS-1$
            }
        }

        /// <summary>
        /// Handles the DeviceDisconnected event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDeviceDisconnected(object sender, FuseConnectionEventArgs e)
        {
            // Same two-step update as OnDeviceConnected: first the connection's own row, otherwise
            // the row paired with the service adapter, whose overlay is then redrawn from
            // IsCu4Connected.
            try
            {
                // First, wait for the view to finish its initialization
                this.m_isSetToListeningState.WaitOne();

                if (this.IsHandleCreated)
                {
                    // In case the event arguments refer to a found connection:                        
                    try
                    {
                        this.Invoke((MethodInvoker)delegate { this.UpdateConnectionRow(this.connectionsDataGrid.Rows[this.FindConnectionRowIndex(e.FuseConnection)]); });
                    }
                        // Device is disconnecting that's not added to UI
                    catch (Exception)
                    {
                        // Maybe its Service Adapter is disconnected? Update the associated connection
                        if (this.IsHandleCreated)
                        {
                            FuseConnection pairedConnection = fuseController.GetServiceAdapterPairedConnection();
                            if (pairedConnection != null)
                            {
                                this.Invoke((MethodInvoker)delegate { this.UpdateConnectionRow(this.connectionsDataGrid.Rows[this.FindConnectionRowIndex(pairedConnection)]); });
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ReportException(new Exception("An error occured while handling the OnDeviceDisconnected event.", ex), true); //$NON-NLS-1$
            }
        }

        /// <summary>
        /// Handles the device identification completed events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <exception cref="Exception">Unknown exceptions.</exception>
        private void OnDeviceIdentified(object sender, FuseConnectionEventArgs e)
        {
            // Skips arguments whose connection has an empty friendly name. Non-null arguments with
            // a null connection throw and are reported. Otherwise only the product-identity cell
            // is updated, on the UI thread, from the connection's ProductIdentity.
            try
            {              
                Trace.WriteLine("OnDeviceIdentified event received:" + Thread.CurrentThread.ManagedThreadId + "."); //$NON-NLS-1$

                // First, wait for the view to finish its initialization
                this.m_isSetToListeningState.WaitOne();
          
                if (e != null
                  && e.FuseConnection.FriendlyName != String.Empty
                  && this.IsHandleCreated)
                {
                    // Invoke the update of the type designator information
                    this.Invoke((MethodInvoker)delegate 
                    {
                        SetTypeDesignatorInformationToUI(
                             e.FuseConnection,
                             e.FuseConnection.ProductIdentity);
                    });
                }
            }
            catch (Exception ex)
            {
                 ReportException(new Exception("An error occured while handling the DeviceIdentified event.", ex), true); //$NON-NLS-1$
            }
        }

        /// <summary>
        /// Handles the ConnectionReservationStateChanged events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnConnectionReservationStateChanged(object sender, ConnectionEventArgs e)
        {
            try
            {
                // First, wait for the view to finish its initialization
                this.m_isSetToListeningState.WaitOne();

                if (e != null && e.Connection != null)
                {
                }
            }
            catch (Exception ex)
            {
                ReportException(new Exception("An error occured while handling the OnConnectionReservationStateChanged event.", ex), true); //$NON-NLS-1$
            }
        }

        /// <summary>
        /// Handles the connection order changed. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnConnectionOrderChanged(object sender, EventArgs e)
        {
            // The list is fetched on the raising thread, then the whole grid is rebuilt on the UI
            // thread in the new order, with the selection back on the first row. The second Invoke
            // ends any busy state left by a click.
            try
            {
                // First, wait for the view to finish its initialization
                this.m_isSetToListeningState.WaitOne();

                if (this.IsHandleCreated)
                {
                    System.Collections.ObjectModel.ReadOnlyCollection<FuseConnection> connections = fuseController.GetConnections();

                    this.Invoke((MethodInvoker)delegate { this.AddExistingConnections(connections); });

                    this.Invoke((MethodInvoker)delegate { this.Cursor = Cursors.Default; });
                }
            }
            catch (Exception ex)
            {
                ReportException(new Exception("An error occured while handling the OnConnectionOrderChanged event.", ex), true); //$NON-NLS-1$
            }
        }

        

        /// <summary>
        /// Ends the busy state when the user cancels the add wizard; when a connection is added,
        /// AddConnection ends it instead.
        /// </summary>
        private void OnConnectionAddingCancelled(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        #endregion

        #region Public Callback Methods

        /// <summary>
        /// Handles a buttonAdd.Click event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // The wait cursor set below is not cleared when the wizard closes. It marks the view
            // busy until AddConnection, OnConnectionAddingCancelled, a modification with no
            // connection or a reorder clears it, and until then Add, Edit and Remove return at
            // once. The new connection reaches the grid only through the ConnectionAdded event.
            Wizard.AddConnectionWizard addDeviceWizard;

            try
            {
                // Don't add another device while a device is being processed.
                this.m_isSetToListeningState.WaitOne();

                lock (m_DevicesConfigurationSyncObject)
                {
                    if (this.Cursor != Cursors.Default)
                    {
                        return;
                    }

                    // Turn the cursor to a waiting cursor to force the user to wait for his turn
                    // to do stuff.
                    this.Cursor = Cursors.WaitCursor;

                    // Start the Add Device wizard with the Fuse base controller
                    addDeviceWizard = new Wizard.AddConnectionWizard();
                    // The wizard gets the controller's base controller, not the wrapper this view
                    // subscribes to.
                    addDeviceWizard.FuseController = fuseController.GetBaseController();
                    addDeviceWizard.Initialize();
                    addDeviceWizard.ConnectionAddingCancelled += new EventHandler<EventArgs>(this.OnConnectionAddingCancelled);
                    // Modal while holding the shared lock. Since the lock is reentrant on the UI
                    // thread, AddConnection can run through Invoke while the wizard is still open.
                    addDeviceWizard.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                ReportException(new Exception("An error occurred while attempting to add a new Connection.", ex), true); //$NON-NLS-1$
            }
        }

        /// <summary>
        /// Handles a buttonModify.Click event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonModify_Click(object sender, EventArgs e)
        {
            // Opens the settings dialog for the selected row's connection as the controller
            // returns it, then rebuilds every row however the dialog closed, so the grid reflects
            // any change. The finally block restores the default cursor, so Edit's busy state
            // lasts only while this handler runs.
            try
            {
                // Don't handle Modification while a device is being done something to.
                this.m_isSetToListeningState.WaitOne();
                lock (m_DevicesConfigurationSyncObject)
                {                   
                    if (this.Cursor != Cursors.Default)
                    {
                        return;
                    }
                    this.Cursor = Cursors.WaitCursor;

                    // With MultiSelect off and full-row selection, at most one row is selected.
                    if (this.connectionsDataGrid.SelectedRows != null 
                    && this.connectionsDataGrid.SelectedRows.Count > 0)
                    {
                        FuseConnection fuseConnection = this.connectionsDataGrid.SelectedRows[0].Tag as FuseConnection;

                        if (fuseConnection != null)
                        {
                            Dialogs.ConnectionSettingsDialog settingsDialog = new Dialogs.ConnectionSettingsDialog(fuseController.GetConnection(fuseConnection), fuseController.GetBaseController());
                            if (settingsDialog.ShowDialog() != DialogResult.OK)
                            {
                                this.Cursor = Cursors.Default;
                            }
                            settingsDialog.Dispose();
                            // Update the rows once the dialog closes to reflect any change
                            for (int i = 0; i < this.connectionsDataGrid.RowCount; i++)
                            {
                                this.UpdateConnectionRow(this.connectionsDataGrid.Rows[i]);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ReportException(new Exception("An error occurred while attempting to modify the selected Connection.", ex), true); //$NON-NLS-1$
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="connectionToEdit"></param>
        private void UpdateConnectionPresenceAndIdentificationStates(FuseConnection connectionToEdit)
        {
        }

        /// <summary>
        /// Handles a buttonRemove.Click event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonRemove_Click(object sender, EventArgs e)
        {
            DataGridViewRow connectionRow;

            // After a Yes in the confirmation, the controller is asked to remove the connection.
            // The row itself disappears only when the controller raises ConnectionRemoved and
            // RemoveConnectionFromUI runs. With no row selected, or while busy, the click does
            // nothing. The outer finally restores the default cursor on every path.
            try
            {
                try
                {
                    // Don't remove a device while a device is being edited or something.
                    this.m_isSetToListeningState.WaitOne();

                    lock (m_DevicesConfigurationSyncObject)
                    {

                        if (this.Cursor != Cursors.Default)
                        {
                            return;
                        }

                        connectionRow = null;
                        if (this.connectionsDataGrid != null && this.connectionsDataGrid.SelectedRows != null && this.connectionsDataGrid.SelectedRows.Count > 0)
                        {
                            connectionRow = this.connectionsDataGrid.SelectedRows[0];
                        }
                        else
                        {
                            return;
                        }

                        this.Cursor = Cursors.WaitCursor;

                        UserInteractionDialog removeConnectionDialog = new UserInteractionDialog(
                            UserInteractionDialog.DialogCode.UserInteractionDialogCodeWarning,
                            UserInteractionDialog.DialogType.DialogTypeQuestion,
                            ConnectionManagerResources.RemoveConnectionDialog_Title,
                            ConnectionManagerResources.RemoveConnectionDialog_Message,
                            null,
                            UserInteractionDialog.ChoiceSet.ChoiceSetYesNo);

                        UserInteractionDialog.ChoiceCode choiceCode = removeConnectionDialog.ShowDialog();

                        if (choiceCode == UserInteractionDialog.ChoiceCode.ChoiceCodeYes)
                        {
                            this.fuseController.RemoveConnection(connectionRow.Tag as FuseConnection);
                        }
                    }
                }
                catch (System.Runtime.InteropServices.COMException ex)
                {
                    // COM errors carry the controller's return code in ErrorCode; the reserved and
                    // in-use codes get their own messages, and any other code gets the generic
                    // one.
                    if (ex.ErrorCode == (int)CableMediaProvider.ConnectionManager.ConnectionManagerReturnValues.ErrorConnectionReserved)
                    {
                        ReportException(new Exception("Connection is currently reserved by an application and can not be removed.", ex), true); //$NON-NLS-1$
                    }
                    else if (ex.ErrorCode == (int)CableMediaProvider.ConnectionManager.ConnectionManagerReturnValues.ErrorConnectionInUse)
                    {
                        ReportException(new Exception("Connection is currently used by an application and can not be removed.", ex), true); //$NON-NLS-1$
                    }
                    else
                    {
                        ReportException(new Exception("An error occurred while attempting to remove the selected a Connection.", ex), true); //$NON-NLS-1$
                    }
                }
                catch (Exception ex)
                {
                    ReportException(new Exception("An error occurred while attempting to remove the selected a Connection.", ex), true); //$NON-NLS-1$
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Refreshes only the selected connection, synchronously on the UI thread, then rebuilds
        /// its row. Refresh is disabled during the call and re-enabled in finally, and the wait
        /// cursor is reset afterwards. With no selection the click only toggles these.
        /// </summary>
        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            FuseConnection connection;

            try
            {
                // Don't remove a device while a device is being edited or something.
                this.m_isSetToListeningState.WaitOne();
                lock (m_DevicesConfigurationSyncObject)
                {                    

                    if (e != null)
                    {
                        Cursor = Cursors.WaitCursor;
                        this.buttonRefresh.Enabled = false;

                        if (this.connectionsDataGrid.SelectedRows != null && this.connectionsDataGrid.SelectedRows.Count > 0)
                        {
                            connection = this.connectionsDataGrid.SelectedRows[0].Tag as FuseConnection;

                            // Do the refreshing.
                            this.fuseController.RefreshConnection(connection);
                            this.UpdateConnectionRow(this.connectionsDataGrid.SelectedRows[0]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ReportException(new Exception("An error occurred while attempting to refresh the selected Connection.", ex), true);//$NON-NLS-1$
            }
            finally
            {
                this.buttonRefresh.Enabled = true;
            }
            Cursor = Cursors.Default;
        }

        private void connectionsDataGrid_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Don't change the connection settings while a device is being edited or something.
            try
            {
                // Commits a checkbox cell as soon as it is toggled, so CellValueChanged fires at
                // once instead of when the cell loses focus; other cell types keep the usual
                // commit at the end of editing.
                this.m_isSetToListeningState.WaitOne();
                lock (m_DevicesConfigurationSyncObject)
                {
                    // Once a user selects a checkbox, let the checkbox update itself immediately
                    if (connectionsDataGrid.IsCurrentCellDirty)
                    {
                        if (connectionsDataGrid.CurrentCell is DataGridViewCheckBoxCell)
                        {
                            connectionsDataGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ReportException(new Exception("An error occurred while attempting to enable/disable a Connection.", ex), true);//$NON-NLS-1$
            }
        }

        private void connectionsDataGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            WaitHandle[] whandles;
            try
            {
                whandles = new WaitHandle[2] { this.m_isInInitializationState, this.m_isSetToListeningState };
                WaitHandle.WaitAny(whandles);

                // Don't change the connection settings while a device is being edited or something.
                lock (m_DevicesConfigurationSyncObject)
                { }
            }
            catch (Exception ex)
            {
                ReportException(new Exception("An error occurred while attempting to enable/disable a Connection.", ex), true);//$NON-NLS-1$
            }
        }

        private void connectionsDataGrid_SelectionChanged(object sender, EventArgs e)
        {
            WaitHandle[] whandles;
            DataGridViewRow selectedRow;
            FuseConnection connection;

            try
            {
                // Waits on either event because the grid raises SelectionChanged on the UI thread
                // during the first fill inside Activate, before the listening event is set;
                // waiting on the listening event alone would block the UI thread there.
                whandles = new WaitHandle[2] { this.m_isInInitializationState, this.m_isSetToListeningState };
                WaitHandle.WaitAny(whandles);

                // Don't change the connection settings while a device is being edited or something.
                lock (m_DevicesConfigurationSyncObject)
                {
                    if (this.connectionsDataGrid.SelectedRows.Count > 0)
                    {
                        selectedRow = this.connectionsDataGrid.SelectedRows[0];
                        // Edit is turned off for a selected virtual connection, whose name cell is
                        // also read-only.
                        connection = selectedRow.Tag as FuseConnection;

                        // Disable 'Modify' button when the connection is virtual
                        this.buttonModify.Enabled = !connection.VirtualConnection;
                    }
                }
            }
            catch (Exception ex)
            {
                ReportException(new Exception("An error occurred while attempting to connectionsDataGrid_SelectionChanged.", ex), true);//$NON-NLS-1$
            }
        }

        /// <summary>
        /// Commits an in-place rename of the name cell. The old name saved in CellBeginEdit is put
        /// back when the cell is null, blank after trimming, or rejected by
        /// ValidateConnectionParameters, or when anything throws. Example: "  Lab 2  " is committed
        /// as "Lab 2", while "   " restores the previous name. The button panel is re-enabled
        /// first, whatever the outcome.
        /// </summary>
        private void connectionsDataGrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                tblAllButtonsContainer.Enabled = true;
                if (connectionsDataGrid.Rows[e.RowIndex].Cells[CELL_NAME].Value == null)
                {
                    // Restore the old value
                    connectionsDataGrid.Rows[e.RowIndex].Cells[CELL_NAME].Value = _currentCellValue;
                    return;
                }

                string cellValue = connectionsDataGrid.Rows[e.RowIndex].Cells[CELL_NAME].Value.ToString().Trim();

                // Restore the old name
                if (cellValue.Length == 0)
                {
                    connectionsDataGrid.Rows[e.RowIndex].Cells[CELL_NAME].Value = _currentCellValue;
                    return;
                }

                // Retrieve and update using new API
                FuseConnection connection = this.connectionsDataGrid.Rows[e.RowIndex].Tag as FuseConnection;
                ModifiableConnection modifiable = this.fuseController.GetModifiableConnection(connection);
                modifiable.FriendlyName = cellValue;
                if (!ValidateConnectionParameters(modifiable))
                {
                    connectionsDataGrid.Rows[e.RowIndex].Cells[CELL_NAME].Value = _currentCellValue;
                    return;
                }
                // The commit goes through the base controller; the cell keeps the text as typed
                // until the row is next rebuilt from its connection.
                modifiable.CommitChanges(this.fuseController.GetBaseController());
            }
            catch (Exception ex)
            {
                connectionsDataGrid.Rows[e.RowIndex].Cells[CELL_NAME].Value = _currentCellValue;
                ReportException(new Exception("An error occurred while attempting to rename the selected Connection.", ex), true); //$NON-NLS-1$
            }
        }

        /// <summary>
        /// Saves the current name for CellEndEdit to restore, and disables all buttons so that no
        /// add, edit or remove starts during the edit. It reads the selected row, which under
        /// full-row selection is the row being edited.
        /// </summary>
        private void connectionsDataGrid_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Disable buttons while editing connection name
            tblAllButtonsContainer.Enabled = false;
            // Save user edit input for later validation
            if (this.connectionsDataGrid.SelectedRows != null && this.connectionsDataGrid.SelectedRows.Count > 0)
            {
                _currentCellValue = this.connectionsDataGrid.SelectedRows[0].Cells[CELL_NAME].Value.ToString();
            }
        }

        #endregion

        #region ILiveView Custom Methods

        private void connectionsDataGrid_DragOver(
            object sender,
            DragEventArgs e)
        {
            // Shows a move effect only when the drag is over this grid and carries a Connection
            // object; anything else is refused.
            if (e != null && sender as DataGridView == this.connectionsDataGrid && e.Data.GetData(typeof(Connection)) != null)
            {
                // Moving row is fine.
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Don't do anything while a device is being processed.
            try
            {
                // Takes the shared lock so disposal does not interleave with grid work on the UI
                // thread. The listening event is set before both events are closed, releasing any
                // handler thread still blocked in WaitOne. Errors are only traced, so Dispose does
                // not throw.
                lock (m_DevicesConfigurationSyncObject)
                {
                    if (disposing)
                    {
                        this.UnsubscribeConnectionManagerControllerEvents();
                        // Detached here so that selection changes during teardown no longer reach
                        // a handler that waits on handles about to be closed.
                        this.connectionsDataGrid.SelectionChanged -= this.connectionsDataGrid_SelectionChanged;
                        if (m_isSetToListeningState != null)
                        {
                            this.m_isSetToListeningState.Set();
                        }
                    }

                    if (disposing && (components != null))
                    {
                        components.Dispose();
                    }

                    if (m_isSetToListeningState != null)
                    {
                        this.m_isSetToListeningState.Close();
                    }

                    if (m_isInInitializationState != null)
                    {
                        this.m_isInInitializationState.Close();
                    }

                    base.Dispose(disposing);
                }
            }
            catch (Exception)
            {
                Trace.WriteLine(DateTime.Now + " An error occured while disposing DevicesConfigurations."); //$NON-NLS-1$
            }
        }

        #endregion

        private void connectionsDataGrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle alternatingRowsStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle columnHeadersStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowsStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.tblRoot = new System.Windows.Forms.TableLayoutPanel();
            this.lblAdvancedConfigurationHeading = new Nokia.CareSuite.WinForms.Controls.HeadingLabel();
            this.OverviewArea = new Nokia.CareSuite.WinForms.Controls.OverviewArea();
            this.connectionsDataGrid = new System.Windows.Forms.DataGridView();
            this.ColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnTypeDesignator = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnInUse = new System.Windows.Forms.DataGridViewImageColumn();
            this.tblAllButtonsContainer = new System.Windows.Forms.TableLayoutPanel();
            this.flowToolButtonsContainer = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonRemove = new Nokia.CareSuite.WinForms.Controls.CareSuiteButton();
            this.buttonModify = new Nokia.CareSuite.WinForms.Controls.CareSuiteButton();
            this.buttonAdd = new Nokia.CareSuite.WinForms.Controls.CareSuiteButton();
            this.buttonRefresh = new Nokia.CareSuite.WinForms.Controls.CareSuiteButton();
            this.tblRoot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.connectionsDataGrid)).BeginInit();
            this.tblAllButtonsContainer.SuspendLayout();
            this.flowToolButtonsContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // tblRoot
            // 
            this.tblRoot.ColumnCount = 1;
            this.tblRoot.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblRoot.Controls.Add(this.lblAdvancedConfigurationHeading, 0, 0);
            this.tblRoot.Controls.Add(this.OverviewArea, 0, 1);
            this.tblRoot.Controls.Add(this.connectionsDataGrid, 0, 2);
            this.tblRoot.Controls.Add(this.tblAllButtonsContainer, 0, 3);
            this.tblRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblRoot.Location = new System.Drawing.Point(0, 0);
            this.tblRoot.Name = "tblRoot";
            this.tblRoot.RowCount = 5;
            this.tblRoot.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblRoot.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblRoot.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblRoot.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 53F));
            this.tblRoot.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblRoot.Size = new System.Drawing.Size(300, 300);
            this.tblRoot.TabIndex = 0;
            // 
            // lblAdvancedConfigurationHeading
            // 
            this.lblAdvancedConfigurationHeading.AutoSize = true;
            this.lblAdvancedConfigurationHeading.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.lblAdvancedConfigurationHeading.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.lblAdvancedConfigurationHeading.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(205)))), ((int)(((byte)(205)))));
            this.lblAdvancedConfigurationHeading.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblAdvancedConfigurationHeading.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblAdvancedConfigurationHeading.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.lblAdvancedConfigurationHeading.Location = new System.Drawing.Point(0, 0);
            this.lblAdvancedConfigurationHeading.Margin = new System.Windows.Forms.Padding(0);
            this.lblAdvancedConfigurationHeading.MinimumSize = new System.Drawing.Size(0, 28);
            this.lblAdvancedConfigurationHeading.Name = "lblAdvancedConfigurationHeading";
            this.lblAdvancedConfigurationHeading.Size = new System.Drawing.Size(300, 30);
            this.lblAdvancedConfigurationHeading.TabIndex = 20;
            this.lblAdvancedConfigurationHeading.Text = "DefaultLabel";
            // 
            // OverviewArea
            // 
            this.OverviewArea.AutoSize = true;
            this.OverviewArea.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.OverviewArea.BackColor = System.Drawing.Color.Transparent;
            this.OverviewArea.ColumnCount = 1;
            this.OverviewArea.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 220F));
            this.OverviewArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OverviewArea.Heading = "Overview";
            this.OverviewArea.Location = new System.Drawing.Point(0, 30);
            this.OverviewArea.Margin = new System.Windows.Forms.Padding(0);
            this.OverviewArea.Name = "OverviewArea";
            this.OverviewArea.OverviewAreaVisibilityLinkVisible = true;
            this.OverviewArea.OverviewImage = null;
            this.OverviewArea.OverviewText = "";
            this.OverviewArea.OverviewWarningText = "";
            this.OverviewArea.Padding = new System.Windows.Forms.Padding(40, 5, 40, 5);
            this.OverviewArea.RowCount = 2;
            this.OverviewArea.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.OverviewArea.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.OverviewArea.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.OverviewArea.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.OverviewArea.Size = new System.Drawing.Size(300, 82);
            this.OverviewArea.TabIndex = 1;
            // 
            // connectionsDataGrid
            // 
            this.connectionsDataGrid.AllowDrop = true;
            this.connectionsDataGrid.AllowUserToAddRows = false;
            this.connectionsDataGrid.AllowUserToDeleteRows = false;
            this.connectionsDataGrid.AllowUserToResizeRows = false;
            alternatingRowsStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            alternatingRowsStyle.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(122)))), ((int)(((byte)(190)))), ((int)(((byte)(223)))));
            alternatingRowsStyle.SelectionForeColor = System.Drawing.Color.White;
            this.connectionsDataGrid.AlternatingRowsDefaultCellStyle = alternatingRowsStyle;
            this.connectionsDataGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.connectionsDataGrid.BackgroundColor = System.Drawing.Color.White;
            this.connectionsDataGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.connectionsDataGrid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            columnHeadersStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            columnHeadersStyle.BackColor = System.Drawing.Color.White;
            columnHeadersStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            columnHeadersStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            columnHeadersStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            columnHeadersStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            columnHeadersStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.connectionsDataGrid.ColumnHeadersDefaultCellStyle = columnHeadersStyle;
            this.connectionsDataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.connectionsDataGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnName,
            this.ColumnType,
            this.ColumnTypeDesignator,
            this.ColumnInUse});
            this.connectionsDataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.connectionsDataGrid.GridColor = System.Drawing.SystemColors.ControlLight;
            this.connectionsDataGrid.Location = new System.Drawing.Point(0, 112);
            this.connectionsDataGrid.Margin = new System.Windows.Forms.Padding(0);
            this.connectionsDataGrid.MultiSelect = false;
            this.connectionsDataGrid.Name = "connectionsDataGrid";
            this.connectionsDataGrid.RowHeadersVisible = false;
            rowsStyle.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(122)))), ((int)(((byte)(190)))), ((int)(((byte)(223)))));
            rowsStyle.SelectionForeColor = System.Drawing.Color.White;
            this.connectionsDataGrid.RowsDefaultCellStyle = rowsStyle;
            this.connectionsDataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.connectionsDataGrid.ShowEditingIcon = false;
            this.connectionsDataGrid.Size = new System.Drawing.Size(300, 115);
            this.connectionsDataGrid.TabIndex = 13;
            this.connectionsDataGrid.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.connectionsDataGrid_CellBeginEdit);
            this.connectionsDataGrid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.connectionsDataGrid_CellContentClick);
            this.connectionsDataGrid.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.connectionsDataGrid_CellEndEdit);
            this.connectionsDataGrid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.connectionsDataGrid_CellValueChanged);
            this.connectionsDataGrid.CurrentCellDirtyStateChanged += new System.EventHandler(this.connectionsDataGrid_CurrentCellDirtyStateChanged);
            this.connectionsDataGrid.SelectionChanged += new System.EventHandler(this.connectionsDataGrid_SelectionChanged);
            this.connectionsDataGrid.DragOver += new System.Windows.Forms.DragEventHandler(this.connectionsDataGrid_DragOver);
            // 
            // ColumnName
            // 
            this.ColumnName.FillWeight = 173.4878F;
            this.ColumnName.HeaderText = "Name";
            this.ColumnName.MinimumWidth = 50;
            this.ColumnName.Name = "ColumnName";
            this.ColumnName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnType
            // 
            this.ColumnType.FillWeight = 105.2659F;
            this.ColumnType.HeaderText = "Type";
            this.ColumnType.MinimumWidth = 20;
            this.ColumnType.Name = "ColumnType";
            this.ColumnType.ReadOnly = true;
            this.ColumnType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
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
            this.tblAllButtonsContainer.BackColor = System.Drawing.Color.Transparent;
            this.tblAllButtonsContainer.ColumnCount = 2;
            this.tblAllButtonsContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tblAllButtonsContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 80F));
            this.tblAllButtonsContainer.Controls.Add(this.flowToolButtonsContainer, 1, 0);
            this.tblAllButtonsContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblAllButtonsContainer.Location = new System.Drawing.Point(0, 227);
            this.tblAllButtonsContainer.Margin = new System.Windows.Forms.Padding(0);
            this.tblAllButtonsContainer.Name = "tblAllButtonsContainer";
            this.tblAllButtonsContainer.RowCount = 1;
            this.tblAllButtonsContainer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblAllButtonsContainer.Size = new System.Drawing.Size(300, 53);
            this.tblAllButtonsContainer.TabIndex = 21;
            // 
            // flowToolButtonsContainer
            // 
            this.flowToolButtonsContainer.AutoSize = true;
            this.flowToolButtonsContainer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowToolButtonsContainer.BackColor = System.Drawing.Color.Transparent;
            this.flowToolButtonsContainer.Controls.Add(this.buttonRemove);
            this.flowToolButtonsContainer.Controls.Add(this.buttonModify);
            this.flowToolButtonsContainer.Controls.Add(this.buttonAdd);
            this.flowToolButtonsContainer.Controls.Add(this.buttonRefresh);
            this.flowToolButtonsContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowToolButtonsContainer.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowToolButtonsContainer.Location = new System.Drawing.Point(68, 9);
            this.flowToolButtonsContainer.Margin = new System.Windows.Forms.Padding(8, 9, 9, 9);
            this.flowToolButtonsContainer.Name = "flowToolButtonsContainer";
            this.flowToolButtonsContainer.Size = new System.Drawing.Size(223, 35);
            this.flowToolButtonsContainer.TabIndex = 1;
            // 
            // buttonRemove
            // 
            this.buttonRemove.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonRemove.BackColor = System.Drawing.Color.Transparent;
            this.buttonRemove.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buttonRemove.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonRemove.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonRemove.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.buttonRemove.Image = null;
            this.buttonRemove.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonRemove.Location = new System.Drawing.Point(129, 0);
            this.buttonRemove.Margin = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.buttonRemove.MaximumSize = new System.Drawing.Size(10000, 35);
            this.buttonRemove.MinimumSize = new System.Drawing.Size(94, 35);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(94, 35);
            this.buttonRemove.TabIndex = 20;
            this.buttonRemove.Text = "&Remove";
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // buttonModify
            // 
            this.buttonModify.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonModify.BackColor = System.Drawing.Color.Transparent;
            this.buttonModify.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buttonModify.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonModify.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.buttonModify.Image = null;
            this.buttonModify.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonModify.Location = new System.Drawing.Point(27, 0);
            this.buttonModify.Margin = new System.Windows.Forms.Padding(0);
            this.buttonModify.MaximumSize = new System.Drawing.Size(10000, 35);
            this.buttonModify.MinimumSize = new System.Drawing.Size(94, 35);
            this.buttonModify.Name = "buttonModify";
            this.buttonModify.Size = new System.Drawing.Size(94, 35);
            this.buttonModify.TabIndex = 17;
            this.buttonModify.Text = "&Edit...";
            this.buttonModify.UseVisualStyleBackColor = true;
            this.buttonModify.Click += new System.EventHandler(this.buttonModify_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonAdd.BackColor = System.Drawing.Color.Transparent;
            this.buttonAdd.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buttonAdd.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonAdd.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.buttonAdd.Image = null;
            this.buttonAdd.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonAdd.Location = new System.Drawing.Point(129, 35);
            this.buttonAdd.Margin = new System.Windows.Forms.Padding(0);
            this.buttonAdd.MaximumSize = new System.Drawing.Size(10000, 35);
            this.buttonAdd.MinimumSize = new System.Drawing.Size(94, 35);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(94, 35);
            this.buttonAdd.TabIndex = 16;
            this.buttonAdd.Text = "&Add...";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonRefresh.BackColor = System.Drawing.Color.Transparent;
            this.buttonRefresh.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buttonRefresh.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonRefresh.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.buttonRefresh.Image = null;
            this.buttonRefresh.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonRefresh.Location = new System.Drawing.Point(35, 35);
            this.buttonRefresh.Margin = new System.Windows.Forms.Padding(0);
            this.buttonRefresh.MaximumSize = new System.Drawing.Size(10000, 35);
            this.buttonRefresh.MinimumSize = new System.Drawing.Size(94, 35);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(94, 35);
            this.buttonRefresh.TabIndex = 21;
            this.buttonRefresh.Text = "Refresh";
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // DevicesConfiguration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tblRoot);
            this.Enabled = false;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(300, 300);
            this.Name = "DevicesConfiguration";
            this.Size = new System.Drawing.Size(300, 300);
            this.tblRoot.ResumeLayout(false);
            this.tblRoot.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.connectionsDataGrid)).EndInit();
            this.tblAllButtonsContainer.ResumeLayout(false);
            this.tblAllButtonsContainer.PerformLayout();
            this.flowToolButtonsContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
