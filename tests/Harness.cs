using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using WindowsApplication1;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts the web stand-in on a data folder of the tests' own, makes it every request's proxy,
    /// and runs Form1 on a UI thread of its own as the program does once past the licence.
    /// </summary>
    static class Harness
    {
        public const string Today = "Today";
        /// <summary>
        /// One folder per test process, so separate test runs never serve each other's files.
        /// </summary>
        public static readonly string WebData = Path.Combine(Path.GetTempPath(), "ticker-tests-" + Process.GetCurrentProcess().Id);
        /// <summary>
        /// This is the same application data folder the program reads, so the tests overwrite its
        /// config, symbols and news files there.
        /// </summary>
        public static readonly string AppData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DraveZa", "EliteTicker");
        public static readonly string FeedUri = "http://news.test/feed.xml";

        [DllImport("user32.dll")]
        public static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        public static extern void StubKeyEvent(int vk, int fDown);

        static Harness()
        {
            Directory.CreateDirectory(Path.Combine(WebData, "history"));
            Directory.CreateDirectory(Path.Combine(WebData, "news.test"));
            // The title is escaped twice. XML parsing leaves "First &amp; story", and the strip is
            // expected to show "First & story".
            File.WriteAllText(Path.Combine(WebData, "news.test", "feed.xml"),
                "<rss><channel><title>Test Channel</title><link>http://news.test/</link>" +
                "<item><title>First &amp;amp; story</title><link>http://news.test/1</link></item>" +
                "<item><title>Second story</title><link>http://news.test/2</link></item></channel></rss>");
            // Port 0 lets the system choose a free port, and the chosen one is read back from
            // LocalEndpoint.
            TcpListener listener = WebServer.Server.Start(0, WebData);
            // With every request proxied here, hosts such as news.test never need to resolve.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            WebRequest.RegisterPrefix("https://api.iextrading.com/", new PlainHttp());
            // Under Mono, CurrentUser registry keys are folders in this tree. This makes the Run
            // key exist before anything opens it.
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile),
                ".mono/registry/CurrentUser/software/microsoft/windows/currentversion/run"));
        }

        /// <summary>
        /// Sends https requests to the stand-in as plain http.
        /// </summary>
        class PlainHttp : IWebRequestCreate
        {
            public WebRequest Create(Uri uri)
            {
                return WebRequest.CreateHttp("http" + uri.AbsoluteUri.Substring(5));
            }
        }

        /// <summary>
        /// Writes quotes.csv from lines "Symbol,Name,Date,Open,High,Low,Last,PrevClose,Volume";
        /// the date "Today" stands for today.
        /// </summary>
        public static void WriteQuotes(params string[] lines)
        {
            // The header is always the first line. Every "Today" in a line is replaced, using the
            // invariant culture so the date format never follows the machine's settings.
            File.WriteAllLines(Path.Combine(WebData, "quotes.csv"), new[] { "Symbol,Name,Date,Open,High,Low,Last,PrevClose,Volume" }
                .Concat(lines.Select(l => l.Replace(Today, DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)))));
        }

        /// <summary>
        /// Writes a symbol's history from rows "daysBeforeToday,Open,High,Low,Close,Volume,Adj Close".
        /// </summary>
        public static void WriteHistory(string sSymbol, params string[] rows)
        {
            // Row "3,10,11,9,10,100,10" becomes the date three days back followed by
            // ",10,11,9,10,100,10". Rows are written in the order given, not sorted.
            File.WriteAllLines(Path.Combine(WebData, "history", sSymbol + ".csv"), new[] { "Date,Open,High,Low,Close,Volume,Adj Close" }
                .Concat(rows.Select(r => DateTime.Today.AddDays(-int.Parse(r.Split(',')[0])).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)
                    + r.Substring(r.IndexOf(',')))));
        }

        public static void WriteDefaultData()
        {
            WriteQuotes("MSFT,Microsoft,Today,10,11,9,10.5,10,1000", "IBM,IBM,Today,20,21,19,19,20,2000",
                "AAPL,Apple,Today,30,31,29,30,30,3000", "GE,GE,Today,40,41,39,41,40,4000");
            Directory.CreateDirectory(AppData);
            foreach (string sFile in new[] { "config.xml", "symbols.xml", "news.xml" })
            {
                // Overwrites whatever is there, so no edit from an earlier test carries over.
                File.Copy(Path.Combine(Path.GetDirectoryName(typeof(Harness).Assembly.Location), sFile), Path.Combine(AppData, sFile), true);
            }
            File.WriteAllText(Path.Combine(AppData, "news.xml"), "<Feeds><feed>" + FeedUri + "</feed></Feeds>");
        }

        /// <summary>
        /// Runs Form1 with the default data on a UI thread, hands it to the test once its first
        /// update has drawn, and closes it after. Exceptions on the UI thread fail the test.
        /// </summary>
        public static void RunForm(Action<Form1> test, Action<string> editConfig = null)
        {
            WriteDefaultData();
            if (editConfig != null)
            {
                // Runs after the defaults are copied and before Form1 reads the file.
                editConfig(Path.Combine(AppData, "config.xml"));
            }

            Form1 form = null;
            Exception uiError = null;
            ManualResetEvent shown = new ManualResetEvent(false);
            Thread ui = new Thread(() =>
            {
                // Keeps only the first exception, so later ones don't hide the cause.
                Application.ThreadException += (s, e) => uiError = uiError ?? e.Exception;
                form = new Form1();
                // Subscribed before Application.Run so the event cannot be missed.
                form.Shown += (s, e) => shown.Set();
                Application.Run(form);
            });
            // Windows Forms needs a single-threaded apartment.
            ui.SetApartmentState(ApartmentState.STA);
            // A UI thread that never ends then cannot keep the test process alive.
            ui.IsBackground = true;
            ui.Start();
            try
            {
                Assert.True(shown.WaitOne(20000), "Form1 was not shown");
                // The flag is polled from the test thread through reflection.
                WaitFor(() => Get<bool>(form, "m_fLoaded"), "the first update");
                test(form);
                // Checked after the test body, so UI-thread errors fail the test even when its own
                // asserts passed.
                Assert.Null(uiError);
            }
            finally
            {
                if (ui.IsAlive)
                {
                    // BeginInvoke, so a modal dialog left open cannot block the test thread. The
                    // join gives up after 10 seconds.
                    form.BeginInvoke(new MethodInvoker(form.Close));
                    ui.Join(10000);
                }

                // One Form1 a process is all the program has: drop this one's keyboard handlers.
                KeyboardHook.OnKeyDown -= (KeyDownHandler)Delegate.CreateDelegate(typeof(KeyDownHandler), form, "OnKeyDown");
                // A delegate created anew for the same form and method equals the subscribed one,
                // so -= removes it.
                KeyboardHook.OnKeyUp -= (KeyUpHandler)Delegate.CreateDelegate(typeof(KeyUpHandler), form, "OnKeyUp");
            }
        }

        /// <summary>
        /// Polls every 50 ms for up to 20 seconds. The condition runs on the calling thread, so
        /// anything touching controls must go through OnUi.
        /// </summary>
        public static void WaitFor(Func<bool> condition, string sWhat)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "Timed out waiting for " + sWhat);
                Thread.Sleep(50);
            }
        }

        public static void OnUi(Control control, Action action)
        {
            // Blocks until the action has run on the control's thread.
            control.Invoke(new MethodInvoker(action));
        }

        public static T OnUi<T>(Control control, Func<T> func)
        {
            return (T)control.Invoke(func);
        }

        /// <summary>
        /// Clicks the form's context menu item, then waits for the modal dialog it opens.
        /// </summary>
        public static T OpenDialog<T>(Form1 form, string sMenuText) where T : Form
        {
            // The click opens a modal dialog that doesn't return until closed, so it is posted
            // rather than invoked.
            form.BeginInvoke(new MethodInvoker(() => MenuItem(form, sMenuText).PerformClick()));
            T dlg = null;
            // Only a visible dialog counts, so one created but not yet shown is not returned.
            WaitFor(() => (dlg = OnUi(form, () => Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible))) != null, typeof(T).Name);
            return dlg;
        }

        public static ToolStripItem MenuItem(Form1 form, string sText)
        {
            // Exact text match. Gives null when no item has that text.
            return form.ContextMenuStrip.Items.Cast<ToolStripItem>().FirstOrDefault(i => i.Text == sText);
        }

        public static T Get<T>(object o, string sField)
        {
            // Finds only instance fields declared on the object's own type, not private fields of
            // a base class.
            return (T)o.GetType().GetField(sField, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        public static void Click(Form dlg, string sButton)
        {
            // sButton names the field holding the button, not its caption.
            OnUi(dlg, () => Get<Button>(dlg, sButton).PerformClick());
        }
    }
}
