using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using DevComponents.DotNetBar.SuperGrid;
using Microsoft.Win32;
using ThreatModelingThreatsManager;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ThreatsManager.Tests
{
    /// <summary>
    /// Helpers shared by the tests: the sample model, fresh settings, and driving the main window
    /// as a user would (menus, grid clicks, dialogs).
    /// </summary>
    internal static class Ui
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// A copy of the sample model in a folder of its own.
        /// </summary>
        public static string CopySample([CallerMemberName] string name = null)
        {
            var folder = Path.Combine(Path.GetTempPath(), "ThreatsManagerTests", name + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var file = Path.Combine(folder, "Sample.tm7");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sample.tm7"), file);
            return file;
        }

        /// <summary>
        /// Points the per-user configuration at an empty folder and returns it.
        /// </summary>
        public static string FreshSettings()
        {
            var folder = Path.Combine(Path.GetTempPath(), "ThreatsManagerTests", Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);
            return folder;
        }

        /// <summary>
        /// Runs the test on a thread of its own, as the program's UI thread.
        /// </summary>
        public static void Run(Action test)
        {
            Exception failure = null;
            var thread = new Thread(() =>
            {
                try
                {
                    test();
                }
                catch (Exception e)
                {
                    failure = e;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null)
                throw new Exception(failure.Message, failure);
        }

        /// <summary>
        /// Runs the test on the main window with a copy of the sample model open.
        /// </summary>
        public static void WithSample(Action<MainForm, string> test)
        {
            Run(() =>
            {
                var file = CopySample();
                var form = Open(file);
                test(form, file);
                Close(form);
            });
        }

        /// <summary>
        /// Starts the main window behind an earlier consent, as a user's Yes left it, and opens the
        /// model with all threat types expanded.
        /// </summary>
        public static MainForm Open(string file)
        {
            FreshSettings();
            Application.UserAppDataRegistry.SetValue("Consent", true);
            var form = new MainForm();
            form.Show();
            Call(form, "OpenFile", file);
            Menu(form, "_expandThreatTypes").PerformClick();
            return form;
        }

        /// <summary>
        /// Starts the program in a process of its own on the model, as the README does, behind an
        /// earlier consent, and ends it once the condition holds (within a minute).
        /// </summary>
        public static void RunProgram(string file, Func<bool> done)
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ThreatModelingThreatsManager.exe");
            var info = FileVersionInfo.GetVersionInfo(exe);
            using (var key = Registry.CurrentUser.CreateSubKey($@"Software\{info.CompanyName}\{info.ProductName}\{info.ProductVersion}"))
                key.SetValue("Consent", true);
            using (var program = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" \"{file}\"") { UseShellExecute = false }))
            {
                var held = SpinWait.SpinUntil(done, TimeSpan.FromMinutes(1));
                program.Kill();
                program.WaitForExit();
                Assert.True(held);
            }
        }

        public static void Close(MainForm form)
        {
            Panel(form).Model = null;
            form.Dispose();
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Members).GetValue(owner);
        }

        public static object Call(object owner, string name, params object[] arguments)
        {
            for (var type = owner.GetType(); type != null; type = type.BaseType)
            {
                var method = type.GetMethod(name, Members | BindingFlags.DeclaredOnly);
                if (method != null)
                    return method.Invoke(owner, arguments);
            }
            throw new MissingMethodException(name);
        }

        public static ToolStripMenuItem Menu(MainForm form, string name)
        {
            return form.MainMenuStrip.Items.OfType<ToolStripMenuItem>().SelectMany(x => x.DropDownItems.OfType<ToolStripMenuItem>())
                .SelectMany(x => new[] { x }.Concat(x.DropDownItems.OfType<ToolStripMenuItem>())).Single(x => x.Name == name);
        }

        public static ThreatsPanel Panel(MainForm form)
        {
            return Field<ThreatsPanel>(form, "_threatsPanel");
        }

        public static SuperGridControl Grid(MainForm form)
        {
            return Field<SuperGridControl>(Panel(form), "_topGrid");
        }

        public static T Editor<T>(MainForm form, string name) where T : Control
        {
            return (T)Field<Control>(Panel(form), "_properties").Controls[name];
        }

        public static string Status(MainForm form, string counter)
        {
            return Field<ToolStripStatusLabel>(form, counter).Text;
        }

        /// <summary>
        /// The row of the threat with that key, or of the threat type with that name.
        /// </summary>
        public static GridRow Row(MainForm form, string keyOrTypeName)
        {
            var types = Grid(form).PrimaryGrid.Rows.OfType<GridRow>().ToList();
            return types.FirstOrDefault(x => (string)x["Name"].Value == keyOrTypeName) ?? types
                .SelectMany(x => ((GridPanel)x.Rows[0]).Rows.OfType<GridRow>())
                .Single(x => (string)x["Key"].Value == keyOrTypeName);
        }

        /// <summary>
        /// Clicks the row where the grid shows it.
        /// </summary>
        public static void Click(MainForm form, string keyOrTypeName, MouseButtons button = MouseButtons.Left)
        {
            var grid = Grid(form);
            var row = Row(form, keyOrTypeName);
            var line = ((IEnumerable)Field<object>(grid, "_lines")).Cast<object>().Single(x => Field<GridRow>(x, "Row") == row);
            Call(grid, "OnMouseDown", new MouseEventArgs(button, 1, Field<int>(line, "X") + 30 + grid.AutoScrollPosition.X,
                Field<int>(line, "Y") + 2 + grid.AutoScrollPosition.Y, 0));
            Application.DoEvents();
        }

        /// <summary>
        /// Clicks the item of the threat row's context menu with that text.
        /// </summary>
        public static void ContextMenu(MainForm form, string key, string text)
        {
            Click(form, key, MouseButtons.Right);
            var menu = Field<ContextMenuStrip>(Panel(form), "_contextMenuThreats");
            menu.Items.Cast<ToolStripItem>().Single(x => x.Text == text).PerformClick();
            menu.Close();
        }

        /// <summary>
        /// Once a window that matches shows up (a modal one included), acts on it.
        /// </summary>
        public static void WhenShown(Func<Form, bool> match, Action<Form> act)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                var form = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Visible && match(x));
                if (form != null)
                {
                    timer.Dispose();
                    act(form);
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Answers the message box with that caption.
        /// </summary>
        public static void Answer(string caption, DialogResult result)
        {
            WhenShown(x => x.Text == caption, x => x.DialogResult = result);
        }

        public static bool AlertShown(string text)
        {
            return Application.OpenForms.Cast<Form>().Any(x => x.Text == text);
        }

        public static Control Find(Control owner, string name)
        {
            return All(owner).Single(x => x.Name == name);
        }

        public static IEnumerable<Control> All(Control owner)
        {
            return owner.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
        }
    }
}
