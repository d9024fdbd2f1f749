/*
 * Checks that settings built from a copy of the sample model's properties and a fixed marker list
 * survive saving and reloading, and that saving one group of settings leaves the others intact. It
 * also checks that a newer version's first run takes over an older version's user.config, and that
 * the completeness bar follows the chosen method and threshold. Each test first calls
 * Ui.FreshSettings, which points the per-user configuration at a new empty folder, so every stored
 * value comes from the test itself. The migration test runs the real program twice in a process of
 * its own and reads the user.config it writes.
 */
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using ThreatModeling.ThreatsManager.Model;
using ThreatModelingThreatsManager;
using Xunit;

namespace ThreatsManager.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Marker names handed to every OptionsInfo. The round trip expects that disabling "Blue"
        /// drops it from Markers while the remaining names keep this order.
        /// </summary>
        private static readonly string[] MarkerNames = { "Gray", "Blue", "Green", "Yellow", "Red" };

        /// <summary>
        /// Each call builds a new OptionsInfo over a new copy of the sample, so values read after
        /// Save come from what was stored, not from the same object.
        /// </summary>
        private static OptionsInfo Load()
        {
            return new OptionsInfo(new ThreatModel(Ui.CopySample()).Properties, MarkerNames);
        }

        [Fact]
        public void SaveThenLoadKeepsEverySetting()
        {
            Ui.FreshSettings();
            // The defaults checked here differ from the values set below, so the later asserts on
            // SmartCopy, CompletenessMethod and the "High" priority show that a change was stored.
            var settings = Load();
            Assert.True(settings.SmartCopy);
            Assert.Equal(CompletenessMethod.MitigatedAndNotApplicable, settings.CompletenessMethod);
            Assert.Equal(4, settings.Priority.PriorityValues.OfType<PriorityValueProperty>().First(x => x.Name == "High").Value);
            Assert.DoesNotContain(settings.Properties, x => x.Name == "InteractionString");

            settings.SmartCopy = false;
            settings.StrictChecking = true;
            settings.SmartBackup = false;
            settings.MaxVersions = 7;
            settings.CompletenessMethod = CompletenessMethod.OnlyMitigated;
            settings.CompletenessThreshold = 60;
            settings.SetProperty("Title", false);
            settings.SetMarker("Blue", false);
            settings.SetPriorityValue("High", 9);
            settings.UserName = "alice";
            settings.Proxy = "proxy.local";
            settings.Port = 3128;
            settings.Save();

            var loaded = Load();
            Assert.False(loaded.SmartCopy);
            Assert.True(loaded.StrictChecking);
            Assert.False(loaded.SmartBackup);
            Assert.Equal(7, loaded.MaxVersions);
            Assert.Equal(CompletenessMethod.OnlyMitigated, loaded.CompletenessMethod);
            Assert.Equal(60, loaded.CompletenessThreshold);
            Assert.False(loaded.Properties.Single(x => x.Name == "Title").Enabled);
            // A property left untouched must come back still enabled.
            Assert.True(loaded.Properties.Single(x => x.Name == "UserThreatDescription").Enabled);
            // Markers lists only the enabled ones, so "Blue" is absent and the other four keep
            // their order.
            Assert.Equal(new[] { "Gray", "Green", "Yellow", "Red" }, loaded.Markers.Select(x => x.Name));
            Assert.Equal(9, loaded.Priority.PriorityValues.OfType<PriorityValueProperty>().First(x => x.Name == "High").Value);
            Assert.Equal("alice", loaded.UserName);
            Assert.Equal("proxy.local", loaded.Proxy);
            Assert.Equal(3128, loaded.Port);
        }

        [Fact]
        public void SavingOneGroupKeepsTheOthers()
        {
            Ui.FreshSettings();
            var settings = Load();
            settings.SetProperty("Title", false);
            settings.SetPriorityValue("High", 7);
            settings.UserName = "alice";
            settings.Save();

            // The second Save comes from a fresh load that changes only a marker, and it must not
            // overwrite the properties, priority and user name stored by the first Save.
            settings = Load();
            settings.SetMarker("Yellow", false);
            settings.Save();

            var loaded = Load();
            Assert.False(loaded.Properties.Single(x => x.Name == "Title").Enabled);
            Assert.Equal(7, loaded.Priority.PriorityValues.OfType<PriorityValueProperty>().First(x => x.Name == "High").Value);
            Assert.Equal("alice", loaded.UserName);
            Assert.DoesNotContain(loaded.Markers, x => x.Name == "Yellow");
        }

        [Fact]
        public void FirstStartOfANewVersionTakesOverTheOlderUserConfig()
        {
            // The program's own first start shows where this platform keeps its settings; the
            // older version's folder goes beside that version's folder, which is then removed.
            var folder = Ui.FreshSettings();
            var model = Ui.CopySample();
            string current = null;
            // Waits for the first run to write a user.config anywhere under the empty settings
            // folder, and captures its path in current. If more than one such file exists,
            // SingleOrDefault throws.
            Ui.RunProgram(model, () => Directory.Exists(folder) &&
                (current = Directory.GetFiles(folder, "user.config", SearchOption.AllDirectories).SingleOrDefault()) != null);
            var version = Path.GetDirectoryName(current);
            var old = Path.Combine(Path.GetDirectoryName(version), "0.9.0.0", "user.config");
            Directory.CreateDirectory(Path.GetDirectoryName(old));
            File.WriteAllText(old, "<configuration><threatsManager updated=\"True\" smartCopy=\"False\" strictChecking=\"True\" " +
                "completenessThreshold=\"80\" completenessMethod=\"AllButNotStarted\" smartBackup=\"False\" maxVersions=\"3\" " +
                "userName=\"carol\" proxy=\"proxy.local\" port=\"8080\"><properties><add name=\"Title\" enabled=\"False\" /></properties>" +
                "<markers><add name=\"Red\" enabled=\"False\" /></markers><priority name=\"Priority\" label=\"Priority\"><values>" +
                "<add name=\"High\" value=\"9\" /><add name=\"Medium\" value=\"5\" /></values></priority></threatsManager></configuration>");
            // With the current version's folder gone, the next start has no user.config of its own
            // and must look at older versions.
            Directory.Delete(version, true);
            // A newer version folder that holds no user.config is passed over.
            Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(version), "0.9.5.0"));

            // What the program wrote once it had taken the older values over (it may write again).
            string text = null;
            // The check waits for both carol's name and the closing tag, so the captured text is a
            // complete file rather than one caught mid-write.
            Ui.RunProgram(model, () => File.Exists(current) && (text = File.ReadAllText(current)).Contains("userName=\"carol\"") &&
                text.EndsWith("</configuration>"));
            // The written file is parsed directly with XmlSerializer into UserConfig, not through
            // OptionsInfo.
            var settings = ((UserConfig)new XmlSerializer(typeof(UserConfig)).Deserialize(new StringReader(text))).ThreatsManagerConfig;
            Assert.False(settings.SmartCopy);
            Assert.True(settings.StrictChecking);
            Assert.Equal(80, settings.CompletenessThreshold);
            Assert.Equal(CompletenessMethod.AllButNotStarted, settings.CompletenessMethod);
            Assert.False(settings.SmartBackup);
            Assert.Equal(3, settings.MaxVersions);
            Assert.Equal("proxy.local", settings.Proxy);
            Assert.Equal(8080, settings.Port);
            Assert.False(settings.Properties.Single(x => x.Name == "Title").Enabled);
            Assert.False(settings.Markers.Single(x => x.Name == "Red").Enabled);
            // Priority values must come back in their stored order with their stored numbers.
            Assert.Equal(new[] { "High=9", "Medium=5" }, settings.Priority.Values.Select(x => x.Name + "=" + x.Value));
        }

        [Fact]
        public void CompletenessFollowsTheMethodAndTheThreshold()
        {
            Ui.WithSample((form, file) =>
            {
                // The form's private fields are read by reflection to reach the settings and the
                // status bar items.
                var settings = Ui.Field<OptionsInfo>(form, "_settings");
                var progress = Ui.Field<System.Windows.Forms.ToolStripProgressBar>(form, "_progress");
                var target = Ui.Field<System.Windows.Forms.ToolStripStatusLabel>(form, "_target");
                // The sample: 6 threats, 2 mitigated, 1 not applicable, 1 needing investigation.
                Assert.Equal(50, progress.Value);
                Assert.False(target.Visible);
                // With 3 of 6 threats counted the bar reads 50, and a threshold of exactly 50
                // shows the target, so reaching the threshold counts.
                settings.CompletenessThreshold = 50;
                Ui.Call(form, "CalculateCompleteness");
                Assert.True(target.Visible);
                settings.CompletenessMethod = CompletenessMethod.AllButNotStarted;
                Ui.Call(form, "CalculateCompleteness");
                // Counting everything except not-started threats gives 2 + 1 + 1 = 4 of 6. That is
                // 66.7, and the bar shows 66, so the value is truncated.
                Assert.Equal(66, progress.Value);
                settings.CompletenessMethod = CompletenessMethod.OnlyMitigated;
                Ui.Call(form, "CalculateCompleteness");
                // Only the 2 mitigated threats count: 2 of 6 gives 33, which is below the
                // threshold of 50, so the target is hidden again.
                Assert.Equal(33, progress.Value);
                Assert.False(target.Visible);
            });
        }
    }
}
