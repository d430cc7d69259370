using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NetStorm.Tests
{
    /// <summary>
    /// Opens screens through the main window's menus, fills their fields, presses their buttons
    /// and reads the result viewer, as a user would.
    /// </summary>
    public sealed class Screens : IDisposable
    {
        public readonly MDINetSTORM Mdi = new MDINetSTORM();
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "NetStormTests", Guid.NewGuid().ToString("N"));

        public Screens()
        {
            // Under the test host the start-up folder is the host's, so the engine is the one beside the tests.
            Global.PathFortranDll = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Global.FortranDllName);
            Directory.CreateDirectory(Dir);
            Mdi.Show();
        }

        public string File(string name, params string[] lines)
        {
            string path = Path.Combine(Dir, name);
            System.IO.File.WriteAllLines(path, lines);
            return path;
        }

        public T Open<T>(string menu, string item) where T : Form
        {
            Click(menu, item);
            return Mdi.MdiChildren.OfType<T>().Last();
        }

        public void Click(string menu, string item)
        {
            ToolStripMenuItem top = Mdi.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(m => m.Text.Replace("&", "") == menu);
            top.DropDownItems.OfType<ToolStripMenuItem>().Single(m => m.Text == item).PerformClick();
            Application.DoEvents();
        }

        public static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        public static void Set(Form form, string name, string text)
        {
            Find<TextBox>(form, name).Text = text;
        }

        public static void Press(Form form, string name)
        {
            Find<Button>(form, name).PerformClick();
            Application.DoEvents();
        }

        /// <summary>
        /// Runs the action, which shows a modal form; a timer hands the first open form that
        /// matches to answer, which by default closes it, and that form is returned.
        /// </summary>
        public static Form Modal(Action action, Func<Form, bool> match, Action<Form> answer = null)
        {
            Form found = null;
            using (Timer timer = new Timer())
            {
                timer.Interval = 50;
                timer.Tick += (sender, e) =>
                {
                    found = Application.OpenForms.Cast<Form>().FirstOrDefault(match);
                    if (found != null)
                    {
                        timer.Stop();
                        (answer ?? (f => f.Close()))(found);
                    }
                };
                timer.Start();
                action();
            }
            return found;
        }

        /// <summary>
        /// Text of the newest result viewer whose title starts with the header.
        /// </summary>
        public string Viewer(string header)
        {
            Form viewer = Mdi.MdiChildren.Last(f => f.Text.StartsWith(header + " - "));
            return viewer.Controls.OfType<TextBox>().Single().Text;
        }

        /// <summary>
        /// Saves a registry setting for one test; disposing puts the earlier value back.
        /// </summary>
        public static IDisposable Setting(string section, string key, string value)
        {
            string old = RegistryHelper.GetSetting(section, key);
            RegistryHelper.SaveSetting(section, key, value);
            return new Restore(() => RegistryHelper.SaveSetting(section, key, old));
        }

        public sealed class Restore : IDisposable
        {
            private readonly Action restore;

            public Restore(Action restore)
            {
                this.restore = restore;
            }

            public void Dispose()
            {
                restore();
            }
        }

        public void Dispose()
        {
            Mdi.Close();
            Mdi.Dispose();
            Directory.Delete(Dir, true);
        }
    }
}
