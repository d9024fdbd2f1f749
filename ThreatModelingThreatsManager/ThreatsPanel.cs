/*
 * Shows the threats of a ThreatModel in a two-level grid, with one row per threat type and its
 * threats nested beneath, and edits the selected threat in a generated properties panel below.
 * Assigning Model builds the property editors and a DataSet that feeds the grid. Clicks and
 * selection changes go through ClickOnRow, which fills the editors and sets the current threat
 * that later edits write to. Edits are written to the Threat objects, whose static Changed event
 * flows back into the DataSet rows, the row colours and the state counters. Context menu commands
 * mark rows with a colour or block them, and copy one threat's state and properties onto sibling
 * threats chosen by their mark.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.SuperGrid;
using DevComponents.DotNetBar.SuperGrid.Style;
using DevComponents.DotNetBar.Layout;
using DevComponents.DotNetBar.Controls;
using ThreatModeling.Resources;
using ThreatModeling.ThreatsManager.Model;

namespace ThreatModelingThreatsManager
{
    /// <summary>
    /// User control holding the grid, the properties panel and the context menus; it stays
    /// subscribed to the static Threat.Changed event from construction until Dispose.
    /// </summary>
    [SuppressMessage("ReSharper", "SuggestVarOrType_BuiltInTypes")]
    [SuppressMessage("ReSharper", "SuggestVarOrType_SimpleTypes")]
    [SuppressMessage("ReSharper", "SuggestVarOrType_Elsewhere")]
    public class ThreatsPanel : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Model being shown; null until assigned, and most methods read it without a null check,
        /// so a model has to be assigned before they are used.
        /// </summary>
        private ThreatModel _model;
        /// <summary>
        /// DataSet bound to the grid, with a ThreatTypes parent table and a Threats child table;
        /// rebuilt by each LoadThreats and disposed when Model is set to null.
        /// </summary>
        private DataSet _dataSet;
        /// <summary>
        /// True while RefreshPropertiesPanel pushes row values into the editors, so the editors'
        /// change handlers ignore those programmatic updates instead of writing them back to the
        /// threat.
        /// </summary>
        private bool _loadingProperties;
        /// <summary>
        /// Threat whose values the property editors show and write to; set by ClickOnRow and
        /// DoMark, and read by the insert, cut and paste helpers.
        /// </summary>
        private Threat _currentThreat;
        /// <summary>
        /// Unsaved-changes flag; raised through SetDirty or ThreatOnChanged, which also notify
        /// DirtyUpdated.
        /// </summary>
        private bool _dirty;
        private OptionsInfo _settings;
        private int _totalThreats;
        private int _mitigatedThreats;
        private int _needInvestigationThreats;
        private int _notApplicableThreats;
        private int _notStartedThreats;
        /// <summary>
        /// Set while this panel itself writes a text box value to the threat, so ThreatOnChanged
        /// does not reload the properties panel and reset the text and caret the user is typing in.
        /// </summary>
        private bool _textControlIsUpdating;
        private System.ComponentModel.IContainer components;

        public ThreatsPanel()
        {
            // InitializeGrid uses _topGrid, which InitializeComponent creates, so the two calls
            // must stay in this order.
            InitializeComponent();
            InitializeGrid();
            // Changed is subscribed through the type, so the panel hears changes of every threat
            // and filters them by key in ThreatOnChanged; Dispose removes the handler.
            Threat.Changed += ThreatOnChanged;
        }

        /// <summary>
        /// Raised whenever the five counters may have changed: after loading, after clearing the
        /// model and after each state change made through this panel.
        /// </summary>
        public event Action CountersUpdated;
        /// <summary>
        /// Raised with true each time SetDirty runs, and by ThreatOnChanged only when the flag
        /// turns from false to true.
        /// </summary>
        public event Action<bool> DirtyUpdated;

        public ThreatModel Model
        {
            get { return _model; }
            // A non-null model adds one editor per visible property and loads the grid; null tears
            // all of that down and resets the counters to zero.
            set
            {
                _model = value;
                if (_model != null)
                {
                    // Load Model properties and panel elements
                    InitializeProperties();
                    LoadThreats(_model.Threats);
                }
                else
                {
                    // Clear data
                    if (_dataSet != null)
                    {
                        _dataSet.Dispose();
                        _dataSet = null;
                    }
                    _loadingProperties = false;
                    _currentThreat = null;
                    _totalThreats = _mitigatedThreats = _needInvestigationThreats = _notApplicableThreats = _notStartedThreats = 0;
                    // Update the UI
                    CountersUpdated?.Invoke();
                    // Reset controls, and release the removed ones with the old layout control.
                    var controls = _properties.Controls.OfType<Control>().ToArray();
                    _properties.Controls.Clear();
                    _properties.RootGroup.Items.Clear();
                    _bottom.Controls.Remove(_properties);
                    foreach (var control in controls)
                    {
                        control.Dispose();
                    }
                    _properties.Dispose();
                    // The layout control is replaced rather than reused because
                    // InitializeProperties only ever adds items; a fresh control is how the
                    // editors of the previous model are discarded.
                    _properties = new LayoutControl()
                    {
                        Dock = DockStyle.Fill,
                        Location = new Point(0, 33),
                        Name = "_properties",
                        Size = new Size(1158, 417),
                        TabIndex = 8,
                        Visible = false
                    };
                    _bottom.Controls.Add(_properties);
                    // Index 0 makes the fill-docked control the last one docked, so it takes the
                    // space left below the top-docked _commandsBar instead of lying under it.
                    _bottom.Controls.SetChildIndex(_properties, 0);
                    _topGrid.PrimaryGrid.Rows.Clear();
                    _label.Text = null;
                }
            }
        }

        /// <summary>
        /// Assigning Dirty raises no DirtyUpdated, so resetting the flag from outside stays silent.
        /// </summary>
        public bool Dirty
        {
            get { return _dirty; }
            set { _dirty = value; }
        }

        public OptionsInfo Settings
        {
            get { return _settings; }
            // A null assignment is ignored, so once set, Settings never returns to null; AddScope,
            // Copy and the editor handlers read it without a check.
            set
            {
                if (value != null)
                {
                    _settings = value;
                }
            }
        }

        public int TotalThreats { get { return _totalThreats; } }
        public int MitigatedThreats { get { return _mitigatedThreats; } }
        public int NeedInvestigationThreats { get { return _needInvestigationThreats; } }
        public int NotApplicableThreats { get { return _notApplicableThreats; } }
        public int NotStartedThreats { get { return _notStartedThreats; } }

        /// <summary>
        /// Finds the DataRow of the changed threat by key with an ordinal compare; threats outside
        /// the loaded set are ignored. ChangedBy and ModifiedAt are always copied, and a null
        /// column means only those two are refreshed.
        /// </summary>
        private void ThreatOnChanged(Threat threat, string column, string value)
        {
            var row = _dataSet?.Tables["Threats"].Rows.OfType<DataRow>()
                .FirstOrDefault(x => string.CompareOrdinal((string)x["Key"], threat.Key) == 0);
            if (row != null)
            {
                row["ChangedBy"] = threat.ChangedBy;
                row["ModifiedAt"] = threat.ModifiedAt;
                if (column != null)
                {
                    // The State column holds the display label, not the enum name, so a parsed
                    // state is turned into its label and the matching grid row is recoloured,
                    // which also recolours its type row. A value that is not a ThreatState name
                    // falls through and is stored as it is.
                    if (string.CompareOrdinal(column, "State") == 0 && Enum.TryParse(value, out ThreatState parsedValue))
                    {
                        var threatName = row["ThreatName"] as string;
                        row[column] = parsedValue.GetEnumLabel();
                        var threatRow = GetThreatRow(threatName, threat.Key);
                        if (threatRow != null)
                        {
                            HighlightRow(threatRow);
                        }
                    }
                    else
                    {
                        row[column] = value;
                    }

                    // Reloads the editors from the active row so the panel shows the new value,
                    // unless the change came from this panel's own text editing, where a reload
                    // would reset the text box under the user.
                    if (_currentThreat == threat && !_textControlIsUpdating)
                    {
                        ClickOnRow(_topGrid.ActiveRow as GridRow, null);
                    }
                }
                // Notifies DirtyUpdated only on the first change, unlike SetDirty, which notifies
                // every time.
                if (!_dirty)
                {
                    _dirty = true;
                    DirtyUpdated?.Invoke(_dirty);
                }
            }
        }

        /// <summary>
        /// Walks the two-level grid: finds the type row by its Name cell, then looks inside the
        /// nested panel, taken as the first child of the type row, for the threat with the given
        /// key. Returns null when either is missing or the type row has no child panel, and throws
        /// on a blank name.
        /// </summary>
        private GridRow GetThreatRow(string threatName, string key)
        {
            if (string.IsNullOrWhiteSpace(threatName))
            {
                throw new ArgumentException(Errors.ArgumentNotDefined, nameof(threatName));
            }
            GridRow result = null;
            var threatType = _topGrid.PrimaryGrid.Rows.OfType<GridRow>()
                    .FirstOrDefault(x => string.CompareOrdinal(x["Name"].Value as string, threatName) == 0);
            var rows = threatType?.Rows;
            if (threatType != null && rows != null && rows.Count > 0 && rows[0] is GridContainer)
            {
                result = ((GridContainer)rows[0]).Rows.OfType<GridRow>()
                    .FirstOrDefault(x => string.CompareOrdinal(x["Key"].Value as string, key) == 0);
            }
            return result;
        }

        /// <summary>
        /// Rebuilds both context menus from _settings, so Settings must be assigned before the
        /// call; calling it again replaces all items. Colour marks come first, then Block and
        /// Clear, then the apply-to choices, each colour only when its marker is enabled.
        /// </summary>
        public void InitializeContextMenu()
        {
            _contextMenuThreats.Items.Clear();
            _contextMenuThreatTypes.Items.Clear();
            AddScope(Scope.Gray);
            AddScope(Scope.Blue);
            AddScope(Scope.Green);
            AddScope(Scope.Yellow);
            AddScope(Scope.Red);
            _contextMenuThreats.Items.Add(new ToolStripSeparator());
            AddScope(Scope.All);
            AddScope(Scope.Clear);
            _contextMenuThreats.Items.Add(new ToolStripSeparator());
            AddScope(new ScopeValue(Scope.All, false));
            AddScope(new ScopeValue(Scope.All, true));
            AddScope(new ScopeValue(Scope.Gray, false));
            AddScope(new ScopeValue(Scope.Gray, true));
            AddScope(new ScopeValue(Scope.Blue, false));
            AddScope(new ScopeValue(Scope.Blue, true));
            AddScope(new ScopeValue(Scope.Green, false));
            AddScope(new ScopeValue(Scope.Green, true));
            AddScope(new ScopeValue(Scope.Yellow, false));
            AddScope(new ScopeValue(Scope.Yellow, true));
            AddScope(new ScopeValue(Scope.Red, false));
            AddScope(new ScopeValue(Scope.Red, true));
        }

        /// <summary>
        /// Scope.All is shown and stored as "Block", which is also the key of its image. Block and
        /// Clear are always added; a colour is added only when _settings.Markers has an enabled
        /// marker of the same name.
        /// </summary>
        private void AddScope(Scope scope)
        {
            var scopeName = scope.ToString();
            var include = true;
            if (scope == Scope.All)
            {
                scopeName = "Block";
            }
            else if (scope != Scope.Clear)
            {
                // FirstOrDefault gives null when no marker matches, and ?? false then leaves that
                // colour out.
                include = _settings.Markers.FirstOrDefault(x => string.CompareOrdinal(x.Name, scopeName) == 0)?.Enabled ?? false;
            }
            if (include)
            {
                // The image is looked up by key in _markImages, whose keys are set in
                // InitializeComponent.
                var image = _markImages.Images[scopeName];
                var menuItem = new ToolStripButton(scope == Scope.Clear ? "Clear Mark" : "Mark as " + scopeName, image)
                {
                    Tag = scope
                };
                menuItem.Click += DoMark;
                _contextMenuThreats.Items.Add(menuItem);
            }
        }

        /// <summary>
        /// Apply-to choices go into both menus; the two All choices are always added, while colour
        /// choices need their marker enabled.
        /// </summary>
        private void AddScope(ScopeValue scope)
        {
            var include = true;
            if (scope.Scope != Scope.All)
            {
                include = _settings.Markers.FirstOrDefault(x => string.CompareOrdinal(x.Name, scope.Scope.ToString()) == 0)?.Enabled ?? false;
            }
            if (include)
            {
                var subItem = new ToolStripButton("Apply to " + scope)
                {
                    Tag = scope
                };
                subItem.Click += DoApply;
                _contextMenuThreatTypes.Items.Add(subItem);
                // A second button is created because a ToolStripItem belongs to one ToolStrip at a
                // time; adding the same item to the second menu would take it out of the first.
                subItem = new ToolStripButton("Apply to " + scope)
                {
                    Tag = scope
                };
                subItem.Click += DoApply;
                _contextMenuThreats.Items.Add(subItem);
            }
        }

        /// <summary>
        /// Marks the rows the user acted on: the selected rows, or else the rows of the selected
        /// cells, or, with no selection, the right-clicked row that ClickOnRow stored in the menu's
        /// Tag.
        /// </summary>
        private void DoMark(object sender, EventArgs e)
        {
            if (sender is ToolStripButton menu)
            {
                var scope = (Scope)menu.Tag;
                // Only a menu opened by ClickOnRow carries a GridRow in its Tag; without one
                // nothing happens.
                if (!(menu.Owner.Tag is GridRow row)) return;
                // The right-clicked row becomes the current threat even when the marks land on
                // other selected rows.
                _currentThreat = _model.GetThreat((string)row["Key"].Value);
                if (row.GridPanel.SelectedRowCount > 0)
                {
                    foreach (GridRow element in row.GridPanel.SelectedRows)
                    {
                        MarkRow(scope, element);
                    }
                }
                else if (row.GridPanel.SelectedCellCount > 0)
                {
                    foreach (var item in row.GridPanel.SelectedCells)
                    {
                        var element = ((GridCell)item).GridRow;
                        MarkRow(scope, element);
                    }
                }
                else
                {
                    MarkRow(scope, row);
                }
            }
        }

        /// <summary>
        /// The mark is written to the grid cell and to the threat. "Block" stands for Scope.All and
        /// null for Clear. The panel turns dirty, so that the marks are saved.
        /// </summary>
        private void MarkRow(Scope scope, GridRow row)
        {
            string mark;
            switch (scope)
            {
                case Scope.All:
                    mark = "Block";
                    break;
                case Scope.Clear:
                    mark = null;
                    break;
                default:
                    mark = scope.ToString();
                    break;
            }
            // The grid cell is updated even when the key has no threat in the model, and SetDirty
            // runs in both cases.
            row["Mark"].Value = mark;
            var threat = _model.GetThreat((string)row["Key"].Value);
            if (threat != null)
            {
                threat.Mark = mark;
            }
            SetDirty();
        }

        /// <summary>
        /// Copies the active threat onto its siblings inside one multiple-change bracket on the
        /// model; the scope comes from the button's Tag set in AddScope(ScopeValue).
        /// </summary>
        private void DoApply(object sender, EventArgs e)
        {
            var scope = ((ToolStripButton)sender).Tag as ScopeValue;
            if (scope != null)
            {
                _model.StartMultipleChange();
                ApplyScopeToRow(_topGrid.ActiveRow, scope);
                _model.EndMultipleChange();
            }
        }

        /// <summary>
        /// row.Parent.GridPanel.Rows are the rows of the panel holding the active row, so copying
        /// stays within one threat type. The active row itself is skipped, and each other row is
        /// written only when ShouldCopy accepts its mark.
        /// </summary>
        private void ApplyScopeToRow(GridContainer row, ScopeValue scope)
        {
            var source = row.Parent.GridPanel.Rows;
            var active = row as GridRow;
            foreach (var item in source)
            {
                if (item is GridRow destination && active != destination && ShouldCopy(destination, scope))
                {
                    Copy(active, destination);
                }
            }
        }

        /// <summary>
        /// "Block" and null both fail Enum.TryParse, so "Block" becomes All and any other unparsed
        /// mark becomes Clear. Blocked rows are never written. An All choice copies to every
        /// unblocked row, or with Not only to unmarked ones; a colour choice copies to rows of that
        /// colour, or with Not to every unblocked row of another colour or unmarked. Example: Gray
        /// with Not and a Blue row gives false ^ true, so it is copied; a Gray row gives true ^
        /// true, so it is not.
        /// </summary>
        private bool ShouldCopy(GridRow dest, ScopeValue scope)
        {
            if (dest == null)
            {
                throw new ArgumentNullException(nameof(dest));
            }
            var mark = dest["Mark"].Value as string;
            if (!Enum.TryParse(mark, out Scope parsedScope))
            {
                if (string.CompareOrdinal(mark, "Block") == 0)
                {
                    parsedScope = Scope.All;
                } else
                {
                    parsedScope = Scope.Clear;
                }
            }
            return (parsedScope != Scope.All &&
                    (scope.Scope == Scope.All && (!scope.Not || (scope.Not && parsedScope == Scope.Clear)) || scope.Scope != Scope.All && parsedScope == scope.Scope ^ scope.Not));
        }

        /// <summary>
        /// Replaces every occurrence regardless of case: matches are found in upper-cased copies
        /// while characters are copied from the original, so text outside the matches keeps its
        /// casing. With no match the original string is returned as it is.
        /// </summary>
        private static string ReplaceEx(string original, string pattern, string replacement)
        {
            int count;
            int position0 = 0;
            int outlen = 0;
            string originalUpper = original.ToUpper();
            string patternUpper = pattern.ToUpper();
            // Sizes the buffer for the largest result: at most original.Length / pattern.Length
            // matches, each growing the text by replacement.Length - pattern.Length. For 10
            // characters, a 2-character pattern and a 12-character replacement, inc is 5 * 10 = 50
            // and the buffer holds 60; a shorter replacement gives a negative inc and the original
            // length. The pattern must not be empty, since its length is a divisor.
            int inc = (original.Length / pattern.Length) * (replacement.Length - pattern.Length);
            char[] chars = new char[original.Length + Math.Max(0, inc)];
            // Example: original "Web calls web", pattern "web", replacement "X": matches at 0 and
            // 10 give "X" + " calls " + "X" = "X calls X".
            while ((count = originalUpper.IndexOf(patternUpper, position0)) != -1)
            {
                for (int i = position0; i < count; ++i)
                {
                    chars[outlen++] = original[i];
                }
                for (int i = 0; i < replacement.Length; ++i)
                {
                    chars[outlen++] = replacement[i];
                }
                position0 = count + pattern.Length;
            }
            // A match always moves position0 to at least pattern.Length, so 0 here means nothing
            // matched.
            if (position0 == 0)
            {
                return original;
            }
            for (int i = position0; i < original.Length; ++i)
            {
                chars[outlen++] = original[i];
            }
            return new string(chars, 0, outlen);
        }

        /// <summary>
        /// Copies the state and the properties enabled in _settings from the source threat to the
        /// destination threat. Nothing happens when the destination key has no threat or
        /// _settings.Properties is null.
        /// </summary>
        private void Copy(GridRow source, GridRow dest)
        {
            // The hidden Key cell of each row holds the threat key used for the model lookup.
            var sourceThreat = _model.GetThreat(source["Key"].FormattedValue);
            var destThreat = _model.GetThreat(dest["Key"].FormattedValue);
            if (destThreat != null && _settings.Properties != null)
            {
                string sourceFlowName = null;
                string sourceSourceName = null;
                string sourceTargetName = null;
                string destFlowName = null;
                string destSourceName = null;
                string destTargetName = null;
                string sourceFlowNameValue = source["FlowName"].Value as string;
                string sourceSourceNameValue = source["SourceName"].Value as string;
                string sourceTargetNameValue = source["TargetName"].Value as string;
                string destFlowNameValue = dest["FlowName"].Value as string;
                string destSourceNameValue = dest["SourceName"].Value as string;
                string destTargetNameValue = dest["TargetName"].Value as string;
                // With SmartCopy, the flow, source and target GUIDs kept as strings in the grid
                // cells are resolved to names on both rows. A pair of names is set only when both
                // GUIDs parse and both lookups succeed; otherwise both stay null and that name is
                // not substituted.
                if (_settings.SmartCopy)
                {
                    if (sourceFlowNameValue != null && Guid.TryParse(sourceFlowNameValue, out Guid sourceFlowNameGuid) &&
                        destFlowNameValue != null && Guid.TryParse(destFlowNameValue, out Guid destFlowNameGuid))
                    {
                        var sourceFlow = _model.GetFlowInfo(sourceFlowNameGuid);
                        var destFlow = _model.GetFlowInfo(destFlowNameGuid);
                        if (sourceFlow != null && destFlow != null)
                        {
                            sourceFlowName = sourceFlow.Name;
                            destFlowName = destFlow.Name;
                        }
                    }

                    if (sourceSourceNameValue != null && Guid.TryParse(sourceSourceNameValue, out Guid sourceSourceNameGuid) &&
                        destSourceNameValue != null && Guid.TryParse(destSourceNameValue, out Guid destSourceNameGuid))
                    {
                        var srcSource = _model.GetElementInfo(sourceSourceNameGuid);
                        var destSource = _model.GetElementInfo(destSourceNameGuid);
                        if (srcSource != null && destSource != null)
                        {
                            sourceSourceName = srcSource.Name;
                            destSourceName = destSource.Name;
                        }
                    }

                    if (sourceTargetNameValue != null && Guid.TryParse(sourceTargetNameValue, out Guid sourceTargetNameGuid) &&
                        destTargetNameValue != null && Guid.TryParse(destTargetNameValue, out Guid destTargetNameGuid))
                    {
                        var srcTarget = _model.GetElementInfo(sourceTargetNameGuid);
                        var destTarget = _model.GetElementInfo(destTargetNameGuid);
                        if (srcTarget != null && destTarget != null)
                        {
                            sourceTargetName = srcTarget.Name;
                            destTargetName = destTarget.Name;
                        }
                    }
                }
                // The counters must move before SetState, because UpdateThreatStateCounters reads
                // the destination's current state as the one to decrement.
                UpdateThreatStateCounters(destThreat, sourceThreat.State);
                destThreat.SetState(sourceThreat.State, _settings.UserName);
                SetDirty();
                // Priority name and values go only with list-valued properties, as with the combo
                // boxes in ControlOnSelectedIndexChanged.
                var priorities = _settings.Priority;
                string priorityName;
                Dictionary<string, int> priorityValues;
                if (priorities != null)
                {
                    priorityName = priorities.Name;
                    priorityValues = priorities.PriorityValues.OfType<PriorityValueProperty>()
                        .ToDictionary(x => x.Name, x => x.Value);
                }
                else
                {
                    priorityName = null;
                    priorityValues = null;
                }
                // The source, target and flow names are first replaced by these markers and only
                // filled in after all passes. This keeps a destination name that contains another
                // source name from being rewritten by a later pass.
                const string FlowPlaceholder = "{[<FLOW>]}";
                const string TargetPlaceholder = "{[<TARGET>]}";
                const string SourceStencilPlaceholder = "{[<SOURCE_STENCIL>]}";
                // Only properties enabled in the settings and also defined by the model are
                // copied. Free-text properties, which have no value list, get the names swapped
                // when SmartCopy is on; list properties are copied as they are, with the priority
                // settings.
                foreach (var property in _settings.Properties)
                {
                    if (property.Enabled)
                    {
                        var sourcePropertyValue = source[property.Name].Value as string;
                        // The source value comes from the grid cell, which LoadThreats filled and
                        // ThreatOnChanged keeps in step with the threat.
                        var destProperty = _model.Properties.FirstOrDefault(x => string.CompareOrdinal(property.Name, x.Name) == 0);
                        if (destProperty != null)
                        {
                            if (destProperty.Values == null || !destProperty.Values.Any())
                            {
                                if (sourcePropertyValue != null && _settings.SmartCopy)
                                {
                                    string sourcePropertyUpdated;
                                    if (!string.IsNullOrWhiteSpace(sourceSourceName) && !string.IsNullOrWhiteSpace(destSourceName))
                                    {
                                        // StrictChecking uses String.Replace, which matches
                                        // ordinally and case-sensitively; otherwise ReplaceEx
                                        // matches regardless of case.
                                        sourcePropertyUpdated = _settings.StrictChecking ? 
                                                                sourcePropertyValue.Replace(sourceSourceName, SourceStencilPlaceholder) :
                                                                ReplaceEx(sourcePropertyValue, sourceSourceName, SourceStencilPlaceholder);
                                    }
                                    else
                                    {
                                        sourcePropertyUpdated = sourcePropertyValue;
                                    }
                                    if (!string.IsNullOrWhiteSpace(sourceTargetName) && !string.IsNullOrWhiteSpace(destTargetName))
                                    {
                                        sourcePropertyUpdated = _settings.StrictChecking ? 
                                                                sourcePropertyUpdated.Replace(sourceTargetName, TargetPlaceholder) : 
                                                                ReplaceEx(sourcePropertyUpdated, sourceTargetName, TargetPlaceholder);
                                    }
                                    if (!string.IsNullOrWhiteSpace(sourceFlowName) && !string.IsNullOrWhiteSpace(destFlowName))
                                    {
                                        sourcePropertyUpdated = _settings.StrictChecking ? 
                                                                sourcePropertyUpdated.Replace(sourceFlowName, FlowPlaceholder) :
                                                                ReplaceEx(sourcePropertyUpdated, sourceFlowName, FlowPlaceholder);
                                    }
                                    // Example: "Browser sends data to API over HTTPS", with source
                                    // Browser, target API and flow HTTPS, copied to a threat from
                                    // "Mobile App" to "Gateway" over "gRPC", becomes "Mobile App
                                    // sends data to Gateway over gRPC". A placeholder is only
                                    // present when its pair of names was found, so the other
                                    // replacements leave the text unchanged.
                                    sourcePropertyUpdated = sourcePropertyUpdated.Replace(FlowPlaceholder, destFlowName);
                                    sourcePropertyUpdated = sourcePropertyUpdated.Replace(TargetPlaceholder, destTargetName);
                                    sourcePropertyUpdated = sourcePropertyUpdated.Replace(SourceStencilPlaceholder, destSourceName);
                                    destThreat.SetValue(property.Name, sourcePropertyUpdated, null, null, _settings.UserName);
                                }
                                else
                                {
                                    // Without SmartCopy, or when the source value is null, the
                                    // value is copied unchanged, null included.
                                    destThreat.SetValue(property.Name, sourcePropertyValue, null, null, _settings.UserName);
                                }
                            }
                            else
                            {
                                destThreat.SetValue(property.Name, sourcePropertyValue, priorityName, priorityValues, _settings.UserName);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// AutoGenerateColumns builds the grid columns from the DataSet tables; their look is set
        /// per panel in TopGridDataBindingComplete.
        /// </summary>
        private void InitializeGrid()
        {
            var primaryGrid = _topGrid.PrimaryGrid;
            primaryGrid.AutoGenerateColumns = true;
            primaryGrid.ShowTreeButtons = true;
            _topGrid.DataBindingComplete += TopGridDataBindingComplete;
        }

        /// <summary>
        /// Builds the bottom editors: a Status combo listing every ThreatState label, then one
        /// control per property not hidden from the UI, a multiline text box for free text or a
        /// drop-down list for a property with values. Each layout item and control takes the
        /// property name, which GetPropertyControl and the change handlers use to find the property
        /// again.
        /// </summary>
        private void InitializeProperties()
        {
            var properties = _model.Properties;
            if (properties != null)
            {
                _properties.SuspendLayout();
                var item = new LayoutControlItem();
                var cboStatus = new ComboBoxEx()
                {
                    Name = "Status",
                    DropDownStyle = ComboBoxStyle.DropDownList,
                    FlatStyle = FlatStyle.Standard,
                };
                cboStatus.SelectedIndexChanged += ControlOnSelectedIndexChanged;
                // Items are the labels, not the enum names, matching the State column, so
                // RefreshPropertiesPanel can select the row's State value directly and
                // ControlOnSelectedIndexChanged maps the label back with GetEnumValue.
                var labels = Enum.GetValues(typeof(ThreatState)).OfType<ThreatState>().Select(x => x.GetEnumLabel());
                cboStatus.Items.AddRange(labels.ToArray());
                item.Control = cboStatus;
                _properties.SetupControlItem(item);
                item.Name = "Status";
                item.Text = Strings.ThreatStatus;
                item.Width = 100;
                item.WidthType = eLayoutSizeType.Absolute;
                _properties.Controls.Add(item.Control);
                _properties.RootGroup.Items.Add(item);
                foreach (var property in properties)
                {
                    if (!property.HideFromUi)
                    {
                        item = new LayoutControlItem();
                        if (property.Values == null || !property.Values.Any())
                        {
                            RichTextBox txt = new System.Windows.Forms.RichTextBox()
                            {
                                Name = property.Name,
                                Multiline = true,
                                ScrollBars = RichTextBoxScrollBars.Vertical,
                                WordWrap = true,
                                ShortcutsEnabled = false,
                            };
                            txt.TextChanged += ControlOnTextChanged;
                            txt.GotFocus += FocusOnTextTaken;
                            txt.LostFocus += FocusOnTextLost;
                            item.Control = txt;
                        }
                        else
                        {
                            var cboValue = new ComboBoxEx()
                            {
                                Name = property.Name,
                                DropDownStyle = ComboBoxStyle.DropDownList,
                                FlatStyle = FlatStyle.Standard,
                            };
                            cboValue.SelectedIndexChanged += ControlOnSelectedIndexChanged;
                            var vals = property.Values?.Cast<object>().ToArray();
                            cboValue.Items.AddRange(vals);
                            item.Control = cboValue;
                        }
                        _properties.SetupControlItem(item);
                        item.Name = property.Name;
                        item.Text = property.Label;
                        item.Width = 100;
                        item.WidthType = eLayoutSizeType.Absolute;
                        _properties.Controls.Add(item.Control);
                        _properties.RootGroup.Items.Add(item);
                    }
                }
                _properties.ResumeLayout();
            }
        }

        /// <summary>
        /// Builds the schema: ThreatTypes with Name and Key, and Threats with fixed columns plus
        /// one string column per model property. The relation joins ThreatTypes.Name to
        /// Threats.ThreatName, so the grid nests threats under their type by name; no constraints
        /// are created, so no unique key is enforced on the name.
        /// </summary>
        private DataSet GetDataDefinition()
        {
            DataSet result = new DataSet();
            result.Tables.Add("ThreatTypes");
            result.Tables["ThreatTypes"].TableName = "ThreatTypes";
            result.Tables["ThreatTypes"].Columns.Add("Name", typeof(string));
            result.Tables["ThreatTypes"].Columns.Add("Key", typeof(string));
            result.Tables.Add("Threats");
            result.Tables["Threats"].TableName = "Threats";
            result.Tables["Threats"].Columns.Add("ThreatName", typeof(string));
            result.Tables["Threats"].Columns.Add("Mark", typeof(string));
            result.Tables["Threats"].Columns.Add("PageName", typeof(string));
            result.Tables["Threats"].Columns.Add("FlowName", typeof(string));
            result.Tables["Threats"].Columns.Add("SourceName", typeof(string));
            result.Tables["Threats"].Columns.Add("TargetName", typeof(string));
            result.Tables["Threats"].Columns.Add("ChangedBy", typeof(string));
            result.Tables["Threats"].Columns.Add("ModifiedAt", typeof(DateTime));
            result.Tables["Threats"].Columns.Add("State", typeof(string));
            result.Tables["Threats"].Columns.Add("Key", typeof(string));
            foreach (var property in _model.Properties)
            {
                result.Tables["Threats"].Columns.Add(property.Name, typeof(string));
            }
            result.Relations.Add("1", result.Tables["ThreatTypes"].Columns["Name"], result.Tables["Threats"].Columns["ThreatName"], false);
            return result;
        }

        /// <summary>
        /// Fills a new DataSet from the threats: one ThreatTypes row for each distinct type id, in
        /// first-seen order, and one Threats row per threat, counting states on the way. A null
        /// sequence leaves the grid and the counters as they were.
        /// </summary>
        private void LoadThreats(IEnumerable<Threat> threats)
        {
            if (threats != null)
            {
                _topGrid.SuspendLayout();
                // The total counts every threat, while the four state counters below only cover
                // their own states, so they need not add up to it.
                _totalThreats = threats.Count();
                _mitigatedThreats = 0;
                _needInvestigationThreats = 0;
                _notApplicableThreats = 0;
                _notStartedThreats = 0;
                _dataSet = GetDataDefinition();
                List<string> typeIds = new List<string>();
                var threatsByTypeId = new Dictionary<string, List<Threat>>();
                foreach (var threat in threats)
                {
                    var threatTypeId = threat.TypeId;
                    // A type id the model cannot name is shown as "Custom Threat".
                    var typeName = _model.GetThreatName(threatTypeId) ?? "Custom Threat";
                    List<Threat> threatsList;
                    if (typeIds.Contains(threatTypeId))
                    {
                        threatsList = threatsByTypeId[threatTypeId];
                    }
                    else
                    {
                        typeIds.Add(threatTypeId);
                        threatsList = new List<Threat>();
                        threatsByTypeId.Add(threatTypeId, threatsList);
                        // The type row is added only for the first threat of each id, as tracked
                        // in typeIds.
                        var row = _dataSet.Tables["ThreatTypes"].NewRow();
                        row["Name"] = typeName;
                        row["Key"] = threatTypeId;
                        _dataSet.Tables["ThreatTypes"].Rows.Add(row);
                    }
                    threatsList.Add(threat);
                    var threatRow = _dataSet.Tables["Threats"].NewRow();
                    threatRow["ThreatName"] = typeName;
                    threatRow["Mark"] = threat.Mark;
                    threatRow["PageName"] = _model.GetPageName(threat.PageGuid);
                    // Flow, source and target are kept as GUID strings; the column editors receive
                    // the model, and Copy parses these strings back to GUIDs.
                    threatRow["FlowName"] = threat.FlowGuid.ToString();
                    threatRow["SourceName"] = threat.SourceGuid.ToString();
                    threatRow["TargetName"] = threat.TargetGuid.ToString();
                    threatRow["ChangedBy"] = threat.ChangedBy;
                    threatRow["ModifiedAt"] = threat.ModifiedAt;
                    threatRow["State"] = threat.State.GetEnumLabel();
                    switch (threat.State)
                    {
                        case ThreatState.AutoGenerated:
                            _notStartedThreats++;
                            break;
                        case ThreatState.NeedsInvestigation:
                            _needInvestigationThreats++;
                            break;
                        case ThreatState.NotApplicable:
                            _notApplicableThreats++;
                            break;
                        case ThreatState.Mitigated:
                            _mitigatedThreats++;
                            break;
                    }
                    threatRow["Key"] = threat.Key;
                    foreach (var property in _model.Properties)
                    {
                        // Every model property has a column, hidden ones included, so each is read
                        // from the threat.
                        threatRow[property.Name] = threat.GetValue(property.Name);
                    }
                    _dataSet.Tables["Threats"].Rows.Add(threatRow);
                }
                // Binding the DataSet fills the grid; styling and colours are applied in
                // TopGridDataBindingComplete.
                _topGrid.PrimaryGrid.DataSource = _dataSet;
                _topGrid.ResumeLayout();
                CountersUpdated?.Invoke();
            }
        }

        /// <summary>
        /// Checks that the type id is set and the priority lies in 0 to 9, the range covered by the
        /// ten entries of _priorityImages. The type row is found by its hidden Key cell and
        /// invalidated so it is drawn again; the priority value itself is not stored here.
        /// </summary>
        public void UpdatePriority(string threatTypeId, int priority)
        {
            if (string.IsNullOrWhiteSpace(threatTypeId))
            {
                throw new ArgumentException(Errors.ArgumentNotDefined, nameof(threatTypeId));
            }
            if (priority < 0 || priority > 9)
            {
                throw new ArgumentOutOfRangeException(nameof(priority));
            }
            var root = _topGrid.PrimaryGrid.Rows;
            root?.OfType<GridRow>().FirstOrDefault(x => string.CompareOrdinal(x.Cells["Key"].Value.ToString(), threatTypeId) == 0)
                ?.InvalidateRender();
        }
        /// <summary>
        /// Selects all rows of the grid panel that is currently active, either the types panel or a
        /// nested threats panel.
        /// </summary>
        public void SelectAllThreats()
        {
            _topGrid.ActiveGrid.GridPanel.SelectAll();
        }

        /// <summary>
        /// Replaces the selection with newText, adds a space unless newText already ends with one,
        /// puts the caret after the insert and stores the whole text in the current threat, which
        /// must be set. Example: "abcdef" with selection start 2, length 2 and newText "XY" gives
        /// "ab" + "XY " + "ef" = "abXY ef" with the caret at 2 + 2 + 1 = 5.
        /// </summary>
        private void InsertText(RichTextBox textBox, string newText)
        {
            if (textBox == null)
            {
                throw new ArgumentNullException(nameof(textBox));
            }
            if (string.IsNullOrWhiteSpace(newText))
            {
                throw new ArgumentException(Errors.ArgumentNotDefined, nameof(newText));
            }
            var pos = textBox.SelectionStart;
            var length = textBox.SelectionLength;
            var newValue = new StringBuilder();
            if (pos > 0)
            {
                newValue.Append(textBox.Text.Substring(0, pos));
            }
            newValue.Append(newText);
            var spaceInserted = false;
            if (!newText.EndsWith(" "))
            {
                newValue.Append(" ");
                spaceInserted = true;
            }
            // Text after the selection is kept only when the selection does not reach the end.
            if (pos + length < textBox.Text.Length)
            {
                newValue.Append(textBox.Text.Substring(pos + length));
            }
            textBox.Text = newValue.ToString();
            var offset = pos + newText.Length;
            if (spaceInserted)
            {
                offset++;
            }
            textBox.SelectionStart = offset;
            textBox.SelectionLength = 0;
            try
            {
                // The flag stops ThreatOnChanged from reloading the editors and moving the caret
                // that was just placed.
                _textControlIsUpdating = true;
                _currentThreat.SetValue(textBox.Name, textBox.Text, null, null, _settings.UserName);
            }
            finally
            {
                _textControlIsUpdating = false;
            }
        }

        /// <summary>
        /// Deletes length characters at position and stores the result in the current threat.
        /// Example: "abcdef" with position 1 and length 3 gives "a" + "ef" = "aef" with the caret
        /// at 1; a zero length keeps the text but still writes it.
        /// </summary>
        private void RemoveText(RichTextBox textBox, int position, int length)
        {
            if (textBox == null)
            {
                throw new ArgumentNullException(nameof(textBox));
            }
            var newValue = new StringBuilder();
            if (position > 0)
            {
                newValue.Append(textBox.Text.Substring(0, position));
            }
            if (position + length < textBox.Text.Length)
            {
                newValue.Append(textBox.Text.Substring(position + length));
            }
            textBox.Text = newValue.ToString();
            textBox.SelectionStart = position;
            textBox.SelectionLength = 0;
            _currentThreat.SetValue(textBox.Name, textBox.Text, null, null, _settings.UserName);
        }

        /// <summary>
        /// Inserts the current threat's flow name into the property text box that has focus;
        /// nothing happens without a current threat, a focused text box or a known flow. The two
        /// methods below do the same for the source and target element names.
        /// </summary>
        public void InsertFlowName()
        {
            var control = _properties.ActiveControl;
            if (_currentThreat != null && control is RichTextBox txt)
            {
                var flow = _model.GetFlowInfo(_currentThreat.FlowGuid);
                if (flow != null)
                {
                    InsertText(txt, flow.Name);
                }
            }
        }

        public void InsertSourceName()
        {
            var control = _properties.ActiveControl;
            if (_currentThreat != null && control is RichTextBox txt)
            {
                var source = _model.GetElementInfo(_currentThreat.SourceGuid);
                if (source != null)
                {
                    InsertText(txt, source.Name);
                }
            }
        }

        public void InsertTargetName()
        {
            var control = _properties.ActiveControl;
            if (_currentThreat != null && control is RichTextBox txt)
            {
                var target = _model.GetElementInfo(_currentThreat.TargetGuid);
                if (target != null)
                {
                    InsertText(txt, target.Name);
                }
            }
        }

        public void ExpandThreats()
        {
            _topGrid.PrimaryGrid.ExpandAll();
        }

        public void CollapseThreats()
        {
            _topGrid.PrimaryGrid.CollapseAll();
        }

        /// <summary>
        /// Calls SetAsModified on the threats of the selected rows, or else of the selected cells,
        /// in the active panel; with no selection nothing changes.
        /// </summary>
        public void SetThreatAsModified()
        {
            var active = _topGrid.ActiveGrid;
            if (active.GridPanel.SelectedRowCount > 0)
            {
                foreach (GridRow item in active.GridPanel.SelectedRows)
                {
                    _model.GetThreat((string)item["Key"].Value)?.SetAsModified(_settings.UserName);
                }
            }
            else if (active.GridPanel.SelectedCellCount > 0)
            {
                foreach (var item in active.GridPanel.SelectedCells)
                {
                    var element = ((GridCell)item).GridRow;
                    _model.GetThreat((string)element["Key"].Value)?.SetAsModified(_settings.UserName);
                }
            }
        }

        /// <summary>
        /// Clears the mark of every row in the active panel, marked or not, so the panel turns
        /// dirty even if no row had a mark.
        /// </summary>
        public void ClearMarkers()
        {
            var subPanel = _topGrid.ActiveGrid.GridPanel;
            foreach (var element in subPanel.Rows.OfType<GridRow>())
            {
                MarkRow(Scope.Clear, element);
            }
        }

        /// <summary>
        /// Clears marks across every threat type by visiting each type row's nested panel; only
        /// rows with a non-blank mark are touched, so nothing turns dirty when no marks exist.
        /// </summary>
        internal void ClearAllMarkers()
        {
            var primaryPanel = _topGrid.PrimaryGrid;
            foreach (GridRow threatTypeRow in primaryPanel.Rows.OfType<GridRow>())
            {
                if (threatTypeRow.Rows != null && threatTypeRow.Rows.Count > 0)
                {
                    foreach (var threat in ((GridContainer)threatTypeRow.Rows[0]).Rows.OfType<GridRow>())
                    {
                        if (!string.IsNullOrWhiteSpace(threat.Cells["Mark"].Value as string))
                        {
                            MarkRow(Scope.Clear, threat);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlike ThreatOnChanged, raises DirtyUpdated on every call.
        /// </summary>
        private void SetDirty()
        {
            _dirty = true;
            DirtyUpdated?.Invoke(_dirty);
        }

        /// <summary>
        /// Writes a combo box choice to the current threat, except while RefreshPropertiesPanel is
        /// loading values. The Status combo changes the threat state; any other combo sets the
        /// property of the same name, together with the priority settings.
        /// </summary>
        private void ControlOnSelectedIndexChanged(object sender, EventArgs eventArgs)
        {
            if (!_loadingProperties)
            {
                var threat = _currentThreat;
                var combo = sender as ComboBox;
                if (combo != null)
                {
                    var name = combo.Name;
                    if (string.CompareOrdinal(name, "Status") == 0)
                    {
                        var state = combo.Text.GetEnumValue<ThreatState>();
                        // The counters must move before SetState, since UpdateThreatStateCounters
                        // takes the threat's current state as the old one.
                        UpdateThreatStateCounters(threat, state);
                        threat.SetState(state, _settings.UserName);
                    }
                    else
                    {
                        var priorities = _settings.Priority;
                        string priorityName;
                        Dictionary<string, int> priorityValues;
                        if (priorities != null)
                        {
                            priorityName = priorities.Name;
                            priorityValues = priorities.PriorityValues.OfType<PriorityValueProperty>()
                                .ToDictionary(x => x.Name, x => x.Value);
                        }
                        else
                        {
                            priorityName = null;
                            priorityValues = null;
                        }
                        threat.SetValue(name, combo.Text, priorityName, priorityValues, _settings.UserName);
                    }
                    SetDirty();
                }
            }
        }

        /// <summary>
        /// Moves one threat from its current state's counter to the new state's counter and raises
        /// CountersUpdated. Example: NeedsInvestigation to Mitigated lowers
        /// _needInvestigationThreats by one and raises _mitigatedThreats by one. The same state on
        /// both sides nets zero, and a state outside the four cases changes no counter.
        /// </summary>
        private void UpdateThreatStateCounters(Threat threat, ThreatState newState)
        {
            switch (threat.State)
            {
                case ThreatState.AutoGenerated:
                    _notStartedThreats--;
                    break;
                case ThreatState.NeedsInvestigation:
                    _needInvestigationThreats--;
                    break;
                case ThreatState.NotApplicable:
                    _notApplicableThreats--;
                    break;
                case ThreatState.Mitigated:
                    _mitigatedThreats--;
                    break;
            }
            switch (newState)
            {
                case ThreatState.AutoGenerated:
                    _notStartedThreats++;
                    break;
                case ThreatState.NeedsInvestigation:
                    _needInvestigationThreats++;
                    break;
                case ThreatState.NotApplicable:
                    _notApplicableThreats++;
                    break;
                case ThreatState.Mitigated:
                    _mitigatedThreats++;
                    break;
            }
            CountersUpdated?.Invoke();
        }

        /// <summary>
        /// Writes the text box content to the current threat when it differs from the stored value.
        /// Skipped while loading, with no current threat, or when the threat returns null for the
        /// property, so only properties that already hold a value are written from here. The flag
        /// stops ThreatOnChanged from reloading the editors during the write.
        /// </summary>
        private void ControlOnTextChanged(object sender, EventArgs eventArgs)
        {
            if (!_loadingProperties)
            {
                var threat = _currentThreat;
                if (!(sender is RichTextBox text)) return;
                if (threat == null) return;
                var propertyName = text.Name;
                if (propertyName == null) return;
                var oldValue = threat.GetValue(propertyName);
                if (oldValue == null) return;
                if (string.CompareOrdinal(oldValue, text.Text) == 0) return;
                try
                {
                    _textControlIsUpdating = true;
                    threat.SetValue(propertyName, text.Text, null, null, _settings.UserName);
                }
                finally
                {
                    _textControlIsUpdating = false;
                }
                SetDirty();
            }
        }

        /// <summary>
        /// Focus changes of the property text boxes are passed on as ThreatTextSelected and
        /// ThreatTextUnSelected.
        /// </summary>
        private void FocusOnTextLost(object sender, EventArgs e)
        {
            ThreatTextUnSelected?.Invoke();
        }

        private void FocusOnTextTaken(object sender, EventArgs e)
        {
            ThreatTextSelected?.Invoke();
        }

        /// <summary>
        /// ThreatSelected is raised by ClickOnRow for a threat row, and ThreatUnSelected for a type
        /// row or no row.
        /// </summary>
        public event Action ThreatSelected;
        public event Action ThreatUnSelected;
        public event Action ThreatTextSelected;
        public event Action ThreatTextUnSelected;

        /// <summary>
        /// Handles the clipboard keys in a property text box: Ctrl+C copies the selection or
        /// empties the clipboard when nothing is selected, Ctrl+X does the same and then removes
        /// the selection through RemoveText, Ctrl+V goes through InsertText, which appends a space,
        /// and Ctrl+A selects all. Every path except Ctrl+A sets SuppressKeyPress.
        /// </summary>
        private void KeyUpOnText(object sender, KeyEventArgs e)
        {
            if (!(sender is RichTextBox text)) return;
            if (e.KeyData == (Keys.C | Keys.Control))
            {
                e.SuppressKeyPress = true;
                if (string.IsNullOrEmpty(text.SelectedText))
                {
                    Clipboard.Clear();
                }
                else
                {
                    Clipboard.SetText(text.SelectedText);
                }
            }
            else if (e.KeyData == (Keys.X | Keys.Control))
            {
                e.SuppressKeyPress = true;
                if (string.IsNullOrEmpty(text.SelectedText))
                {
                    Clipboard.Clear();
                }
                else
                {
                    Clipboard.SetText(text.SelectedText);
                }
                var position = text.SelectionStart;
                var length = text.SelectionLength;
                RemoveText(text, position, length);
            }
            else if (e.KeyData == (Keys.V | Keys.Control))
            {
                e.SuppressKeyPress = true;
                if (!string.IsNullOrEmpty(Clipboard.GetText()))
                {
                    InsertText(text, Clipboard.GetText());
                }
            }
            else if (e.KeyData == (Keys.A | Keys.Control))
            {
                text.SelectAll();
            }
        }

        /// <summary>
        /// Cut, Copy, Paste and SelectAll act on the property text box that has focus in the
        /// properties panel, with the same rules as the key handler above; without a focused text
        /// box they do nothing.
        /// </summary>
        public void Cut()
        {
            if (_properties.ActiveControl is RichTextBox text)
            {
                if (string.IsNullOrEmpty(text.SelectedText))
                {
                    Clipboard.Clear();
                }
                else
                {
                    Clipboard.SetText(text.SelectedText);
                }
                var position = text.SelectionStart;
                var length = text.SelectionLength;
                RemoveText(text, position, length);
            }
        }

        public void Copy()
        {
            if (_properties.ActiveControl is RichTextBox text)
            {
                if (string.IsNullOrEmpty(text.SelectedText))
                {
                    Clipboard.Clear();
                }
                else
                {
                    Clipboard.SetText(text.SelectedText);
                }
            }
        }

        public void Paste()
        {
            if (_properties.ActiveControl is RichTextBox text)
            {
                if (!string.IsNullOrEmpty(Clipboard.GetText()))
                {
                    InsertText(text, Clipboard.GetText());
                }
            }
        }

        public void SelectAll()
        {
            (_properties.ActiveControl as RichTextBox)?.SelectAll();
        }

        public void RedrawTopGrid()
        {
            _topGrid.Refresh();
        }

        /// <summary>
        /// Called for each bound panel: nested panels bound to Threats get the threat columns and
        /// state colours, and the primary ThreatTypes panel gets the type column and the summary
        /// colours.
        /// </summary>
        private void TopGridDataBindingComplete(object sender, GridDataBindingCompleteEventArgs e)
        {
            var panel = e.GridPanel;
            var dataMember = panel.DataMember;
            if (dataMember == "Threats")
            {
                CustomizeThreatsPanel(panel);
                HighlightRows(panel);
            }
            else
            {
                CustomizeThreatTypesPanel(panel);
                HighlightParentRows(panel);
            }
        }

        private void HighlightParentRows(GridPanel panel)
        {
            var rows = panel.Rows;
            foreach (var row in rows.OfType<GridRow>())
            {
                HighlightParentRow(row);
            }
        }

        /// <summary>
        /// During binding the type rows are coloured by HighlightParentRows, so the threat rows
        /// skip their parent here.
        /// </summary>
        private void HighlightRows(GridPanel panel)
        {
            var rows = panel.Rows;
            foreach (var row in rows.OfType<GridRow>())
            {
                HighlightRow(row, false);
            }
        }

        /// <summary>
        /// Colours a threat row by its State label: green for Mitigated, blue for NotApplicable,
        /// pink for NeedsInvestigation and white for any other or empty state, each with its own
        /// selected colour. With withParent, the type row, found as the parent of the row's nested
        /// panel, is coloured again so it reflects the change.
        /// </summary>
        private void HighlightRow(GridRow row, bool withParent = true)
        {
            if (row == null)
            {
                throw new ArgumentNullException(nameof(row));
            }
            if (row["State"] != null && row["State"].Value != DBNull.Value && string.CompareOrdinal(row["State"].FormattedValue, ThreatState.Mitigated.GetEnumLabel()) == 0)
            {
                row.CellStyles.Default.Background = new Background(Color.LightGreen);
                row.CellStyles.Selected.Background = new Background(Color.YellowGreen);
            }
            else if (row["State"] != null && row["State"].Value != DBNull.Value && string.CompareOrdinal(row["State"].FormattedValue, ThreatState.NotApplicable.GetEnumLabel()) == 0)
            {
                row.CellStyles.Default.Background = new Background(Color.LightBlue);
                row.CellStyles.Selected.Background = new Background(Color.LightSteelBlue);
            }
            else if (row["State"] != null && row["State"].Value != DBNull.Value && string.CompareOrdinal(row["State"].FormattedValue, ThreatState.NeedsInvestigation.GetEnumLabel()) == 0)
            {
                row.CellStyles.Default.Background = new Background(Color.FromArgb(255, 255, 224, 235));
                row.CellStyles.Selected.Background = new Background(Color.Pink);
            }
            else
            {
                row.CellStyles.Default.Background = new Background(Color.White);
                row.CellStyles.Selected.Background = new Background(Color.LightGray);
            }
            if (withParent)
            {
                if (row.Parent.Parent is GridRow parentRow)
                {
                    HighlightParentRow(parentRow);
                }
            }
        }

        private void HighlightParentRow(GridRow row)
        {
            if (row == null)
            {
                throw new ArgumentNullException(nameof(row));
            }
            if (row["Name"] != null && row["Name"].Value != DBNull.Value)
            {
                var threatName = (string)row["Name"].Value;
                bool anyUnfinished = _dataSet.Tables["Threats"].Rows.OfType<DataRow>().Any(
                    x => x["ThreatName"] != null && x["ThreatName"] != DBNull.Value &&
                         string.CompareOrdinal((string)x["ThreatName"], threatName) == 0 &&
                         x["State"] != null && x["State"] != DBNull.Value && (
                             string.CompareOrdinal((string)x["State"], ThreatState.AutoGenerated.GetEnumLabel()) == 0 ||
                             string.CompareOrdinal((string)x["State"], ThreatState.NeedsInvestigation.GetEnumLabel()) == 0));
                if (!anyUnfinished)
                {
                    row.CellStyles.Default.Background = new Background(Color.LightGreen);
                    row.CellStyles.Selected.Background = new Background(Color.YellowGreen);
                    return;
                }
                var anyNotStarted = _dataSet.Tables["Threats"].Rows.OfType<DataRow>().Any(
                    x => x["ThreatName"] != null && x["ThreatName"] != DBNull.Value && string.CompareOrdinal((string)x["ThreatName"], threatName) == 0 && x["State"] != null && x["State"] != DBNull.Value && string.CompareOrdinal((string)x["State"], ThreatState.AutoGenerated.GetEnumLabel()) == 0);
                if (!anyNotStarted)
                {
                    row.CellStyles.Default.Background = new Background(Color.LightYellow);
                    row.CellStyles.Selected.Background = new Background(Color.Yellow);
                    return;
                }
                row.CellStyles.Default.Background = new Background(Color.White);
                row.CellStyles.Selected.Background = new Background(Color.White);
            }
        }

        /// <summary>
        /// The Name column is read-only and drawn by GridThreatTypeControl, which receives the
        /// model and the priority images; a null name shows "&lt;user generated&gt;". The Key
        /// column is hidden but still read by UpdatePriority.
        /// </summary>
        private void CustomizeThreatTypesPanel(GridPanel panel)
        {
            panel.Columns["Name"].CellStyles.Default.Alignment = Alignment.MiddleLeft;
            panel.Columns["Name"].Width = 500;
            panel.Columns["Name"].NullString = "<user generated>";
            panel.Columns["Name"].ReadOnly = true;
            panel.Columns["Name"].EditorType = typeof(GridThreatTypeControl);
            panel.Columns["Name"].EditorParams = new object[]
            {
                _model,
                _priorityImages,
            };
            panel.Columns["Key"].Visible = false;

            panel.DefaultRowHeight = 0;
        }

        /// <summary>
        /// Mark cells are drawn by MarkEditControl with the mark images and a row height of the
        /// first image's height plus 14 pixels. Property columns are hidden because they are edited
        /// in the bottom panel.
        /// </summary>
        private void CustomizeThreatsPanel(GridPanel panel)
        {
            panel.ShowRowDirtyMarker = false;
            var rowHeight = _markImages.Images[0].Height + 14;
            panel.DefaultRowHeight = 0;

            panel.Columns["ThreatName"].Visible = false;

            panel.Columns["Mark"].Width = 100;
            panel.Columns["Mark"].EditorType = typeof(MarkEditControl);
            panel.Columns["Mark"].EditorParams = new object[]
            {
                _markImages,
                rowHeight, 
            };
            panel.Columns["PageName"].HeaderText = Strings.ThreatPageName;
            panel.Columns["PageName"].ReadOnly = true;
            panel.Columns["PageName"].Width = 150;
            panel.Columns["FlowName"].HeaderText = Strings.ThreatFlowName;
            panel.Columns["FlowName"].Width = 200;
            panel.Columns["FlowName"].EditorType = typeof(GridFlowInfoControl);
            panel.Columns["FlowName"].EditorParams = new object[]
            {
                _model,
            };
            panel.Columns["SourceName"].HeaderText = Strings.ThreatSource;
            panel.Columns["SourceName"].Width = 200;
            panel.Columns["SourceName"].EditorType = typeof(GridElementInfoControl);
            panel.Columns["SourceName"].EditorParams = new object[]
            {
                _model,
                _elementImages, 
            };
            panel.Columns["TargetName"].HeaderText = Strings.ThreatTarget;
            panel.Columns["TargetName"].Width = 200;
            panel.Columns["TargetName"].EditorType = typeof(GridElementInfoControl);
            panel.Columns["TargetName"].EditorParams = new object[]
            {
                _model,
                _elementImages, 
            };
            panel.Columns["ChangedBy"].HeaderText = Strings.ThreatChangedBy;
            panel.Columns["ChangedBy"].ReadOnly = true;
            panel.Columns["ChangedBy"].Width = 150;
            panel.Columns["ModifiedAt"].HeaderText = Strings.ThreatModifiedAt;
            panel.Columns["ModifiedAt"].ReadOnly = true;
            panel.Columns["ModifiedAt"].Width = 75;
            panel.Columns["State"].ReadOnly = true;
            panel.Columns["State"].Width = 100;
            panel.Columns["Key"].Visible = false;
            foreach (var property in _model.Properties)
            {
                panel.Columns[property.Name].Visible = false;
            }
            // The caption takes the type name from the parent type row and the number of threats
            // from the panel's rows.
            panel.Caption = new GridCaption()
            {
                Text = $"Threats of type <font color=\"Black\">\"{((GridRow)panel.Parent)["Name"].Value}\"</font>: {panel.Rows.Count}.",
            };
            panel.DefaultVisualStyles.CaptionStyles.Default.Alignment = Alignment.MiddleLeft;
        }

        /// <summary>
        /// Row clicks, cell clicks and single selections all go through ClickOnRow; only clicks
        /// pass mouse data, so only they can open the context menu.
        /// </summary>
        private void _topGrid_RowClick(object sender, DevComponents.DotNetBar.SuperGrid.GridRowClickEventArgs e)
        {
            var row = e.GridRow as GridRow;
            ClickOnRow(row, e.MouseEventArgs);
        }

        private void _topGrid_CellClick(object sender, DevComponents.DotNetBar.SuperGrid.GridCellClickEventArgs e)
        {
            var row = e.GridCell.GridRow;
            ClickOnRow(row, e.MouseEventArgs);
        }

        private void _topGrid_SelectionChanged(object sender, GridEventArgs e)
        {
            // With several rows or cells selected, or none, the editors keep showing the previous
            // threat.
            if (e.GridPanel.SelectedRowCount == 1)
            {
                var element = e.GridPanel.SelectedRows.OfType<GridRow>().FirstOrDefault();
                if (element != null)
                {
                    ClickOnRow(element, null);
                }
            }
            else if (e.GridPanel.SelectedCellCount == 1)
            {
                var element = e.GridPanel.SelectedCells.OfType<GridCell>().FirstOrDefault();
                if (element != null)
                {
                    ClickOnRow(element.GridRow, null);
                }
            }
        }

        /// <summary>
        /// Loads the editors for the row; for a threat row it then opens the context menu on a
        /// right click, with the row in the menu's Tag for DoMark, and makes that row's threat
        /// current. Layout is suspended so the many editor updates are laid out once.
        /// </summary>
        private void ClickOnRow(GridRow row, MouseEventArgs mouseEventArgs)
        {
            _properties.SuspendLayout();
            var result = RefreshPropertiesPanel(row);
            if (!result)
            {
                if (mouseEventArgs?.Button == MouseButtons.Right)
                {
                    _contextMenuThreats.Tag = row;
                    _contextMenuThreats.Show(PointToScreen(mouseEventArgs.Location));
                }

                // The threat key is read from the hidden Key cell.
                _currentThreat = _model.GetThreat(row["Key"].FormattedValue);
                ThreatSelected?.Invoke();
            }
            else
            {
                ThreatUnSelected?.Invoke();
            }

            _properties.ResumeLayout();
            _properties.Refresh();
            _bottom.Refresh();
        }

        /// <summary>
        /// Returns true for a type row or a null row, false for a threat row. A threat row fills
        /// the header label and every property editor from the row's cells and shows the panel; a
        /// type row empties the editors and hides it; a null row changes nothing.
        /// _loadingProperties stays true throughout so the editors' change handlers ignore these
        /// assignments.
        /// </summary>
        private bool RefreshPropertiesPanel(GridRow row)
        {
            var rootThreatTypeSelected = true;
            if (row != null)
            {
                _loadingProperties = true;
                string dataMember = row.GridPanel.DataMember;
                if (dataMember == "Threats")
                {
                    var threat = _model.GetThreat(row["Key"]?.FormattedValue);
                    if (threat != null)
                    {
                        _label.Text = $"Threat <font color=\"Black\">\"{row["Title"]?.FormattedValue}\"</font> on <font color=\"Black\">\"{_model.GetFlowInfo(threat.FlowGuid)?.Name}\"</font> from <font color=\"Black\">\"{_model.GetElementInfo(threat.SourceGuid)?.Name}\"</font> to <font color=\"Black\">\"{_model.GetElementInfo(threat.TargetGuid)?.Name}\"</font>.";
                    }
                    rootThreatTypeSelected = false;
                }
                else
                {
                    _label.Text = $"Threat Type <font color=\"Black\">\"{row["Name"]?.FormattedValue}\"</font>.";
                }

                foreach (var property in _model.Properties)
                {
                    var control = GetPropertyControl(property.Name);
                    if (control != null)
                    {
                        if (control.Control is RichTextBox text)
                        {
                            // Type rows have no property cells, so their editors are emptied
                            // instead of read.
                            text.Text = rootThreatTypeSelected ? string.Empty : row[property.Name]?.FormattedValue;
                        }
                        else
                        {
                            ((ComboBox)control.Control).SelectedItem = rootThreatTypeSelected ? null : row[property.Name]?.Value;
                        }
                    }
                }
                // Status combo items are State labels, so the row's State cell value selects the
                // matching item.
                var ctrlStatus = GetPropertyControl("Status");
                if (ctrlStatus?.Control is ComboBox cboStatus)
                {
                    cboStatus.SelectedItem = !rootThreatTypeSelected ? row["State"].Value : null;
                }
                _properties.Visible = !rootThreatTypeSelected;
                _loadingProperties = false;
            }
            return rootThreatTypeSelected;
        }

        /// <summary>
        /// Linear search over the root group by item name; items carry their property names and
        /// "Status". The first match wins, and the Status item is added first. Throws on a blank
        /// name and returns null when nothing matches.
        /// </summary>
        private LayoutControlItem GetPropertyControl(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException(Errors.ArgumentNotDefined, nameof(name));
            }
            LayoutControlItem result = null;
            foreach (LayoutControlItem item in _properties.RootGroup.Items)
            {
                if (string.CompareOrdinal(item.Name, name) == 0)
                {
                    result = item;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// One apply-to choice: a Scope plus a Not flag that inverts it, read by ShouldCopy;
        /// ToString gives the menu text, and Clear has no text and throws.
        /// </summary>
        private class ScopeValue
        {
            public ScopeValue(Scope scope, bool not)
            {
                Scope = scope;
                Not = not;
            }

            internal Scope Scope { get; private set; }
            internal bool Not { get; private set; }

            public override string ToString()
            {
                string result;
                switch (Scope)
                {
                    case Scope.All:
                        result = Not ? "Only not Marked" : "Everything but Blocked";
                        break;
                    case Scope.Gray:
                        result = Not ? "Everything but Gray or Blocked" : "Only Gray";
                        break;
                    case Scope.Blue:
                        result = Not ? "Everything but Blue or Blocked" : "Only Blue";
                        break;
                    case Scope.Green:
                        result = Not ? "Everything but Green or Blocked" : "Only Green";
                        break;
                    case Scope.Yellow:
                        result = Not ? "Everything but Yellow or Blocked" : "Only Yellow";
                        break;
                    case Scope.Red:
                        result = Not ? "Everything but Red or Blocked" : "Only Red";
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
                return result;
            }
        }

        /// <summary>
        /// Mark kinds: All is stored and shown as "Block", and Clear stands for no mark. The colour
        /// names are also the marker names in the settings and the keys of _markImages.
        /// </summary>
        private enum Scope
        {
            All = 0, //Block
            Gray = 1,
            Blue = 2,
            Green = 3,
            Yellow = 4,
            Red = 5,
            Clear = 6
        }

        /// <summary>
        /// The static Changed handler is removed first, whatever disposing is, so the event no
        /// longer references this panel.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Threat.Changed -= ThreatOnChanged;
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the grid in the fill-docked top panel, a splitter that can collapse
        /// the bottom panel, and the bottom panel with the caption bar holding _label and the
        /// properties layout control. It also loads the image lists and names their images, the
        /// keys used by AddScope, CustomizeThreatsPanel and the editors.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ThreatsPanel));
            this._bottom = new DevComponents.DotNetBar.PanelEx();
            this._properties = new DevComponents.DotNetBar.Layout.LayoutControl();
            this._commandsBar = new DevComponents.DotNetBar.PanelEx();
            this._label = new DevComponents.DotNetBar.LabelX();
            this._splitter = new DevComponents.DotNetBar.ExpandableSplitter();
            this._top = new DevComponents.DotNetBar.PanelEx();
            this._topGrid = new DevComponents.DotNetBar.SuperGrid.SuperGridControl();
            this._contextMenuThreats = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._markImages = new System.Windows.Forms.ImageList(this.components);
            this._contextMenuThreatTypes = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._elementImages = new System.Windows.Forms.ImageList(this.components);
            this._priorityImages = new System.Windows.Forms.ImageList(this.components);
            this._bottom.SuspendLayout();
            this._commandsBar.SuspendLayout();
            this._top.SuspendLayout();
            this.SuspendLayout();
            // 
            // _bottom
            // 
            this._bottom.CanvasColor = System.Drawing.SystemColors.Control;
            this._bottom.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            this._bottom.Controls.Add(this._properties);
            this._bottom.Controls.Add(this._commandsBar);
            this._bottom.DisabledBackColor = System.Drawing.Color.Empty;
            this._bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._bottom.Location = new System.Drawing.Point(0, 144);
            this._bottom.Margin = new System.Windows.Forms.Padding(2);
            this._bottom.Name = "_bottom";
            this._bottom.Size = new System.Drawing.Size(1158, 450);
            this._bottom.Style.Alignment = System.Drawing.StringAlignment.Center;
            this._bottom.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this._bottom.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this._bottom.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this._bottom.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this._bottom.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this._bottom.Style.GradientAngle = 90;
            this._bottom.TabIndex = 2;
            this._bottom.Text = "Select a Threat to show its properties";
            // 
            // _properties
            // 
            this._properties.Dock = System.Windows.Forms.DockStyle.Fill;
            this._properties.Location = new System.Drawing.Point(0, 32);
            this._properties.Margin = new System.Windows.Forms.Padding(2);
            this._properties.Name = "_properties";
            this._properties.Size = new System.Drawing.Size(1158, 418);
            this._properties.TabIndex = 8;
            this._properties.Visible = false;
            // 
            // _commandsBar
            // 
            this._commandsBar.CanvasColor = System.Drawing.SystemColors.Control;
            this._commandsBar.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            this._commandsBar.Controls.Add(this._label);
            this._commandsBar.DisabledBackColor = System.Drawing.Color.Empty;
            this._commandsBar.Dock = System.Windows.Forms.DockStyle.Top;
            this._commandsBar.Location = new System.Drawing.Point(0, 0);
            this._commandsBar.Margin = new System.Windows.Forms.Padding(2);
            this._commandsBar.Name = "_commandsBar";
            this._commandsBar.Size = new System.Drawing.Size(1158, 32);
            this._commandsBar.Style.Alignment = System.Drawing.StringAlignment.Center;
            this._commandsBar.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this._commandsBar.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this._commandsBar.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this._commandsBar.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this._commandsBar.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this._commandsBar.Style.GradientAngle = 90;
            this._commandsBar.TabIndex = 0;
            // 
            // _label
            // 
            this._label.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // 
            // 
            this._label.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._label.Location = new System.Drawing.Point(12, 2);
            this._label.Margin = new System.Windows.Forms.Padding(2);
            this._label.Name = "_label";
            this._label.Size = new System.Drawing.Size(1132, 22);
            this._label.TabIndex = 3;
            // 
            // _splitter
            // 
            this._splitter.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(132)))), ((int)(((byte)(146)))), ((int)(((byte)(166)))));
            this._splitter.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this._splitter.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this._splitter.Cursor = System.Windows.Forms.Cursors.HSplit;
            this._splitter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._splitter.ExpandableControl = this._bottom;
            this._splitter.ExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(132)))), ((int)(((byte)(146)))), ((int)(((byte)(166)))));
            this._splitter.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this._splitter.ExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(66)))), ((int)(((byte)(100)))));
            this._splitter.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemTextNotEnabled;
            this._splitter.GripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(66)))), ((int)(((byte)(100)))));
            this._splitter.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemTextNotEnabled;
            this._splitter.GripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(251)))), ((int)(((byte)(255)))));
            this._splitter.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemBackground;
            this._splitter.HotBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(151)))), ((int)(((byte)(61)))));
            this._splitter.HotBackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(184)))), ((int)(((byte)(94)))));
            this._splitter.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this._splitter.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this._splitter.HotExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(132)))), ((int)(((byte)(146)))), ((int)(((byte)(166)))));
            this._splitter.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this._splitter.HotExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(66)))), ((int)(((byte)(100)))));
            this._splitter.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemTextNotEnabled;
            this._splitter.HotGripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(132)))), ((int)(((byte)(146)))), ((int)(((byte)(166)))));
            this._splitter.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this._splitter.HotGripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(251)))), ((int)(((byte)(255)))));
            this._splitter.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemBackground;
            this._splitter.Location = new System.Drawing.Point(0, 138);
            this._splitter.Margin = new System.Windows.Forms.Padding(2);
            this._splitter.Name = "_splitter";
            this._splitter.Size = new System.Drawing.Size(1158, 6);
            this._splitter.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
            this._splitter.TabIndex = 6;
            this._splitter.TabStop = false;
            // 
            // _top
            // 
            this._top.CanvasColor = System.Drawing.SystemColors.Control;
            this._top.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            this._top.Controls.Add(this._topGrid);
            this._top.DisabledBackColor = System.Drawing.Color.Empty;
            this._top.Dock = System.Windows.Forms.DockStyle.Fill;
            this._top.Location = new System.Drawing.Point(0, 0);
            this._top.Margin = new System.Windows.Forms.Padding(2);
            this._top.Name = "_top";
            this._top.Size = new System.Drawing.Size(1158, 138);
            this._top.Style.Alignment = System.Drawing.StringAlignment.Center;
            this._top.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this._top.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this._top.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this._top.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this._top.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this._top.Style.GradientAngle = 90;
            this._top.TabIndex = 7;
            // 
            // _topGrid
            // 
            this._topGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._topGrid.ExpandButtonType = DevComponents.DotNetBar.SuperGrid.ExpandButtonType.Glyph;
            // 
            // 
            // 
            this._topGrid.FilterExprColors.SysFunction = System.Drawing.Color.DarkRed;
            this._topGrid.LicenseKey = "<license-key>";
            this._topGrid.Location = new System.Drawing.Point(0, 0);
            this._topGrid.Margin = new System.Windows.Forms.Padding(2);
            this._topGrid.Name = "_topGrid";
            // 
            // 
            // 
            this._topGrid.PrimaryGrid.MultiSelect = false;
            this._topGrid.PrimaryGrid.SelectionGranularity = DevComponents.DotNetBar.SuperGrid.SelectionGranularity.Row;
            this._topGrid.Size = new System.Drawing.Size(1158, 138);
            this._topGrid.TabIndex = 0;
            this._topGrid.CellClick += new System.EventHandler<DevComponents.DotNetBar.SuperGrid.GridCellClickEventArgs>(this._topGrid_CellClick);
            this._topGrid.RowClick += new System.EventHandler<DevComponents.DotNetBar.SuperGrid.GridRowClickEventArgs>(this._topGrid_RowClick);
            this._topGrid.SelectionChanged += new System.EventHandler<DevComponents.DotNetBar.SuperGrid.GridEventArgs>(this._topGrid_SelectionChanged);
            // 
            // _contextMenuThreats
            // 
            this._contextMenuThreats.ImageScalingSize = new System.Drawing.Size(20, 20);
            this._contextMenuThreats.Name = "contextMenuStrip1";
            this._contextMenuThreats.Size = new System.Drawing.Size(67, 4);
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
            this._contextMenuThreatTypes.Size = new System.Drawing.Size(67, 4);
            // 
            // _elementImages
            // 
            this._elementImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_elementImages.ImageStream")));
            this._elementImages.TransparentColor = System.Drawing.Color.Transparent;
            this._elementImages.Images.SetKeyName(0, "StencilRectangle");
            this._elementImages.Images.SetKeyName(1, "StencilEllipse");
            this._elementImages.Images.SetKeyName(2, "StencilParallelLines");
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
            // ThreatsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this._top);
            this.Controls.Add(this._splitter);
            this.Controls.Add(this._bottom);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "ThreatsPanel";
            this.Size = new System.Drawing.Size(1158, 594);
            this._bottom.ResumeLayout(false);
            this._commandsBar.ResumeLayout(false);
            this._top.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private DevComponents.DotNetBar.PanelEx _bottom;
        private DevComponents.DotNetBar.PanelEx _commandsBar;
        private DevComponents.DotNetBar.ExpandableSplitter _splitter;
        private DevComponents.DotNetBar.PanelEx _top;
        private SuperGridControl _topGrid;
        /// <summary>
        /// Replaced by a new instance when Model is set to null, so a reference to it held
        /// elsewhere goes stale.
        /// </summary>
        private LayoutControl _properties;
        /// <summary>
        /// Its Tag holds the right-clicked threat row that DoMark acts on.
        /// </summary>
        private ContextMenuStrip _contextMenuThreats;
        private LabelX _label;
        private ImageList _markImages;
        private ContextMenuStrip _contextMenuThreatTypes;
        private ImageList _elementImages;
        private ImageList _priorityImages;
    }
}
