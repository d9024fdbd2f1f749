/*
 * Exercises the threat-model program end to end through its main window, one user task per test.
 * Most tests start from a window with the sample model open and the path of that model's file.
 * They act through menus, grid clicks, context menus and property editors, then check the model
 * behind the window, the grid rows and colours, the status-bar counters, the window title and
 * files on disk. Some state outlives a single window: the "Consent" registry value, settings saved
 * from the options dialog, and the shared ExceptionlessClient.Default with its SubmittingEvent
 * handlers and proxy. For that reason several tests reset this state or check it from a freshly
 * created window.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using DevComponents.DotNetBar.SuperGrid;
using Exceptionless;
using ThreatModeling.ThreatsManager.Model;
using ThreatModelingThreatsManager;
using ThreatModelingThreatsManager.Dialogs;
using Xunit;

namespace ThreatsManager.Tests
{
    /// <summary>
    /// One test a job of the program, driven through the main window as a user drives it.
    /// </summary>
    public class MainFormTests
    {
        /// <summary>
        /// Reaches the ThreatModel held by a window in its "_model" field, so a test can check the
        /// model itself and not only what the grid shows; after a close without saving it is
        /// expected to be null.
        /// </summary>
        private static ThreatModel Model(MainForm form) => Ui.Field<ThreatModel>(form, "_model");

        /// <summary>
        /// Deleting the value first makes every run behave like a first start; passing false to
        /// DeleteValue lets the delete succeed quietly when the value is already absent.
        /// </summary>
        [Fact]
        public void FirstStartAsksForConsentAndYesStoresIt()
        {
            Ui.Run(() =>
            {
                Application.UserAppDataRegistry.DeleteValue("Consent", false);
                Ui.Answer("Consent Required", DialogResult.Yes);
                var form = new MainForm();
                form.Show();
                Assert.True(form.Visible);
                // The answer Yes is expected to be stored as the text "True", read back with
                // ToString.
                Assert.Equal("True", Application.UserAppDataRegistry.GetValue("Consent")?.ToString());
                form.Dispose();
            });
        }

        /// <summary>
        /// Runs the program's own entry point instead of building a MainForm, because refusing
        /// consent has to end the whole program, not just hide one window.
        /// </summary>
        [Fact]
        public void ConsentRefusedClosesTheProgram()
        {
            Ui.Run(() =>
            {
                Application.UserAppDataRegistry.DeleteValue("Consent", false);
                Ui.Answer("Consent Required", DialogResult.No);
                // The program's Main returns: the program ends.
                typeof(MainForm).Assembly.EntryPoint.Invoke(null, null);
                // A refusal must not be stored, so the next start asks again.
                Assert.Null(Application.UserAppDataRegistry.GetValue("Consent"));
            });
        }

        /// <summary>
        /// The counters add up: 2 mitigated, 1 needing investigation, 1 not applicable and 2 not
        /// started give the total of 6.
        /// </summary>
        [Fact]
        public void OpenShowsTheThreatTypesWithTheirThreatsAndTheCounters()
        {
            Ui.WithSample((form, file) =>
            {
                Assert.Equal("Threats Manager - Sample", form.Text);
                var types = Ui.Grid(form).PrimaryGrid.Rows.OfType<GridRow>().ToList();
                Assert.Equal(new[] { "Spoofing the Client", "SQL Injection", "Elevation of Privilege", "Custom Threat" },
                    types.Select(x => x["Name"].Value));
                // Each threat type row holds its threats in a nested GridPanel at Rows[0]; the
                // first type, "Spoofing the Client", lists T1 then T2.
                Assert.Equal(new[] { "T1", "T2" }, ((GridPanel)types[0].Rows[0]).Rows.OfType<GridRow>().Select(x => x["Key"].Value));
                Assert.Equal(new[] { "6", "2", "1", "1", "2" }, new[] { "_numberTotalThreats", "_numberMitigatedThreats",
                    "_numberNeedInvestigation", "_numberNotApplicable", "_numberNotStarted" }.Select(x => Ui.Status(form, x)));
                // The value 50 fits mitigated plus not-applicable threats over the total: (2 + 1)
                // of 6 is 50 percent.
                Assert.Equal(50, Ui.Field<ToolStripProgressBar>(form, "_progress").Value);
                Assert.All(new[] { "_save", "_saveAs", "_close", "_options", "_markers", "_expandThreatTypes", "_collapseThreatTypes" },
                    x => Assert.True(Ui.Menu(form, x).Enabled));
            });
        }

        [Fact]
        public void ClickingAThreatShowsItsPropertiesAndATypeHidesThem()
        {
            Ui.WithSample((form, file) =>
            {
                Ui.Click(form, "T1");
                var label = Ui.Field<Control>(Ui.Panel(form), "_label");
                // The label text carries font markup around each name, so the comparison has to
                // match the markup exactly, not just the visible words.
                Assert.Equal("Threat <font color=\"Black\">\"Spoofing of Browser\"</font> on <font color=\"Black\">\"Request\"</font> " +
                             "from <font color=\"Black\">\"Browser\"</font> to <font color=\"Black\">\"Web App\"</font>.", label.Text);
                Assert.Equal("Not Started", Ui.Editor<ComboBox>(form, "Status").SelectedItem);
                Assert.Equal("Spoofing of Browser", Ui.Editor<RichTextBox>(form, "Title").Text);
                Assert.Equal("High", Ui.Editor<ComboBox>(form, "Priority").SelectedItem);
                // A null editor for "InteractionString" means that property is shown with no
                // editor for this threat.
                Assert.Null(Ui.Editor<Control>(form, "InteractionString"));
                Assert.True(Ui.Field<Control>(Ui.Panel(form), "_properties").Visible);

                // Selecting a threat type instead of a threat hides the properties panel, since a
                // type has no threat properties to edit.
                Ui.Click(form, "SQL Injection");
                Assert.False(Ui.Field<Control>(Ui.Panel(form), "_properties").Visible);
            });
        }

        [Fact]
        public void ChangingTheStateRecoloursAndCounts()
        {
            Ui.WithSample((form, file) =>
            {
                Ui.Click(form, "T1");
                // Setting SelectedItem is enough to change the threat: the model, the grid row,
                // the colours, the counters and the undo menu all follow from this one edit.
                Ui.Editor<ComboBox>(form, "Status").SelectedItem = "Mitigated";

                Assert.Equal(ThreatState.Mitigated, Model(form).GetThreat("T1").State);
                Assert.Equal("Mitigated", Ui.Row(form, "T1")["State"].Value);
                Assert.Equal(Color.LightGreen, Ui.Row(form, "T1").CellStyles.Default.Background.Color1);
                // T2 still needs investigation, so its type turns yellow.
                Assert.Equal(Color.LightYellow, Ui.Row(form, "Spoofing the Client").CellStyles.Default.Background.Color1);
                // T1 was "Not Started", so mitigating it moves one threat from not started (2 to
                // 1) into mitigated (2 to 3).
                Assert.Equal("3", Ui.Status(form, "_numberMitigatedThreats"));
                Assert.Equal("1", Ui.Status(form, "_numberNotStarted"));
                // With 4 of 6 threats mitigated or not applicable, the progress is 66.67 percent
                // and the expected 66 shows the fraction is dropped.
                Assert.Equal(66, Ui.Field<ToolStripProgressBar>(form, "_progress").Value);
                // The trailing asterisk in the title marks unsaved changes; the save tests check
                // that it goes away.
                Assert.Equal("Threats Manager - Sample*", form.Text);
                Assert.True(Ui.Menu(form, "_undo").Enabled);

                Ui.Click(form, "T2");
                Ui.Editor<ComboBox>(form, "Status").SelectedItem = "Not Applicable";
                Assert.Equal(Color.LightBlue, Ui.Row(form, "T2").CellStyles.Default.Background.Color1);
                // Once neither threat of the type is left to investigate, the type row turns green
                // like its mitigated threat.
                Assert.Equal(Color.LightGreen, Ui.Row(form, "Spoofing the Client").CellStyles.Default.Background.Color1);
            });
        }

        [Fact]
        public void EditingAPropertyChangesTheThreatAndThePriority()
        {
            Ui.WithSample((form, file) =>
            {
                Ui.Click(form, "T1");
                Ui.Editor<RichTextBox>(form, "Title").Text = "Spoofed browser";
                Assert.Equal("Spoofed browser", Model(form).GetThreat("T1").GetValue("Title"));
                Assert.Equal("Spoofed browser", Ui.Row(form, "T1")["Title"].Value);

                // The numbers fit a type taking the highest priority value among its threats: T1
                // is High (worth 4, as the options test confirms) and T2 is Low, so lowering T1 to
                // Low leaves 1.
                Assert.Equal(4, Model(form).GetPriorityForThreatTypeName("Spoofing the Client"));
                Ui.Editor<ComboBox>(form, "Priority").SelectedItem = "Low";
                Assert.Equal("Low", Model(form).GetThreat("T1").GetValue("Priority"));
                Assert.Equal(1, Model(form).GetPriorityForThreatTypeName("Spoofing the Client"));
            });
        }

        [Fact]
        public void InsertingNamesAndTheClipboardWorkOnTheFocusedText()
        {
            Ui.WithSample((form, file) =>
            {
                Ui.Click(form, "T3");
                var text = Ui.Editor<RichTextBox>(form, "StateInformation");
                // Focusing the editor and pumping the message queue lets the window notice which
                // text box has focus, which is what enables the insert menus.
                text.Focus();
                Application.DoEvents();
                Assert.True(Ui.Menu(form, "_insertFlowName").Enabled);
                // Placing the caret at the start makes each name go in before the existing text,
                // in the order source, target, flow.
                text.Select(0, 0);
                Ui.Menu(form, "_insertSourceName").PerformClick();
                Ui.Menu(form, "_insertTargetName").PerformClick();
                Ui.Menu(form, "_insertFlowName").PerformClick();
                // The result fits each inserted name being followed by a space: "Web App ",
                // "Database ", "Query " ahead of the text that was there.
                Assert.Equal("Web App Database Query Parameters are bound.", Model(form).GetThreat("T3").GetValue("StateInformation"));

                Ui.Menu(form, "_selectAll").PerformClick();
                Ui.Menu(form, "_cut").PerformClick();
                Assert.Equal("", text.Text);
                Assert.Equal("Web App Database Query Parameters are bound.", Clipboard.GetText());
                Ui.Menu(form, "_paste").PerformClick();
                // After the paste, the stored value ends with a space that the cut text did not
                // have, and the expected value keeps it.
                Assert.Equal("Web App Database Query Parameters are bound. ", Model(form).GetThreat("T3").GetValue("StateInformation"));
            });
        }

        [Fact]
        public void MarksAreShownSavedAndOpenedAgain()
        {
            Ui.WithSample((form, file) =>
            {
                // The marks go in through the row context menu, as a user sets them.
                Ui.ContextMenu(form, "T1", "Mark as Red");
                Ui.ContextMenu(form, "T5", "Mark as Block");
                Ui.ContextMenu(form, "T4", "Mark as Gray");
                Assert.Equal("Red", Ui.Row(form, "T1")["Mark"].Value);
                Ui.Click(form, "T4");
                Ui.Menu(form, "_clearMarkers").PerformClick();
                // After Clear Markers, the grid holds DBNull for the cleared mark, not null or an
                // empty string.
                Assert.Equal(DBNull.Value, Ui.Row(form, "T4")["Mark"].Value);
                Ui.Field<OptionsInfo>(form, "_settings").SmartBackup = false;
                // SmartBackup is turned off before this save, so the file checked below is the one
                // written next to the model itself.
                Ui.Menu(form, "_save").PerformClick();

                // Marks are kept in a companion file with the same name and a .tmc7 extension, one
                // tab-separated "key, mark" line per marked threat; T4 was cleared, so only T1 and
                // T5 appear.
                Assert.Equal(new[] { "T1\tRed", "T5\tBlock" }, File.ReadAllLines(Path.ChangeExtension(file, ".tmc7")));
                var reopened = Ui.Open(file);
                Assert.Equal("Red", Ui.Row(reopened, "T1")["Mark"].Value);
                // Clear All Markers removes every mark, so T5 loses its Block mark even though it
                // is not selected; the model then holds null, not an empty string.
                Ui.Menu(reopened, "_clearAllMarkers").PerformClick();
                Assert.Null(Model(reopened).GetThreat("T5").Mark);
                Ui.Close(reopened);
            });
        }

        [Fact]
        public void ApplyToCopiesStateAndPropertiesWithTheNamesReplaced()
        {
            Ui.WithSample((form, file) =>
            {
                var model = Model(form);
                Ui.Click(form, "T1");
                Ui.Editor<ComboBox>(form, "Status").SelectedItem = "Mitigated";
                // Copies T1's state and properties to the other threats of its type. T2's names
                // replace T1's, so "Spoofing of Browser" becomes "Spoofing of Admin Console", and
                // T1's High priority is carried over.
                Ui.ContextMenu(form, "T1", "Apply to Everything but Blocked");

                var t2 = model.GetThreat("T2");
                Assert.Equal(ThreatState.Mitigated, t2.State);
                Assert.Equal("Admin Console may be spoofed by an attacker to reach Admin Service.", t2.GetValue("UserThreatDescription"));
                Assert.Equal("High", t2.GetValue("Priority"));
                Assert.Equal("Spoofing of Admin Console", t2.GetValue("Title"));
                Assert.Equal("Mitigated", Ui.Row(form, "T2")["State"].Value);

                // A single undo reverts the whole apply on T2, both state and priority. T1's own
                // status change is a separate undo step, so T1 stays mitigated.
                Ui.Menu(form, "_undo").PerformClick();
                Assert.Equal(ThreatState.NeedsInvestigation, t2.State);
                Assert.Equal("Low", t2.GetValue("Priority"));
                Assert.Equal(ThreatState.Mitigated, model.GetThreat("T1").State);
            });
        }

        [Fact]
        public void ApplyToSkipsRowsOutsideTheScopeAndBlockedOnes()
        {
            Ui.WithSample((form, file) =>
            {
                var t2 = Model(form).GetThreat("T2");
                // Marking T2 gray puts it outside "Only Red" and "Only not Marked", so both
                // applies must leave it unchanged.
                Ui.ContextMenu(form, "T2", "Mark as Gray");
                Ui.ContextMenu(form, "T1", "Apply to Only Red");
                Ui.ContextMenu(form, "T1", "Apply to Only not Marked");
                Assert.Equal(ThreatState.NeedsInvestigation, t2.State);
                Ui.ContextMenu(form, "T1", "Apply to Everything but Red or Blocked");
                Assert.Equal(ThreatState.AutoGenerated, t2.State);

                // Once T2 is blocked, it must ignore even a state change made on T1.
                Ui.ContextMenu(form, "T2", "Mark as Block");
                Ui.Click(form, "T1");
                Ui.Editor<ComboBox>(form, "Status").SelectedItem = "Mitigated";
                Ui.ContextMenu(form, "T1", "Apply to Everything but Blocked");
                Assert.Equal(ThreatState.AutoGenerated, t2.State);
            });
        }

        [Fact]
        public void SmartCopyReplacesNamesExactlyOnlyWithStrictChecking()
        {
            Ui.WithSample((form, file) =>
            {
                var settings = Ui.Field<OptionsInfo>(form, "_settings");
                var t4 = Model(form).GetThreat("T4");
                // The title is set directly in the model, in lower case, to see how names are
                // matched when they differ in case from the element names.
                Model(form).GetThreat("T3").SetValue("Title", "web app to database", null, null, null);
                Ui.ContextMenu(form, "T3", "Apply to Everything but Blocked");
                Assert.Equal("Browser builds the Request for Web App.\r\nParameters are bound.", t4.GetValue("UserThreatDescription"));
                // Without strict checking, names match regardless of case. "web app" becomes T4's
                // source "Browser" and "database" becomes its target "Web App", giving "Browser to
                // Web App".
                Assert.Equal("Browser to Web App", t4.GetValue("Title"));

                settings.StrictChecking = true;
                Ui.ContextMenu(form, "T3", "Apply to Everything but Blocked");
                // With strict checking, the lower-case names no longer match "Web App" and
                // "Database", so the title is copied unchanged.
                Assert.Equal("web app to database", t4.GetValue("Title"));

                settings.SmartCopy = false;
                Ui.ContextMenu(form, "T3", "Apply to Everything but Blocked");
                // With SmartCopy off, no names are replaced and T3's description arrives word for
                // word, still naming Web App, Query and Database.
                Assert.Equal("Web App builds the Query for Database.\r\nParameters are bound.", t4.GetValue("UserThreatDescription"));
            });
        }

        [Fact]
        public void SetThreatAsModifiedStampsTheSelectedThreat()
        {
            Ui.WithSample((form, file) =>
            {
                // ChangedBy is taken from the UserName in the settings.
                Ui.Field<OptionsInfo>(form, "_settings").UserName = "dave";
                Ui.Click(form, "T2");
                Ui.Menu(form, "_setThreatAsModified").PerformClick();
                var threat = Model(form).GetThreat("T2");
                Assert.Equal("dave", threat.ChangedBy);
                // ModifiedAt only has to fall within the last minute, which lets the test pass
                // whatever the clock reads.
                Assert.True(threat.ModifiedAt > DateTime.Now.AddMinutes(-1));
                Assert.Equal("dave", Ui.Row(form, "T2")["ChangedBy"].Value);
                // Only the selected threat is stamped; T1 keeps a null ChangedBy.
                Assert.Null(Model(form).GetThreat("T1").ChangedBy);
            });
        }

        [Fact]
        public void UndoReversesTheLastChangeInTheModelAndTheGrid()
        {
            Ui.WithSample((form, file) =>
            {
                Ui.Click(form, "T1");
                Ui.Editor<RichTextBox>(form, "Title").Text = "Changed";
                Ui.Menu(form, "_undo").PerformClick();
                // The undo must reach the model, the grid row and the open editor alike, otherwise
                // the editor would show a value that is no longer stored.
                Assert.Equal("Spoofing of Browser", Model(form).GetThreat("T1").GetValue("Title"));
                Assert.Equal("Spoofing of Browser", Ui.Row(form, "T1")["Title"].Value);
                Assert.Equal("Spoofing of Browser", Ui.Editor<RichTextBox>(form, "Title").Text);
                Assert.True(Ui.AlertShown("Change of Title successfully undone."));
                // After one edit and one undo nothing is left to undo, so the menu item turns off.
                Assert.False(Ui.Menu(form, "_undo").Enabled);
            });
        }

        [Fact]
        public void SaveKeepsTheNewestBackupsAndTheirCompanions()
        {
            Ui.WithSample((form, file) =>
            {
                var folder = Path.GetDirectoryName(file);
                // The stamps sort as text in date order, so ordering the file names puts the
                // oldest backup first.
                foreach (var stamp in new[] { "20200101000000", "20210101000000" })
                {
                    File.Copy(file, Path.Combine(folder, $"Sample_{stamp}.tm7"));
                    File.WriteAllText(Path.Combine(folder, $"Sample_{stamp}.tmc7"), "");
                }
                Ui.Menu(form, "_save").PerformClick();
                // A save with no pending change does nothing but report that the document has not
                // changed.
                Assert.True(Ui.AlertShown("Document has not changed."));

                // With at most two versions kept, the new backup pushes out the oldest one,
                // Sample_20200101000000, together with its .tmc7 companion.
                Ui.Field<OptionsInfo>(form, "_settings").MaxVersions = 2;
                Ui.Click(form, "T5");
                Ui.Editor<ComboBox>(form, "Status").SelectedItem = "Mitigated";
                Ui.Menu(form, "_save").PerformClick();
                var saved = Directory.GetFiles(folder, "Sample_*.tm7").Select(Path.GetFileName).OrderBy(x => x).ToArray();
                Assert.Equal(2, saved.Length);
                Assert.Equal("Sample_20210101000000.tm7", saved[0]);
                Assert.False(File.Exists(Path.Combine(folder, "Sample_20200101000000.tmc7")));
                // The newest backup sorts last and is the file named in the save message; reading
                // it back shows the mitigated state of T5 was written.
                Assert.True(Ui.AlertShown($"File '{saved[1]}' saved successfully."));
                Assert.Equal(ThreatState.Mitigated, new ThreatModel(Path.Combine(folder, saved[1])).GetThreat("T5").State);
                Assert.Equal("Threats Manager - Sample", form.Text);

                var copy = Path.Combine(folder, "Copy.tm7");
                Ui.Field<SaveFileDialog>(form, "_saveDialog").FileName = copy;
                Ui.WhenShown(x => x.Text == "Save Threat Model As...", dialog =>
                    Ui.All(dialog).OfType<Button>().First(x => x.Text.Replace("&", "") == "Save").PerformClick());
                Ui.Menu(form, "_saveAs").PerformClick();
                // After Save As, the window works on the copy, so the title takes the new file's
                // name.
                Assert.Equal("Threats Manager - Copy", form.Text);
                Assert.Equal(ThreatState.Mitigated, new ThreatModel(copy).GetThreat("T5").State);
            });
        }

        [Fact]
        public void CloseWithChangesAsksAndCancelKeepsTheModel()
        {
            Ui.WithSample((form, file) =>
            {
                Ui.Click(form, "T1");
                Ui.Editor<ComboBox>(form, "Status").SelectedItem = "Mitigated";
                // Cancel on the save prompt must stop the close and keep the model.
                Ui.Answer("Save before closing", DialogResult.Cancel);
                Ui.Menu(form, "_close").PerformClick();
                Assert.NotNull(Model(form));

                Ui.Answer("Save before closing", DialogResult.No);
                Ui.Menu(form, "_close").PerformClick();
                // After No, the model is dropped unsaved and the window returns to its empty
                // state.
                Assert.Null(Model(form));
                Assert.Empty(Ui.Grid(form).PrimaryGrid.Rows);
                // No entry left in the grid's "_lines" may still point at a row.
                Assert.DoesNotContain(Ui.Field<IEnumerable>(Ui.Grid(form), "_lines").Cast<object>(), x => Ui.Field<GridRow>(x, "Row") != null);
                Assert.Equal("Threats Manager", form.Text);
                Assert.False(Ui.Menu(form, "_save").Enabled);
                // Opening a missing file reports failure as false instead of throwing.
                Assert.False((bool)Ui.Call(form, "OpenFile", Path.Combine(Path.GetTempPath(), "missing.tm7")));

                Ui.Call(form, "OpenFile", Ui.CopySample());
                Ui.Menu(form, "_expandThreatTypes").PerformClick();
                Ui.Click(form, "T1");
                Ui.Editor<ComboBox>(form, "Status").SelectedItem = "Mitigated";
                // Closing the window itself asks "Save before exiting", unlike closing the model,
                // and Cancel keeps the window open.
                Ui.Answer("Save before exiting", DialogResult.Cancel);
                form.Close();
                Assert.True(form.Visible);
            });
        }

        [Fact]
        public void OptionsOkSavesTheSettingsAndCancelChangesNothing()
        {
            Ui.WithSample((form, file) =>
            {
                // The reaction to the options dialog is registered before the menu is clicked,
                // since the dialog must be answered while it is open.
                Ui.WhenShown(x => x is OptionsForm, options =>
                {
                    ((CheckBox)Ui.Find(options, "_smartCopy")).Checked = false;
                    ((NumericUpDown)Ui.Find(options, "_maxVersions")).Value = 5;
                    ((TextBox)Ui.Find(options, "_userName")).Text = "erin";
                    ((CheckedListBox)Ui.Find(options, "_properties")).SetItemChecked(0, false);
                    ((OptionsForm)options).AcceptButton.PerformClick();
                });
                Ui.Menu(form, "_options").PerformClick();
                Ui.WhenShown(x => x is OptionsForm, options =>
                {
                    ((CheckBox)Ui.Find(options, "_smartCopy")).Checked = true;
                    ((OptionsForm)options).CancelButton.PerformClick();
                });
                Ui.Menu(form, "_options").PerformClick();

                // A new OptionsInfo built from the model's properties shows whether the accepted
                // values were stored. The later Cancel must not have put SmartCopy back to true.
                var settings = new OptionsInfo(Model(form).Properties, new[] { "Gray" });
                Assert.False(settings.SmartCopy);
                Assert.Equal(5, settings.MaxVersions);
                Assert.Equal("erin", settings.UserName);
                Assert.False(settings.Properties.Single(x => x.Name == "Title").Enabled);
                Assert.False(Ui.Field<OptionsInfo>(form, "_settings").SmartCopy);

                // The dialog's copy of the settings shares nothing with the window's.
                var copy = (OptionsInfo)Ui.Field<OptionsInfo>(form, "_settings").Clone();
                // Changes made to the clone must not reach the window's settings; the checks below
                // read the window's settings again for that reason.
                copy.SetProperty("UserThreatDescription", false);
                copy.SetMarker("Gray", false);
                copy.SetPriorityValue("High", 1);
                settings = Ui.Field<OptionsInfo>(form, "_settings");
                Assert.True(settings.Properties.Single(x => x.Name == "UserThreatDescription").Enabled);
                Assert.Contains(settings.Markers, x => x.Name == "Gray");
                // High keeps its value 4 in the window's settings even though the clone set it to
                // 1.
                Assert.Equal(4, settings.Priority.PriorityValues.OfType<PriorityValueProperty>().Single(x => x.Name == "High").Value);
            });
        }

        [Fact]
        public void MarkerColoursChooseTheMarksOfferedAndAreKept()
        {
            Ui.WithSample((form, file) =>
            {
                // Switching the red marker off removes "Mark as Red" from the threats context
                // menu, while other colours stay on offer.
                Ui.Menu(form, "_redMarker").PerformClick();
                var menu = Ui.Field<ContextMenuStrip>(Ui.Panel(form), "_contextMenuThreats");
                Assert.DoesNotContain(menu.Items.Cast<ToolStripItem>(), x => x.Text == "Mark as Red");
                Assert.Contains(menu.Items.Cast<ToolStripItem>(), x => x.Text == "Mark as Gray");

                // A second window reading the same file shows whether the marker choice outlives
                // the window that made it.
                var restarted = new MainForm();
                restarted.Show();
                Ui.Call(restarted, "OpenFile", file);
                Assert.False(Ui.Menu(restarted, "_redMarker").Checked);
                Assert.True(Ui.Menu(restarted, "_blueMarker").Checked);
                Ui.Close(restarted);
            });
        }

        [Fact]
        public void PrioritiesFollowTheNumbersSetInOptions()
        {
            Ui.WithSample((form, file) =>
            {
                Assert.Equal(4, Model(form).GetPriorityForThreatTypeName("Spoofing the Client"));
                Assert.Equal(2, Model(form).GetPriorityForThreatTypeName("SQL Injection"));
                // A type whose threats give no priority value scores 0.
                Assert.Equal(0, Model(form).GetPriorityForThreatTypeName("Elevation of Privilege"));
                Ui.WhenShown(x => x is OptionsForm, options =>
                {
                    ((NumericUpDown)Ui.Find(options, "Medium")).Value = 7;
                    ((OptionsForm)options).AcceptButton.PerformClick();
                });
                Ui.Menu(form, "_options").PerformClick();
                Assert.Equal(7, Model(form).GetPriorityForThreatTypeName("SQL Injection"));
            });
        }

        [Fact]
        public void SelectAllThreatsSelectsTheActiveTypeAndCollapseHidesThem()
        {
            Ui.WithSample((form, file) =>
            {
                Ui.Click(form, "T3");
                Ui.Menu(form, "_selectAllThreats").PerformClick();
                // Select All Threats selects only the threats of the type that holds the active
                // row, here T3 and T4 of SQL Injection.
                Assert.Equal(new[] { "T3", "T4" }, Ui.Grid(form).ActiveGrid.SelectedRows.Select(x => x["Key"].Value));
                Ui.ContextMenu(form, "T3", "Mark as Green");
                // A mark given through the context menu reaches every selected threat, so T4 turns
                // green as well as T3.
                Assert.Equal("Green", Model(form).GetThreat("T4").Mark);

                Ui.Menu(form, "_collapseThreatTypes").PerformClick();
                // Collapsed types hide their threats, so T3 can no longer be clicked and the
                // attempt throws InvalidOperationException.
                Assert.Throws<InvalidOperationException>(() => Ui.Click(form, "T3"));
                Ui.Menu(form, "_expandThreatTypes").PerformClick();
                Ui.Click(form, "T3");
            });
        }

        [Fact]
        public void AboutShowsTheProgramsNameAndVersion()
        {
            Ui.WithSample((form, file) =>
            {
                string text = null;
                Ui.WhenShown(x => x is AboutBox, about =>
                {
                    text = string.Join("|", new[] { "_product", "_version", "_copyright" }.Select(x => Ui.Find(about, x).Text));
                    about.Close();
                });
                Ui.Menu(form, "_about").PerformClick();
                Assert.Equal("Threats Manager|Version 1.0.0.0|Copyright © the Threats Manager authors", text);
            });
        }

        [Fact]
        public void AnUnhandledErrorShowsTheCrashReportAndSendLetsItGo()
        {
            // Setting the event's backing field to null removes every SubmittingEvent handler
            // added by earlier windows, so only the window opened next can answer the report.
            Ui.Run(() =>
            {
                // Earlier windows of this test run registered too; only this one's handler stays.
                typeof(ExceptionlessClient).GetField("SubmittingEvent", System.Reflection.BindingFlags.Instance |
                    System.Reflection.BindingFlags.NonPublic).SetValue(ExceptionlessClient.Default, null);
                var form = Ui.Open(Ui.CopySample());
                var errors = new StringWriter();
                var standardError = Console.Error;
                // Reports that are not cancelled go to standard error, so it is captured here and
                // restored in the finally block even if a dialog or assertion fails.
                Console.SetError(errors);
                try
                {
                    Ui.WhenShown(x => x is CrashReportForm, report => ((CrashReportForm)report).CancelButton.PerformClick());
                    // Application.OnThreadException raises Application.ThreadException, which the
                    // client hooks in Register; Submit then offers the report to SubmittingEvent.
                    // Cancel on the crash report form is expected to cancel it, so nothing is
                    // written.
                    Application.OnThreadException(new InvalidOperationException("dropped"));
                    Ui.WhenShown(x => x is CrashReportForm, report => ((CrashReportForm)report).AcceptButton.PerformClick());
                    // The send button leaves the report uncancelled, so Submit writes its line
                    // with the type's full name and the message:
                    // "System.InvalidOperationException: boom".
                    Application.OnThreadException(new InvalidOperationException("boom"));
                }
                finally
                {
                    Console.SetError(standardError);
                }
                Assert.DoesNotContain("dropped", errors.ToString());
                Assert.Contains("System.InvalidOperationException: boom", errors.ToString());
                Ui.Close(form);
            });
        }

        [Fact]
        public void TheTelemetryProxyFollowsTheSettings()
        {
            Ui.WithSample((form, file) =>
            {
                // The shared client starts with no proxy, so a proxy found afterwards can only
                // have come from the accepted options.
                Assert.Null(ExceptionlessClient.Default.Configuration.Proxy);
                Ui.WhenShown(x => x is OptionsForm, options =>
                {
                    ((TextBox)Ui.Find(options, "_proxy")).Text = "proxy.local";
                    ((NumericUpDown)Ui.Find(options, "_port")).Value = 3128;
                    ((OptionsForm)options).AcceptButton.PerformClick();
                });
                Ui.Menu(form, "_options").PerformClick();
                var proxy = (WebProxy)ExceptionlessClient.Default.Configuration.Proxy;
                Assert.Equal(new Uri("http://proxy.local:3128"), proxy.Address);
            });
        }
    }
}
