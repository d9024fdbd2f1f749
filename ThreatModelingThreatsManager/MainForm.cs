/*
 * Main window of the threat-model editor. On load it checks telemetry consent, sets up the
 * Exceptionless client, and opens the model named by a single command-line argument if there is
 * one. Opening a .tm7 file builds an OptionsInfo from the model's properties and hands the
 * settings and the model to ThreatsPanel, which does the editing. The panel reports back through
 * events, which the form uses to track the dirty flag and title asterisk, enable menu items, and
 * refresh the status counters and completeness bar. Every handler shares _model, _settings,
 * _fileName, _extension and _dirty: OpenFile sets them, and _close_Click clears all of them except
 * _settings.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Exceptionless;
using ThreatModeling.ThreatsManager.Model;
using ThreatModelingThreatsManager.Dialogs;
using Application = System.Windows.Forms.Application;
using ThreatModeling.Resources;

namespace ThreatModelingThreatsManager
{
    public partial class MainForm : Form
    {
        #region Private members.

        /// <summary>
        /// Full path of the open model without its extension, for example "dir\plan" for
        /// "dir\plan.tm7". Save builds the output name from it, and null means no model is open.
        /// </summary>
        private string _fileName = null;
        /// <summary>
        /// Extension of the opened file including its dot, such as ".tm7". It is appended when
        /// saving and used as the backup search suffix.
        /// </summary>
        private string _extension = null;
        private ThreatModel _model;
        private OptionsInfo _settings;
        /// <summary>
        /// Mirrors the panel's dirty state. It drives the title asterisk, the Undo item and the
        /// save prompts on close and exit.
        /// </summary>
        private bool _dirty;
        /// <summary>
        /// Window title without the dirty asterisk. ThreatsPanelDirtyUpdated appends "*" to it.
        /// </summary>
        private string _caption;

        #endregion

        #region Constructor.

        /// <summary>
        /// Subscribes to the panel events that keep the menu enabling, title and status bar in step
        /// with what the user does in the panel.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();

            _threatsPanel.CountersUpdated += ThreatsPanelCountersUpdated;
            _threatsPanel.DirtyUpdated += ThreatsPanelDirtyUpdated;
            _threatsPanel.ThreatSelected += ThreatsPanelThreatSelected;
            _threatsPanel.ThreatUnSelected += ThreatsPanelThreatsUnselected;
            _threatsPanel.ThreatTextSelected += ThreatsPanelThreatsTextSelected;
            _threatsPanel.ThreatTextUnSelected += ThreatsPanelThreatsTextUnselected;
        }
        #endregion

        #region Overrides.

        /// <summary>
        /// Runs the consent check before anything else, so that declining closes the application
        /// before telemetry is registered or a file is opened.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            // The supplied default false is returned when the value is absent, so a first run
            // shows the prompt. A stored value that does not unbox to bool gives null and skips
            // the prompt.
            var consent = Application.UserAppDataRegistry.GetValue("Consent", false) as bool?;
            if (consent.HasValue && !consent.Value)
            {
                if (MessageBox.Show(this, "This software includes telemetry features to allow the author to receive " +
                                          "basic usage information and details about the errors occurring within " +
                                          "the application.\nThe information sent by the application include but are " +
                                          "not limited to:\n   - Date and Time of the event.\n   - Name of the " +
                                          "computer.\n   - OS version, memory, .NET Runtime version.\n   - Computer " +
                                          "location (City).\n   - User Name.\n   - Command line used to open the " +
                                          "software.\n   - Detail of the error.\n   - Call stack for the " +
                                          "error.\n\nIf you do not accept this telemetry usage, Threats Manager will " +
                                          "be closed.",
                                        "Consent Required", MessageBoxButtons.YesNo, MessageBoxIcon.Warning,
                                        MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    Application.UserAppDataRegistry.SetValue("Consent", true);
                }
                else
                {
                    // Returns right after requesting exit so the Exceptionless setup and file
                    // opening below never run.
                    Close();
                    Application.Exit();
                    return;
                }
            }

            // Sessions time out after 10 minutes. SubmittingEvent is hooked so that unhandled
            // errors can be shown to the user first.
            ExceptionlessClient.Default.Configuration.UseSessions(true, TimeSpan.FromMinutes(10), true);
            ExceptionlessClient.Default.Register(false);
            ExceptionlessClient.Default.SubmittingEvent += OnSubmittingEvent;

            var arguments = Environment.GetCommandLineArgs();

            // arguments[0] is the executable, so a length of 2 means exactly one argument. Each
            // ".tmc7" in that path becomes ".tm7" before opening, and a missing file is silently
            // ignored by OpenFile.
            if (arguments.Length == 2)
            {
                OpenFile(arguments[1].Replace(".tmc7", ".tm7"));
            }
        }

        /// <summary>
        /// Handled errors are submitted without asking. For unhandled ones, the crash report dialog
        /// decides, and anything other than OK cancels the submission.
        /// </summary>
        private void OnSubmittingEvent(object sender, EventSubmittingEventArgs e)
        {
            if (!e.IsUnhandledError) return;
            var crashReportForm = new CrashReportForm(e.Client, e.Event);
            e.Cancel = crashReportForm.ShowDialog(this) != DialogResult.OK;
        }

        /// <summary>
        /// The undo item is enabled only while the document is dirty. _undo_Click also disables it
        /// once the model's undo queue is empty.
        /// </summary>
        private void ThreatsPanelDirtyUpdated(bool dirty)
        {
            _dirty = dirty;
            _undo.Enabled = dirty;
            Text = _dirty ? _caption + "*" : _caption;
        }

        /// <summary>
        /// Copies the panel's five counters into the status labels, then recomputes the progress
        /// bar from the same counters so that both agree.
        /// </summary>
        private void ThreatsPanelCountersUpdated()
        {
            _numberTotalThreats.Text = _threatsPanel.TotalThreats.ToString();
            _numberMitigatedThreats.Text = _threatsPanel.MitigatedThreats.ToString();
            _numberNeedInvestigation.Text = _threatsPanel.NeedInvestigationThreats.ToString();
            _numberNotApplicable.Text = _threatsPanel.NotApplicableThreats.ToString();
            _numberNotStarted.Text = _threatsPanel.NotStartedThreats.ToString();
            CalculateCompleteness();
            _status.Refresh();
        }

        /// <summary>
        /// The text-editing commands stay disabled while no threat text field has the selection;
        /// ThreatsPanelThreatsTextSelected re-enables the same seven items.
        /// </summary>
        private void ThreatsPanelThreatsTextUnselected()
        {
            _insertFlowName.Enabled = false;
            _insertSourceName.Enabled = false;
            _insertTargetName.Enabled = false;
            _copy.Enabled = false;
            _paste.Enabled = false;
            _cut.Enabled = false;
            _selectAll.Enabled = false;
        }

        private void ThreatsPanelThreatsTextSelected()
        {
            _insertFlowName.Enabled = true;
            _insertSourceName.Enabled = true;
            _insertTargetName.Enabled = true;
            _copy.Enabled = true;
            _paste.Enabled = true;
            _cut.Enabled = true;
            _selectAll.Enabled = true;
        }

        /// <summary>
        /// These three items depend on a selected threat. Expand and Collapse depend only on an
        /// open model and are handled in OpenFile and _close_Click instead.
        /// </summary>
        private void ThreatsPanelThreatsUnselected()
        {
            _setThreatAsModified.Enabled = false;
            _selectAllThreats.Enabled = false;
            _clearMarkers.Enabled = false;
        }

        private void ThreatsPanelThreatSelected()
        {
            _setThreatAsModified.Enabled = true;
            _selectAllThreats.Enabled = true;
            _clearMarkers.Enabled = true;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Prompts only when there are unsaved changes. Yes saves and lets the window close, No
        /// discards, and Cancel (the default button) or dismissing the box keeps the window open.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_dirty)
            {
                switch (MessageBox.Show(this, Strings.SaveBeforeExiting, Strings.CaptionSaveBeforeExiting,
                     MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button3))
                {
                    case DialogResult.No:
                        break;
                    case DialogResult.Yes:
                        // A null sender suppresses the "saved successfully" desktop alert inside
                        // _save_Click.
                        _save_Click(null, null);
                        break;
                    default:
                        e.Cancel = true;
                        break;
                }
            }
        }

        private void _setThreatAsModified_Click(object sender, EventArgs e)
        {
            _threatsPanel.SetThreatAsModified();
        }

        private void _insertFlowName_Click(object sender, EventArgs e)
        {
            _threatsPanel.InsertFlowName();
        }

        private void _insertSourceName_Click(object sender, EventArgs e)
        {
            _threatsPanel.InsertSourceName();
        }

        private void _insertTargetName_Click(object sender, EventArgs e)
        {
            _threatsPanel.InsertTargetName();
        }

        private void _selectAllThreats_Click(object sender, EventArgs e)
        {
            _threatsPanel.SelectAllThreats();
        }

        private void _expandThreatTypes_Click(object sender, EventArgs e)
        {
            _threatsPanel.ExpandThreats();
        }

        private void _collapseThreatTypes_Click(object sender, EventArgs e)
        {
            _threatsPanel.CollapseThreats();
        }

        private void _cut_Click(object sender, EventArgs e)
        {
            _threatsPanel.Cut();
        }

        private void _copy_Click(object sender, EventArgs e)
        {
            _threatsPanel.Copy();
        }

        private void _paste_Click(object sender, EventArgs e)
        {
            _threatsPanel.Paste();
        }

        private void _selectAll_Click(object sender, EventArgs e)
        {
            _threatsPanel.SelectAll();
        }

        /// <summary>
        /// An open model is closed before the new one is opened. The CancelEventArgs lets
        /// _close_Click report that the user cancelled its save prompt, and in that case the
        /// current model stays loaded.
        /// </summary>
        private void _open_Click(object sender, EventArgs e)
        {
            if (_openDialog.ShowDialog(this) == DialogResult.OK)
            {
                if (_model != null)
                {
                    var args = new CancelEventArgs();
                    _close_Click(sender, args);
                    if (args.Cancel) return;
                }

                OpenFile(_openDialog.FileName);
            }
        }

        /// <summary>
        /// Returns false and changes no state when the name is blank or the file does not exist. On
        /// success it replaces the model, settings, file name and dirty state, and enables the
        /// model-dependent menu items.
        /// </summary>
        private bool OpenFile(string fileName)
        {
            var ret = false;
            if (!String.IsNullOrWhiteSpace(fileName) &&
                File.Exists(fileName))
            {
                _caption = Strings.ApplicationName + " - " + Path.GetFileNameWithoutExtension(fileName);
                Text = _caption;

                _model = new ThreatModel(fileName);
                _model.PriorityUpdated += _model_PriorityUpdated;
                // The marker names passed here are the same five names that ToggleMarkers and the
                // marker click handlers use.
                _settings = new OptionsInfo(_model.Properties,
                    new []{ "Gray", "Blue", "Green", "Yellow", "Red"});

                // Settings are assigned before Model, and the context menu is rebuilt after both
                // so that it reflects the new model's settings.
                _threatsPanel.Settings = _settings;
                _threatsPanel.Model = _model;
                _threatsPanel.InitializeContextMenu();

                // Syncs the marker check states, applies the configured priorities to the model,
                // and points telemetry at the configured proxy.
                ToggleMarkers();
                CalculatePriority();
                ConfigureExceptionlessProxy();

                _fileName = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileNameWithoutExtension(fileName));
                _extension = Path.GetExtension(fileName);

                _save.Enabled = true;
                _saveAs.Enabled = true;
                _close.Enabled = true;
                _options.Enabled = true;
                _markers.Enabled = true;
                // Both flags are cleared because loading, and the priority updates above, should
                // not count as unsaved edits.
                _dirty = false;
                _threatsPanel.Dirty = false;

                _expandThreatTypes.Enabled = true;
                _collapseThreatTypes.Enabled = true;

                ret = true;
            }

            return ret;
        }
        /// <summary>
        /// Raised by the model when a threat type's priority changes. The 0 to 9 range matches the
        /// ten images in _priorityImages.
        /// </summary>
        private void _model_PriorityUpdated(string threatTypeId, int priority)
        {
            if (String.IsNullOrWhiteSpace(threatTypeId)) throw new ArgumentException(Errors.ArgumentNotDefined, nameof(threatTypeId));
            if (priority < 0 || priority > 9) throw new ArgumentOutOfRangeException(nameof(priority));

            _threatsPanel.UpdatePriority(threatTypeId, priority);
        }

        /// <summary>
        /// Requires an open file. Nothing is written when the document is clean, and only a "not
        /// changed" alert is shown.
        /// </summary>
        private void _save_Click(object sender, EventArgs e)
        {
            if (String.IsNullOrWhiteSpace(_fileName))
                throw new InvalidOperationException();

            if (String.IsNullOrWhiteSpace(_extension))
                throw new InvalidOperationException();

            if (_dirty)
            {
                // With smart backup each save writes a new file, made of the reference name, an
                // underscore, a 14-digit timestamp and the extension. _fileName itself is not
                // changed, so the next save builds its name from the same reference name.
                var fileName = GetReferenceFileName();

                if (_settings.SmartBackup)
                {
                    fileName += "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + _extension;
                }
                else
                {
                    fileName += _extension;
                }

                _model.Save(fileName);
                _dirty = false;
                _threatsPanel.Dirty = false;
                Text = _caption;

                // Pruning runs only when smart backup is on and a positive version limit is set. A
                // limit of 0 keeps every backup.
                if (_settings.SmartBackup && _settings.MaxVersions > 0)
                {
                    CleanExceedingFiles();
                }

                if (sender != null)
                {
                    DesktopAlert.Show(String.Format("File '{0}' saved successfully.", Path.GetFileName(fileName)),
                        eDesktopAlertColor.Green, eAlertPosition.BottomRight);
                }
            }
            else
            {
                DesktopAlert.Show("Document has not changed.",
                    eDesktopAlertColor.Blue, eAlertPosition.BottomRight);
            }
        }

        /// <summary>
        /// Strips an underscore followed by 14 digits from the end of _fileName. Those 15
        /// characters are the timestamp that a smart backup adds, so a file opened from a backup
        /// saves under its base name, and any other name is returned unchanged.
        /// </summary>
        private string GetReferenceFileName()
        {
            var regEx = new Regex(@"_([0-9]){14}$");

            return regEx.IsMatch(_fileName) ? _fileName.Substring(0, _fileName.Length - 15) : _fileName;
        }

        private void CleanExceedingFiles()
        {
            var referenceFileName = GetReferenceFileName();

            var path = Path.GetDirectoryName(referenceFileName);
            // Each "?" matches one character, so the pattern selects files named as base name,
            // underscore, any 14 characters and the extension.
            string search = Path.GetFileName(referenceFileName) + "_??????????????" + _extension;
            if (!String.IsNullOrWhiteSpace(path))
            {
                // The timestamps have a fixed width, so sorting the full paths in descending order
                // puts the newest first. Skipping MaxVersions keeps that many; for example, with a
                // limit of 3 and five backups, the two oldest are deleted.
                var files = Directory.GetFiles(path, search, SearchOption.TopDirectoryOnly)
                    .OrderByDescending(x => x).Skip(_settings.MaxVersions);

                foreach (var file in files)
                {
                    File.Delete(file);
                    // Each deleted backup's companion file is also deleted, using the name with
                    // ".tm7" replaced by Strings.CompanionExtension.
                    File.Delete(file.Replace(".tm7", Strings.CompanionExtension));
                }
            }
        }

        /// <summary>
        /// Writes the chosen file whether or not the document is dirty. _fileName is updated so
        /// that later Save calls target the new base name; _extension keeps its value from the
        /// opened file.
        /// </summary>
        private void _saveAs_Click(object sender, EventArgs e)
        {
            if (_saveDialog.ShowDialog(this) == DialogResult.OK)
            {
                var fileName = _saveDialog.FileName;
                _fileName = Path.Combine(Path.GetDirectoryName(fileName) ?? String.Empty,
                    Path.GetFileNameWithoutExtension(fileName) ?? String.Empty);
                _caption = Strings.ApplicationName + " - " + Path.GetFileNameWithoutExtension(fileName);
                Text = _caption;
                _model.Save(fileName);
                _dirty = false;
                _threatsPanel.Dirty = false;

                if (sender != null)
                {
                    DesktopAlert.Show(String.Format("File '{0}' saved successfully.", Path.GetFileName(fileName)),
                        eDesktopAlertColor.Green, eAlertPosition.BottomRight);
                }
            }
        }

        /// <summary>
        /// Also called from _open_Click with a CancelEventArgs. Choosing Cancel on the prompt sets
        /// Cancel on those args and returns without clearing anything.
        /// </summary>
        private void _close_Click(object sender, EventArgs e)
        {
            var args = e as CancelEventArgs;
            if (_dirty)
            {
                switch (MessageBox.Show(this, Strings.SaveBeforeClosing, Strings.CaptionSaveBeforeClosing,
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button3))
                {
                    case DialogResult.No:
                        break;
                    case DialogResult.Yes:
                        _save_Click(null, null);
                        break;
                    default:
                        if (args != null) args.Cancel = true;
                        return;
                }
            }

            // Resets all state tied to the model and disables the model-dependent menu items.
            // _settings keeps its value until the next OpenFile.
            _caption = Strings.ApplicationName;
            Text = _caption;
            _fileName = null;
            _extension = null;
            _model = null;
            _threatsPanel.Model = null;
            _target.Visible = false;
            _progress.Value = 0;
            _progress.ToolTipText = _progress.Value + "%";
            _dirty = false;
            _threatsPanel.Dirty = false;

            _save.Enabled = false;
            _saveAs.Enabled = false;
            _close.Enabled = false;
            _options.Enabled = false;
            _markers.Enabled = false;

            _expandThreatTypes.Enabled = false;
            _collapseThreatTypes.Enabled = false;
        }

        private void _exit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void _options_Click(object sender, EventArgs e)
        {
            // The dialog works on _settings. Only OK adopts and persists the result and reapplies
            // it everywhere: context menu, marker checks, completeness, priorities and proxy.
            var form = new OptionsForm(_model) { Info = _settings };
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                _settings = form.Info;
                _settings.Save();
                _threatsPanel.Settings = _settings;
                _threatsPanel.InitializeContextMenu();
                ToggleMarkers();
                CalculateCompleteness();
                CalculatePriority();
                ConfigureExceptionlessProxy();
            }
            // The top grid is redrawn even when the dialog is cancelled.
            _threatsPanel.RedrawTopGrid();
        }

        private void _about_Click(object sender, EventArgs e)
        {
            var form = new AboutBox { StartPosition = FormStartPosition.CenterParent };
            form.ShowDialog(this);
            _threatsPanel.RedrawTopGrid();
        }
        private void _search_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Assumes an open model, since the menu item is enabled only after the panel reports a
        /// dirty state. The alert shows the operation description returned by Undo.
        /// </summary>
        private void _undo_Click(object sender, EventArgs e)
        {
            var operation = _model.Undo();
            if (_model.UndoQueueLength == 0)
            {
                _undo.Enabled = false;
            }
            DesktopAlert.Show(String.Format("{0} successfully undone.", operation),
                eDesktopAlertColor.Green, eAlertPosition.BottomRight);
        }

        /// <summary>
        /// CheckOnClick has already toggled Checked by the time Click fires, so the new state is
        /// stored, persisted, and the context menu is rebuilt to show or hide this marker.
        /// </summary>
        private void _grayMarker_Click(object sender, EventArgs e)
        {
            _settings.SetMarker("Gray", _grayMarker.Checked);
            _settings.Save();
            _threatsPanel.InitializeContextMenu();
        }

        private void _blueMarker_Click(object sender, EventArgs e)
        {
            _settings.SetMarker("Blue", _blueMarker.Checked);
            _settings.Save();
            _threatsPanel.InitializeContextMenu();
        }

        private void _greenMarker_Click(object sender, EventArgs e)
        {
            _settings.SetMarker("Green", _greenMarker.Checked);
            _settings.Save();
            _threatsPanel.InitializeContextMenu();
        }

        private void _yellowMarker_Click(object sender, EventArgs e)
        {
            _settings.SetMarker("Yellow", _yellowMarker.Checked);
            _settings.Save();
            _threatsPanel.InitializeContextMenu();
        }

        private void _redMarker_Click(object sender, EventArgs e)
        {
            _settings.SetMarker("Red", _redMarker.Checked);
            _settings.Save();
            _threatsPanel.InitializeContextMenu();
        }

        private void _clearMarkers_Click(object sender, EventArgs e)
        {
            _threatsPanel.ClearMarkers();
        }

        private void _clearAllMarkers_Click(object sender, EventArgs e)
        {
            _threatsPanel.ClearAllMarkers();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Integer percentage of handled threats, truncated, and 0 when there are no threats. With
        /// 20 total, 8 mitigated, 2 not applicable and 3 needing investigation, AllButNotStarted
        /// gives 65, OnlyMitigated gives 40 and the default gives 50.
        /// </summary>
        private void CalculateCompleteness()
        {
            switch (_settings.CompletenessMethod)
            {
                case CompletenessMethod.AllButNotStarted:
                    _progress.Value = _threatsPanel.TotalThreats == 0 ? 0 :
                        (int)(((double)_threatsPanel.MitigatedThreats +
                               _threatsPanel.NotApplicableThreats +
                               _threatsPanel.NeedInvestigationThreats) /
                              _threatsPanel.TotalThreats * 100);
                    break;

                case CompletenessMethod.OnlyMitigated:
                    _progress.Value = _threatsPanel.TotalThreats == 0 ? 0 :
                        (int)((double)_threatsPanel.MitigatedThreats /
                              _threatsPanel.TotalThreats * 100);
                    break;

                default: // Mitigated or NotApplicable.
                    _progress.Value = _threatsPanel.TotalThreats == 0 ? 0 :
                        (int)(((double)_threatsPanel.MitigatedThreats +
                               _threatsPanel.NotApplicableThreats) /
                              _threatsPanel.TotalThreats * 100);
                    break;
            }
            _progress.ToolTipText = _progress.Value + "%";
            // "Target Achieved" appears once the percentage reaches the configured threshold,
            // inclusive.
            _target.Visible = _progress.Value >= _settings.CompletenessThreshold;
        }

        /// <summary>
        /// Does nothing when no priority is configured. Otherwise it passes the priority name and a
        /// map from each value's name to its value. ToDictionary throws if two values share a name.
        /// </summary>
        private void CalculatePriority()
        {
            var priority = _settings.Priority;
            if (priority != null)
            {
                _model.UpdatePriorities(priority.Name,
                    priority.PriorityValues.OfType<PriorityValueProperty>().
                    ToDictionary(x => x.Name, x => x.Value));
            }
        }

        /// <summary>
        /// Called after opening a file and after accepting options, so telemetry always goes
        /// through the proxy from the current settings.
        /// </summary>
        private void ConfigureExceptionlessProxy()
        {
            // No proxy while the Proxy setting is blank.
            ExceptionlessClient.Default.Configuration.Proxy = string.IsNullOrWhiteSpace(_settings.Proxy)
                ? null : new WebProxy(_settings.Proxy, _settings.Port);
        }

        /// <summary>
        /// Clears every marker item and then checks only those enabled in the settings. Names
        /// outside the five known ones are ignored, and with no settings the current checks are
        /// left as they are.
        /// </summary>
        private void ToggleMarkers()
        {
            if (_settings != null)
            {
                _blueMarker.Checked = false;
                _grayMarker.Checked = false;
                _redMarker.Checked = false;
                _yellowMarker.Checked = false;
                _greenMarker.Checked = false;

                foreach (var marker in _settings.Markers)
                {
                    if (marker.Enabled)
                    {
                        switch (marker.Name)
                        {
                            case "Green":
                                _greenMarker.Checked = true;
                                break;

                            case "Yellow":
                                _yellowMarker.Checked = true;
                                break;

                            case "Blue":
                                _blueMarker.Checked = true;
                                break;

                            case "Red":
                                _redMarker.Checked = true;
                                break;
                            case "Gray":
                                _grayMarker.Checked = true;
                                break;
                        }
                    }
                }
            }
        }

        #endregion
    }
}
