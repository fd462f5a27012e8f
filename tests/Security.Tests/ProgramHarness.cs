using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using SecurePack;
using SecurePack.MainForms;
using Xunit;

namespace Security.Tests
{
    [CollectionDefinition("Program")]
    public class ProgramCollection : ICollectionFixture<ProgramHarness> { }

    /// <summary>
    /// Runs the program (Program.Main -> SingleApplication.Run -> MainForm) in this process on an STA
    /// thread, and acts on its windows as a user: accepts the trial licence, creates the
    /// first account if there is none and logs in. A WinForms timer on the UI thread answers dialogs, also
    /// while a modal loop runs. User data (LocalApplicationData) go to a fresh folder (XDG_DATA_HOME); the
    /// global config and database stay where the code puts them (CommonApplicationData, ApplicationData).
    /// </summary>
    public sealed class ProgramHarness : IDisposable
    {
        public const string Login = "tester", Password = "heslo123", FullName = "Test Tester";

        /// <summary>One expected dialog: matched by form type name, caption or message text; answered with a button.</summary>
        public sealed class Reply
        {
            internal string What, Button;
            internal Action<Form> Fill;
            internal Func<Form, bool> When;
            /// <summary>Caption and message text of the dialog that was answered (null until then).</summary>
            public string Seen;
            public bool Done { get { return Seen != null; } }
        }

        private readonly List<Reply> replies = new List<Reply>();
        private readonly ManualResetEvent ready = new ManualResetEvent(false), closed = new ManualResetEvent(false);
        private readonly Thread ui;
        private Exception startError, tickError;
        private object otherInvokeControl;
        private static readonly FieldInfo InvokeControl = typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.Static | BindingFlags.NonPublic);
        private bool starting = true;
        private DateTime actingUntil = DateTime.MinValue;
        private DateTime shownAt = DateTime.MaxValue;

        public MainForm Main { get; private set; }
        public string ProgramDir { get; private set; }
        public string UserDataDir { get; private set; }

        public ProgramHarness()
        {
            ProgramDir = AppDomain.CurrentDomain.BaseDirectory; // SecurePack.exe and its files (not the shadow copy)
            UserDataDir = Path.Combine(Path.GetTempPath(), "securepack-tests-" + System.Diagnostics.Process.GetCurrentProcess().Id);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(UserDataDir, "share"));
            // Program.Main makes the test host's folder current, where the first start (SMainForm.CheckDatabaseFile)
            // looks for the database template: it lies there as beside SecurePack.exe.
            File.Copy(Path.Combine(ProgramDir, "SecurePackDB.mdb"), Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "SecurePackDB.mdb"), true);

            PrepareSharedAccounts();
            ui = new Thread(Run) { IsBackground = true, Name = "SecurePack UI" };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            if (!ready.WaitOne(TimeSpan.FromSeconds(90)) || startError != null)
                throw new InvalidOperationException("The program did not start: " + (startError != null ? startError.ToString() : OpenForms()), startError);
        }

        private void Run()
        {
            try
            {
                Application.DoEvents(); // Mono ticks a timer only on a thread that has its message queue already
                // Mono posts every WinForms SynchronizationContext callback (BackgroundWorker...) to one control
                // made by the first thread to use it, maybe a test thread: this thread takes it over meanwhile.
                RuntimeHelpers.RunClassConstructor(typeof(WindowsFormsSynchronizationContext).TypeHandle);
                var own = new Control();
                own.CreateControl();
                otherInvokeControl = InvokeControl.GetValue(null);
                InvokeControl.SetValue(null, own);
                var timer = new System.Windows.Forms.Timer { Interval = 150 };
                timer.Tick += (s, e) => Tick();
                timer.Start();
                // Program.Main itself (its assembly becomes the entry assembly, as in a real start); it
                // returns when the main window closes, or at once if another instance of this user runs.
                AppDomain.CurrentDomain.ExecuteAssemblyByName(typeof(MainForm).Assembly.GetName());
                if (Main == null) throw new InvalidOperationException("Program.Main ended before the main window opened");
            }
            catch (Exception ex)
            {
                startError = ex;
                ready.Set();
            }
            closed.Set();
        }

        /// <summary>Expects the next dialog whose type name, caption or message contains <paramref name="what"/>;
        /// runs <paramref name="fill"/> on it and clicks the button with the text <paramref name="button"/>
        /// (message boxes: "Yes", "No", "OK", "Cancel"; null: none, <paramref name="fill"/> closes it), once
        /// <paramref name="when"/> holds (e.g. a background check has ended).</summary>
        public Reply Answer(string what, string button, Action<Form> fill = null, Func<Form, bool> when = null)
        {
            var r = new Reply { What = what, Button = button, Fill = fill, When = when };
            lock (replies) replies.Add(r);
            return r;
        }

        /// <summary>Waits until the reply was given (for dialogs opened later by timers or other threads).</summary>
        public bool Wait(Reply reply, int timeoutSeconds = 20)
        {
            for (var end = DateTime.Now.AddSeconds(timeoutSeconds); !reply.Done && DateTime.Now < end; ) Thread.Sleep(100);
            Thread.Sleep(300);
            return reply.Done;
        }

        /// <summary>Runs the action on the UI thread and waits for it (dialogs it opens must be answered).</summary>
        public void Invoke(Action action, int timeoutSeconds = 30)
        {
            Invoke<object>(() => { action(); return null; }, timeoutSeconds);
        }

        public T Invoke<T>(Func<T> func, int timeoutSeconds = 30)
        {
            IAsyncResult ar = Main.BeginInvoke(func);
            if (!ar.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(timeoutSeconds)))
                throw new TimeoutException("UI action still running; open windows: " + OpenForms());
            try { return (T)Main.EndInvoke(ar); }
            finally
            {
                lock (replies) replies.Clear();
                var e = tickError;
                tickError = null;
                if (e != null) throw new InvalidOperationException("Answering a dialog failed", e);
            }
        }

        /// <summary>Clicks a ribbon or application menu tool by its key, as the user does (selecting its ribbon tab first).</summary>
        public void ClickTool(string key, int timeoutSeconds = 30)
        {
            Invoke(() =>
            {
                ToolStripItem item = FindTool(key);
                var bar = All(Main).OfType<Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar>().First();
                foreach (var group in bar.Groups.ToList()) // the ribbon shows the tabs of the active explorer group
                {
                    foreach (ToolStripItem tab in Items(Main).Where(i => i.Name.StartsWith("RibbonTab_") && i.Available).ToList())
                    {
                        if (item != null) break;
                        tab.PerformClick();
                        Application.DoEvents(); // the ribbon shows the tab's tools
                        item = FindTool(key);
                    }
                    if (item != null) break;
                    bar.ActiveGroup = group;
                    Application.DoEvents();
                    item = FindTool(key);
                }
                if (item == null) throw new InvalidOperationException("Tool not on the ribbon: " + key + "; open windows: " + OpenForms());
                item.PerformClick();
            }, timeoutSeconds);
        }

        private ToolStripItem FindTool(string key)
        {
            return Items(Main).FirstOrDefault(i => i.Name == key && i.Available && i.Enabled);
        }

        private static IEnumerable<ToolStripItem> Items(Control root)
        {
            foreach (var strip in All(root).OfType<ToolStrip>())
                foreach (var item in Flatten(strip.Items)) yield return item;
        }

        private static IEnumerable<ToolStripItem> Flatten(ToolStripItemCollection items)
        {
            foreach (ToolStripItem i in items)
            {
                yield return i;
                var dd = i as ToolStripDropDownItem;
                if (dd != null) foreach (var sub in Flatten(dd.DropDownItems)) yield return sub;
            }
        }

        public static IEnumerable<Control> All(Control root)
        {
            foreach (Control c in root.Controls)
            {
                yield return c;
                foreach (var d in All(c)) yield return d;
            }
        }

        /// <summary>The control named <paramref name="name"/> under <paramref name="root"/>.</summary>
        public static T Find<T>(Control root, string name) where T : Control
        {
            var c = All(root).OfType<T>().FirstOrDefault(x => x.Name == name);
            if (c == null) throw new InvalidOperationException(name + " not found in " + root.Name);
            return c;
        }

        /// <summary>Types text into a text field (or a labelled editor holding one), as the user does.</summary>
        public static void Type(Control root, string name, string text)
        {
            var c = Find<Control>(root, name);
            var box = c as TextBoxBase ?? All(c).OfType<TextBoxBase>().First();
            box.Focus();
            box.Text = text;
        }

        /// <summary>Picks the item shown as <paramref name="text"/> in a combo box (or a labelled editor holding one).</summary>
        public static void Pick(Control root, string name, string text)
        {
            var c = Find<Control>(root, name);
            var combo = c as ComboBox ?? All(c).OfType<ComboBox>().First();
            int i = combo.FindStringExact(text);
            if (i < 0) throw new InvalidOperationException(text + " not offered in " + name);
            combo.SelectedIndex = i;
        }

        /// <summary>Ticks or clears a check box (or a labelled editor holding one).</summary>
        public static void Check(Control root, string name, bool value)
        {
            var c = Find<Control>(root, name);
            (c as CheckBox ?? All(c).OfType<CheckBox>().First()).Checked = value;
        }

        public static void Click(Control root, string buttonText)
        {
            var b = All(root).OfType<Button>().FirstOrDefault(x => x.Visible && Plain(x.Text) == Plain(buttonText));
            if (b == null) throw new InvalidOperationException("No button '" + buttonText + "' in " + root.Text);
            b.PerformClick();
        }

        /// <summary>Drops the files on the control, as the user drags them from a file manager.</summary>
        public static void Drop(Control target, params string[] files)
        {
            var args = new DragEventArgs(new DataObject(DataFormats.FileDrop, files), 0, 10, 10, DragDropEffects.Copy, DragDropEffects.Copy);
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, new object[] { args });
        }

        private static string Plain(string s) { return (s ?? "").Replace("&", "").Trim().ToLowerInvariant(); }

        /// <summary>Caption and (for a message box) its message.</summary>
        public static string TextOf(Form f)
        {
            var field = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return f.Text + "\n" + (field != null ? field.GetValue(f) as string : null);
        }

        private string OpenForms()
        {
            lock (replies)
                return string.Join(" | ", Application.OpenForms.Cast<Form>().ToList().Select(f => f.GetType().Name + ": " + TextOf(f).Replace("\n", " ")));
        }

        /// <summary>Timer on the UI thread: answers expected dialogs, and at the start licence, account and login.</summary>
        private void Tick()
        {
            if (Main == null && SMainForm._Instance is MainForm && SMainForm._Instance.IsHandleCreated)
            {
                Main = (MainForm)SMainForm._Instance;
            }
            var forms = Application.OpenForms.Cast<Form>()
                .Where(f => f.Visible && f != Main && f.Modal).ToList();
            var top = forms.LastOrDefault(); // the user acts on the dialog opened last
            if (top != null)
            {
                if (DateTime.Now < actingUntil) return; // the last action has not run yet
                Reply r;
                lock (replies)
                {
                    r = replies.FirstOrDefault(x => !x.Done && (top.GetType().Name == x.What || TextOf(top).Contains(x.What)) && (x.When == null || x.When(top)));
                    if (r != null) r.Seen = TextOf(top);
                }
                if (r == null && !starting) return;
                // Acts from the message loop, not inside this tick: a timer does not tick again while its
                // handler runs, and the action may open further dialogs to answer.
                // Runs on the dialog's own thread.
                actingUntil = DateTime.Now.AddSeconds(2);
                top.BeginInvoke((MethodInvoker)delegate
                {
                    actingUntil = DateTime.MinValue;
                    if (top.IsDisposed || !top.Visible) return;
                    try
                    {
                        if (r == null) { Start(top); return; }
                        if (r.Fill != null) r.Fill(top);
                        if (r.Button != null) Click(top, r.Button);
                    }
                    catch (Exception ex) { tickError = ex; top.Close(); } // reported by Invoke
                });
                return;
            }
            if (starting && Main != null && Main.Visible && forms.Count == 0)
            {
                if (shownAt == DateTime.MaxValue) shownAt = DateTime.Now; // the welcome question comes 1 s after the start
                else if (DateTime.Now - shownAt > TimeSpan.FromSeconds(2)) { starting = false; ready.Set(); }
            }
        }

        /// <summary>The start as a user goes through it.</summary>
        private void Start(Form f)
        {
            switch (f.GetType().Name)
            {
                case "LicenceDialog": // the offered 30-day trial
                    Click(f, "OK");
                    break;
                case "NewUserForm":
                    Type(f, "tbUserFullName", FullName);
                    Type(f, "tbLogin", Login);
                    Type(f, "tbPassword", Password);
                    Type(f, "tbPasswordCheck", Password);
                    Type(f, "tbForgottenPasswordHint", "test");
                    Click(f, "Potvrdit");
                    break;
                case "LoginDialog":
                    var combo = All(Find<Control>(f, "cboLogin")).OfType<ComboBox>().First();
                    if (combo.FindStringExact(Login) < 0) return; // no accounts yet: the form for the first one opens
                    Pick(f, "cboLogin", Login);
                    Type(f, "tbPassword", Password);
                    Click(f, "Přihlásit");
                    break;
                default:
                    if (TextOf(f).Contains("Vítejte")) Click(f, "No"); // the settings can wait
                    break;
            }
        }

        /// <summary>The global config (accounts, licence choice) is shared by every run on this machine: where
        /// other runs made accounts, the harness adds its own (as NewUserForm does) and stops their auto-login.</summary>
        private static void PrepareSharedAccounts()
        {
            if (!File.Exists(Paths.GlobalConfigDirAndFileName)) return;
            var cfg = ConfigGlobal.Load();
            if (cfg == null || cfg.Users.UserCount == 0) return;
            if (!cfg.Users.UserExists(Login))
                cfg.Users.AddUser(new User { FullName = FullName, Login = Login, PasswordHash = SecurePackLibrary.Crypto.GetSHA1Hash(Password), ForgottenPasswordHint = "test" });
            if (cfg.Users.GetAutoLoggingUser() != cfg.Users.GetUser(Login).UserGuid) cfg.Users.ClearUsersAutoLogging();
            cfg.Save();
        }

        public void Dispose()
        {
            if (Main == null || Main.IsDisposed) return;
            Answer("Ukončení aplikace", "Yes");
            try { Invoke(() => Main.Close(), 20); } catch (Exception) { }
            closed.WaitOne(TimeSpan.FromSeconds(10));
            InvokeControl.SetValue(null, otherInvokeControl);
        }
    }
}
