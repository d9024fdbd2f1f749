using ThreatModelingThreatsManager.Properties;

namespace ThreatModelingThreatsManager
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this._menu = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._open = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this._save = new System.Windows.Forms.ToolStripMenuItem();
            this._saveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this._close = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this._exit = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._search = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this._selectAllThreats = new System.Windows.Forms.ToolStripMenuItem();
            this._expandThreatTypes = new System.Windows.Forms.ToolStripMenuItem();
            this._collapseThreatTypes = new System.Windows.Forms.ToolStripMenuItem();
            this._setThreatAsModified = new System.Windows.Forms.ToolStripMenuItem();
            this._insertFlowName = new System.Windows.Forms.ToolStripMenuItem();
            this._insertSourceName = new System.Windows.Forms.ToolStripMenuItem();
            this._insertTargetName = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
            this._markers = new System.Windows.Forms.ToolStripMenuItem();
            this._clearMarkers = new System.Windows.Forms.ToolStripMenuItem();
            this._clearAllMarkers = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
            this._grayMarker = new System.Windows.Forms.ToolStripMenuItem();
            this._blueMarker = new System.Windows.Forms.ToolStripMenuItem();
            this._greenMarker = new System.Windows.Forms.ToolStripMenuItem();
            this._yellowMarker = new System.Windows.Forms.ToolStripMenuItem();
            this._redMarker = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this._undo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this._cut = new System.Windows.Forms.ToolStripMenuItem();
            this._copy = new System.Windows.Forms.ToolStripMenuItem();
            this._paste = new System.Windows.Forms.ToolStripMenuItem();
            this._selectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripSeparator();
            this._options = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._about = new System.Windows.Forms.ToolStripMenuItem();
            this._contextMenuThreats = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._openDialog = new System.Windows.Forms.OpenFileDialog();
            this._styleManager = new DevComponents.DotNetBar.StyleManager(this.components);
            this._status = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this._numberTotalThreats = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel6 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this._numberMitigatedThreats = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel7 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
            this._numberNeedInvestigation = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel8 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel4 = new System.Windows.Forms.ToolStripStatusLabel();
            this._numberNotApplicable = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel9 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel5 = new System.Windows.Forms.ToolStripStatusLabel();
            this._numberNotStarted = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel10 = new System.Windows.Forms.ToolStripStatusLabel();
            this._target = new System.Windows.Forms.ToolStripStatusLabel();
            this._progress = new System.Windows.Forms.ToolStripProgressBar();
            this._markImages = new System.Windows.Forms.ImageList(this.components);
            this._contextMenuThreatTypes = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._elementImages = new System.Windows.Forms.ImageList(this.components);
            this._saveDialog = new System.Windows.Forms.SaveFileDialog();
            this._priorityImages = new System.Windows.Forms.ImageList(this.components);
            this._threatsPanel = new ThreatsPanel();
            this._menu.SuspendLayout();
            this._status.SuspendLayout();
            this.SuspendLayout();
            // 
            // _menu
            // 
            this._menu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this._menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.helpToolStripMenuItem});
            this._menu.Location = new System.Drawing.Point(0, 0);
            this._menu.Name = "_menu";
            this._menu.Padding = new System.Windows.Forms.Padding(10, 3, 0, 3);
            this._menu.Size = new System.Drawing.Size(1853, 42);
            this._menu.TabIndex = 1;
            this._menu.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._open,
            this.toolStripMenuItem1,
            this._save,
            this._saveAs,
            this.toolStripMenuItem2,
            this._close,
            this.toolStripMenuItem3,
            this._exit});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(64, 36);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // _open
            // 
            this._open.Name = "_open";
            this._open.Size = new System.Drawing.Size(246, 38);
            this._open.Text = "&Open...";
            this._open.Click += new System.EventHandler(this._open_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(243, 6);
            // 
            // _save
            // 
            this._save.Enabled = false;
            this._save.Name = "_save";
            this._save.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S;
            this._save.Size = new System.Drawing.Size(246, 38);
            this._save.Text = "&Save";
            this._save.Click += new System.EventHandler(this._save_Click);
            // 
            // _saveAs
            // 
            this._saveAs.Enabled = false;
            this._saveAs.Name = "_saveAs";
            this._saveAs.Size = new System.Drawing.Size(246, 38);
            this._saveAs.Text = "Save &As...";
            this._saveAs.Click += new System.EventHandler(this._saveAs_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(243, 6);
            // 
            // _close
            // 
            this._close.Enabled = false;
            this._close.Name = "_close";
            this._close.Size = new System.Drawing.Size(246, 38);
            this._close.Text = "&Close";
            this._close.Click += new System.EventHandler(this._close_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(243, 6);
            // 
            // _exit
            // 
            this._exit.Name = "_exit";
            this._exit.ShortcutKeys = System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4;
            this._exit.Size = new System.Drawing.Size(246, 38);
            this._exit.Text = "E&xit";
            this._exit.Click += new System.EventHandler(this._exit_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._search,
            this.toolStripMenuItem5,
            this._selectAllThreats,
            this._expandThreatTypes,
            this._collapseThreatTypes,
            this._setThreatAsModified,
            this._insertFlowName,
            this._insertSourceName,
            this._insertTargetName,
            this.toolStripMenuItem7,
            this._markers,
            this.toolStripMenuItem4,
            this._undo,
            this.toolStripMenuItem6,
            this._cut,
            this._copy,
            this._paste,
            this._selectAll,
            this.toolStripMenuItem9,
            this._options});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(67, 36);
            this.editToolStripMenuItem.Text = "&Edit";
            // 
            // _search
            // 
            this._search.Enabled = false;
            this._search.Name = "_search";
            this._search.ShortcutKeys = System.Windows.Forms.Keys.F3;
            this._search.Size = new System.Drawing.Size(530, 38);
            this._search.Text = "Search...";
            this._search.Visible = false;
            this._search.Click += new System.EventHandler(this._search_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(527, 6);
            this.toolStripMenuItem5.Visible = false;
            // 
            // _selectAllThreats
            // 
            this._selectAllThreats.Enabled = false;
            this._selectAllThreats.Name = "_selectAllThreats";
            this._selectAllThreats.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.A;
            this._selectAllThreats.Size = new System.Drawing.Size(530, 38);
            this._selectAllThreats.Text = "Select All Threats";
            this._selectAllThreats.Click += new System.EventHandler(this._selectAllThreats_Click);
            // 
            // _expandThreatTypes
            // 
            this._expandThreatTypes.Enabled = false;
            this._expandThreatTypes.Name = "_expandThreatTypes";
            this._expandThreatTypes.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.E;
            this._expandThreatTypes.Size = new System.Drawing.Size(530, 38);
            this._expandThreatTypes.Text = "Expand All Threat Types";
            this._expandThreatTypes.Click += new System.EventHandler(this._expandThreatTypes_Click);
            // 
            // _collapseThreatTypes
            // 
            this._collapseThreatTypes.Enabled = false;
            this._collapseThreatTypes.Name = "_collapseThreatTypes";
            this._collapseThreatTypes.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.C;
            this._collapseThreatTypes.Size = new System.Drawing.Size(530, 38);
            this._collapseThreatTypes.Text = "Collapse All Threat Types";
            this._collapseThreatTypes.Click += new System.EventHandler(this._collapseThreatTypes_Click);
            // 
            // _setThreatAsModified
            // 
            this._setThreatAsModified.Enabled = false;
            this._setThreatAsModified.Name = "_setThreatAsModified";
            this._setThreatAsModified.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.M;
            this._setThreatAsModified.Size = new System.Drawing.Size(530, 38);
            this._setThreatAsModified.Text = "Set Threat as Modified";
            this._setThreatAsModified.Click += new System.EventHandler(this._setThreatAsModified_Click);
            // 
            // _insertFlowName
            // 
            this._insertFlowName.Enabled = false;
            this._insertFlowName.Name = "_insertFlowName";
            this._insertFlowName.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.F;
            this._insertFlowName.Size = new System.Drawing.Size(530, 38);
            this._insertFlowName.Text = "Insert Flow Name";
            this._insertFlowName.Click += new System.EventHandler(this._insertFlowName_Click);
            // 
            // _insertSourceName
            // 
            this._insertSourceName.Enabled = false;
            this._insertSourceName.Name = "_insertSourceName";
            this._insertSourceName.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.S;
            this._insertSourceName.Size = new System.Drawing.Size(530, 38);
            this._insertSourceName.Text = "Insert Source Name";
            this._insertSourceName.Click += new System.EventHandler(this._insertSourceName_Click);
            // 
            // _insertTargetName
            // 
            this._insertTargetName.Enabled = false;
            this._insertTargetName.Name = "_insertTargetName";
            this._insertTargetName.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.T;
            this._insertTargetName.Size = new System.Drawing.Size(530, 38);
            this._insertTargetName.Text = "Insert Target Name";
            this._insertTargetName.Click += new System.EventHandler(this._insertTargetName_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(527, 6);
            // 
            // _markers
            // 
            this._markers.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._clearMarkers,
            this._clearAllMarkers,
            this.toolStripMenuItem8,
            this._grayMarker,
            this._blueMarker,
            this._greenMarker,
            this._yellowMarker,
            this._redMarker});
            this._markers.Enabled = false;
            this._markers.Name = "_markers";
            this._markers.Size = new System.Drawing.Size(530, 38);
            this._markers.Text = "Markers";
            // 
            // _clearMarkers
            // 
            this._clearMarkers.Name = "_clearMarkers";
            this._clearMarkers.Size = new System.Drawing.Size(518, 38);
            this._clearMarkers.Text = "Clear Markers for Current Threat Type";
            this._clearMarkers.Click += new System.EventHandler(this._clearMarkers_Click);
            // 
            // _clearAllMarkers
            // 
            this._clearAllMarkers.Name = "_clearAllMarkers";
            this._clearAllMarkers.Size = new System.Drawing.Size(518, 38);
            this._clearAllMarkers.Text = "Clear All Markers Globally";
            this._clearAllMarkers.Click += new System.EventHandler(this._clearAllMarkers_Click);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(515, 6);
            // 
            // _grayMarker
            // 
            this._grayMarker.Checked = true;
            this._grayMarker.CheckOnClick = true;
            this._grayMarker.CheckState = System.Windows.Forms.CheckState.Checked;
            this._grayMarker.Image = Resources.pawn_glass_grey;
            this._grayMarker.Name = "_grayMarker";
            this._grayMarker.Size = new System.Drawing.Size(518, 38);
            this._grayMarker.Text = "Gray";
            this._grayMarker.Click += new System.EventHandler(this._grayMarker_Click);
            // 
            // _blueMarker
            // 
            this._blueMarker.Checked = true;
            this._blueMarker.CheckOnClick = true;
            this._blueMarker.CheckState = System.Windows.Forms.CheckState.Checked;
            this._blueMarker.Image = Resources.pawn_glass_blue;
            this._blueMarker.Name = "_blueMarker";
            this._blueMarker.Size = new System.Drawing.Size(518, 38);
            this._blueMarker.Text = "Blue";
            this._blueMarker.Click += new System.EventHandler(this._blueMarker_Click);
            // 
            // _greenMarker
            // 
            this._greenMarker.Checked = true;
            this._greenMarker.CheckOnClick = true;
            this._greenMarker.CheckState = System.Windows.Forms.CheckState.Checked;
            this._greenMarker.Image = Resources.pawn_glass_green;
            this._greenMarker.Name = "_greenMarker";
            this._greenMarker.Size = new System.Drawing.Size(518, 38);
            this._greenMarker.Text = "Green";
            this._greenMarker.Click += new System.EventHandler(this._greenMarker_Click);
            // 
            // _yellowMarker
            // 
            this._yellowMarker.Checked = true;
            this._yellowMarker.CheckOnClick = true;
            this._yellowMarker.CheckState = System.Windows.Forms.CheckState.Checked;
            this._yellowMarker.Image = Resources.pawn_glass_yellow;
            this._yellowMarker.Name = "_yellowMarker";
            this._yellowMarker.Size = new System.Drawing.Size(518, 38);
            this._yellowMarker.Text = "Yellow";
            this._yellowMarker.Click += new System.EventHandler(this._yellowMarker_Click);
            // 
            // _redMarker
            // 
            this._redMarker.Checked = true;
            this._redMarker.CheckOnClick = true;
            this._redMarker.CheckState = System.Windows.Forms.CheckState.Checked;
            this._redMarker.Image = Resources.pawn_glass_red;
            this._redMarker.Name = "_redMarker";
            this._redMarker.Size = new System.Drawing.Size(518, 38);
            this._redMarker.Text = "Red";
            this._redMarker.Click += new System.EventHandler(this._redMarker_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(527, 6);
            // 
            // _undo
            // 
            this._undo.Enabled = false;
            this._undo.Name = "_undo";
            this._undo.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z;
            this._undo.Size = new System.Drawing.Size(530, 38);
            this._undo.Text = "&Undo";
            this._undo.Click += new System.EventHandler(this._undo_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(527, 6);
            // 
            // _cut
            // 
            this._cut.Enabled = false;
            this._cut.Name = "_cut";
            this._cut.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X;
            this._cut.Size = new System.Drawing.Size(530, 38);
            this._cut.Text = "Cut";
            this._cut.Click += new System.EventHandler(this._cut_Click);
            // 
            // _copy
            // 
            this._copy.Enabled = false;
            this._copy.Name = "_copy";
            this._copy.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C;
            this._copy.Size = new System.Drawing.Size(530, 38);
            this._copy.Text = "Copy";
            this._copy.Click += new System.EventHandler(this._copy_Click);
            // 
            // _paste
            // 
            this._paste.Enabled = false;
            this._paste.Name = "_paste";
            this._paste.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V;
            this._paste.Size = new System.Drawing.Size(530, 38);
            this._paste.Text = "Paste";
            this._paste.Click += new System.EventHandler(this._paste_Click);
            // 
            // _selectAll
            // 
            this._selectAll.Enabled = false;
            this._selectAll.Name = "_selectAll";
            this._selectAll.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A;
            this._selectAll.Size = new System.Drawing.Size(530, 38);
            this._selectAll.Text = "Select All";
            this._selectAll.Click += new System.EventHandler(this._selectAll_Click);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new System.Drawing.Size(527, 6);
            // 
            // _options
            // 
            this._options.Enabled = false;
            this._options.Name = "_options";
            this._options.Size = new System.Drawing.Size(530, 38);
            this._options.Text = "&Options...";
            this._options.Click += new System.EventHandler(this._options_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._about});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(77, 36);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // _about
            // 
            this._about.Name = "_about";
            this._about.Size = new System.Drawing.Size(195, 38);
            this._about.Text = "About...";
            this._about.Click += new System.EventHandler(this._about_Click);
            // 
            // _contextMenuThreats
            // 
            this._contextMenuThreats.ImageScalingSize = new System.Drawing.Size(20, 20);
            this._contextMenuThreats.Name = "contextMenuStrip1";
            this._contextMenuThreats.Size = new System.Drawing.Size(86, 4);
            // 
            // _openDialog
            // 
            this._openDialog.DefaultExt = "tm7";
            this._openDialog.Filter = "Threat Model (*.tm7)|*.tm7|All Files (*.*)|*.*";
            this._openDialog.Title = "Open Threat Model";
            // 
            // _styleManager
            // 
            this._styleManager.ManagerStyle = DevComponents.DotNetBar.eStyle.Office2016;
            this._styleManager.MetroColorParameters = new DevComponents.DotNetBar.Metro.ColorTables.MetroColorGeneratorParameters(System.Drawing.Color.White, System.Drawing.Color.FromArgb(183, 71, 42));
            // 
            // _status
            // 
            this._status.ImageScalingSize = new System.Drawing.Size(20, 20);
            this._status.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this._numberTotalThreats,
            this.toolStripStatusLabel6,
            this.toolStripStatusLabel2,
            this._numberMitigatedThreats,
            this.toolStripStatusLabel7,
            this.toolStripStatusLabel3,
            this._numberNeedInvestigation,
            this.toolStripStatusLabel8,
            this.toolStripStatusLabel4,
            this._numberNotApplicable,
            this.toolStripStatusLabel9,
            this.toolStripStatusLabel5,
            this._numberNotStarted,
            this.toolStripStatusLabel10,
            this._target,
            this._progress});
            this._status.Location = new System.Drawing.Point(0, 912);
            this._status.Name = "_status";
            this._status.Padding = new System.Windows.Forms.Padding(2, 0, 22, 0);
            this._status.ShowItemToolTips = true;
            this._status.Size = new System.Drawing.Size(1853, 38);
            this._status.TabIndex = 1;
            this._status.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(156, 33);
            this.toolStripStatusLabel1.Text = "Total Threats:";
            // 
            // _numberTotalThreats
            // 
            this._numberTotalThreats.Name = "_numberTotalThreats";
            this._numberTotalThreats.Size = new System.Drawing.Size(28, 33);
            this._numberTotalThreats.Text = "0";
            // 
            // toolStripStatusLabel6
            // 
            this.toolStripStatusLabel6.Name = "toolStripStatusLabel6";
            this.toolStripStatusLabel6.Size = new System.Drawing.Size(36, 33);
            this.toolStripStatusLabel6.Text = "   ";
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(123, 33);
            this.toolStripStatusLabel2.Text = "Mitigated:";
            // 
            // _numberMitigatedThreats
            // 
            this._numberMitigatedThreats.Name = "_numberMitigatedThreats";
            this._numberMitigatedThreats.Size = new System.Drawing.Size(28, 33);
            this._numberMitigatedThreats.Text = "0";
            // 
            // toolStripStatusLabel7
            // 
            this.toolStripStatusLabel7.Name = "toolStripStatusLabel7";
            this.toolStripStatusLabel7.Size = new System.Drawing.Size(36, 33);
            this.toolStripStatusLabel7.Text = "   ";
            // 
            // toolStripStatusLabel3
            // 
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            this.toolStripStatusLabel3.Size = new System.Drawing.Size(222, 33);
            this.toolStripStatusLabel3.Text = "Need Investigation:";
            // 
            // _numberNeedInvestigation
            // 
            this._numberNeedInvestigation.Name = "_numberNeedInvestigation";
            this._numberNeedInvestigation.Size = new System.Drawing.Size(28, 33);
            this._numberNeedInvestigation.Text = "0";
            // 
            // toolStripStatusLabel8
            // 
            this.toolStripStatusLabel8.Name = "toolStripStatusLabel8";
            this.toolStripStatusLabel8.Size = new System.Drawing.Size(36, 33);
            this.toolStripStatusLabel8.Text = "   ";
            // 
            // toolStripStatusLabel4
            // 
            this.toolStripStatusLabel4.Name = "toolStripStatusLabel4";
            this.toolStripStatusLabel4.Size = new System.Drawing.Size(178, 33);
            this.toolStripStatusLabel4.Text = "Not Applicable:";
            // 
            // _numberNotApplicable
            // 
            this._numberNotApplicable.Name = "_numberNotApplicable";
            this._numberNotApplicable.Size = new System.Drawing.Size(28, 33);
            this._numberNotApplicable.Text = "0";
            // 
            // toolStripStatusLabel9
            // 
            this.toolStripStatusLabel9.Name = "toolStripStatusLabel9";
            this.toolStripStatusLabel9.Size = new System.Drawing.Size(36, 33);
            this.toolStripStatusLabel9.Text = "   ";
            // 
            // toolStripStatusLabel5
            // 
            this.toolStripStatusLabel5.Name = "toolStripStatusLabel5";
            this.toolStripStatusLabel5.Size = new System.Drawing.Size(142, 33);
            this.toolStripStatusLabel5.Text = "Not Started:";
            // 
            // _numberNotStarted
            // 
            this._numberNotStarted.Name = "_numberNotStarted";
            this._numberNotStarted.Size = new System.Drawing.Size(28, 33);
            this._numberNotStarted.Text = "0";
            // 
            // toolStripStatusLabel10
            // 
            this.toolStripStatusLabel10.Name = "toolStripStatusLabel10";
            this.toolStripStatusLabel10.Size = new System.Drawing.Size(402, 33);
            this.toolStripStatusLabel10.Spring = true;
            this.toolStripStatusLabel10.Text = " ";
            // 
            // _target
            // 
            this._target.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._target.Name = "_target";
            this._target.Size = new System.Drawing.Size(185, 33);
            this._target.Text = "Target Achieved";
            this._target.Visible = false;
            // 
            // _progress
            // 
            this._progress.Name = "_progress";
            this._progress.Size = new System.Drawing.Size(320, 32);
            this._progress.ToolTipText = "Completeness Progress";
            // 
            // _markImages
            // 
            this._markImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_markImages.ImageStream")));
            this._markImages.TransparentColor = System.Drawing.Color.Transparent;
            this._markImages.Images.SetKeyName(0, "Gray");
            this._markImages.Images.SetKeyName(1, "Blue");
            this._markImages.Images.SetKeyName(2, "Green");
            this._markImages.Images.SetKeyName(3, "Yellow");
            this._markImages.Images.SetKeyName(4, "Red");
            this._markImages.Images.SetKeyName(5, "Block");
            this._markImages.Images.SetKeyName(6, "Clear");
            // 
            // _contextMenuThreatTypes
            // 
            this._contextMenuThreatTypes.ImageScalingSize = new System.Drawing.Size(20, 20);
            this._contextMenuThreatTypes.Name = "_contextMenuThreatTypes";
            this._contextMenuThreatTypes.Size = new System.Drawing.Size(86, 4);
            // 
            // _elementImages
            // 
            this._elementImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_elementImages.ImageStream")));
            this._elementImages.TransparentColor = System.Drawing.Color.Transparent;
            this._elementImages.Images.SetKeyName(0, "StencilRectangle");
            this._elementImages.Images.SetKeyName(1, "StencilEllipse");
            this._elementImages.Images.SetKeyName(2, "StencilParallelLines");
            // 
            // _saveDialog
            // 
            this._saveDialog.DefaultExt = "tm7";
            this._saveDialog.Filter = "Threat Model (*.tm7)|*.tm7|All Files (*.*)|*.*";
            this._saveDialog.Title = "Save Threat Model As...";
            // 
            // _priorityImages
            // 
            this._priorityImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_priorityImages.ImageStream")));
            this._priorityImages.TransparentColor = System.Drawing.Color.Transparent;
            this._priorityImages.Images.SetKeyName(0, "question.png");
            this._priorityImages.Images.SetKeyName(1, "1.png");
            this._priorityImages.Images.SetKeyName(2, "2.png");
            this._priorityImages.Images.SetKeyName(3, "3.png");
            this._priorityImages.Images.SetKeyName(4, "4.png");
            this._priorityImages.Images.SetKeyName(5, "5.png");
            this._priorityImages.Images.SetKeyName(6, "6.png");
            this._priorityImages.Images.SetKeyName(7, "7.png");
            this._priorityImages.Images.SetKeyName(8, "8.png");
            this._priorityImages.Images.SetKeyName(9, "9.png");
            // 
            // _threatsPanel
            // 
            this._threatsPanel.Dirty = false;
            this._threatsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._threatsPanel.Location = new System.Drawing.Point(0, 42);
            this._threatsPanel.Model = null;
            this._threatsPanel.Name = "_threatsPanel";
            this._threatsPanel.Settings = null;
            this._threatsPanel.Size = new System.Drawing.Size(1853, 870);
            this._threatsPanel.TabIndex = 2;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(1853, 950);
            this.Controls.Add(this._threatsPanel);
            this.Controls.Add(this._status);
            this.Controls.Add(this._menu);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this._menu;
            this.Name = "MainForm";
            this.Text = "Threats Manager";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this._menu.ResumeLayout(false);
            this._menu.PerformLayout();
            this._status.ResumeLayout(false);
            this._status.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip _menu;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _open;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem _save;
        private System.Windows.Forms.ToolStripMenuItem _saveAs;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem _close;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem _exit;
        private System.Windows.Forms.OpenFileDialog _openDialog;
        private DevComponents.DotNetBar.StyleManager _styleManager;
        private System.Windows.Forms.ContextMenuStrip _contextMenuThreats;
        private System.Windows.Forms.StatusStrip _status;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel _numberTotalThreats;
        private System.Windows.Forms.ImageList _markImages;
        private System.Windows.Forms.ContextMenuStrip _contextMenuThreatTypes;
        private System.Windows.Forms.ImageList _elementImages;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ToolStripStatusLabel _numberMitigatedThreats;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;
        private System.Windows.Forms.ToolStripStatusLabel _numberNeedInvestigation;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel4;
        private System.Windows.Forms.ToolStripStatusLabel _numberNotApplicable;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel5;
        private System.Windows.Forms.ToolStripStatusLabel _numberNotStarted;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel6;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel7;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel8;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel9;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _about;
        private System.Windows.Forms.ToolStripMenuItem _undo;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem _options;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel10;
        private System.Windows.Forms.ToolStripProgressBar _progress;
        private System.Windows.Forms.ToolStripStatusLabel _target;
        private System.Windows.Forms.ToolStripMenuItem _search;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private System.Windows.Forms.SaveFileDialog _saveDialog;
        private System.Windows.Forms.ImageList _priorityImages;
        private ThreatsPanel _threatsPanel;
        private System.Windows.Forms.ToolStripMenuItem _insertFlowName;
        private System.Windows.Forms.ToolStripMenuItem _insertSourceName;
        private System.Windows.Forms.ToolStripMenuItem _insertTargetName;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem _setThreatAsModified;
        private System.Windows.Forms.ToolStripMenuItem _selectAllThreats;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem _markers;
        private System.Windows.Forms.ToolStripMenuItem _grayMarker;
        private System.Windows.Forms.ToolStripMenuItem _blueMarker;
        private System.Windows.Forms.ToolStripMenuItem _greenMarker;
        private System.Windows.Forms.ToolStripMenuItem _yellowMarker;
        private System.Windows.Forms.ToolStripMenuItem _redMarker;
        private System.Windows.Forms.ToolStripMenuItem _expandThreatTypes;
        private System.Windows.Forms.ToolStripMenuItem _collapseThreatTypes;
        private System.Windows.Forms.ToolStripMenuItem _clearMarkers;
        private System.Windows.Forms.ToolStripMenuItem _clearAllMarkers;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem _cut;
        private System.Windows.Forms.ToolStripMenuItem _copy;
        private System.Windows.Forms.ToolStripMenuItem _paste;
        private System.Windows.Forms.ToolStripMenuItem _selectAll;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem9;
    }
}
