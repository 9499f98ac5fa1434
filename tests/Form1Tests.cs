using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Win32;
using WindowsApplication1;
using Xunit;
using static Tests.Harness;

namespace Tests
{
    /// <summary>
    /// The program's jobs through Form1, created behind the licence as Program.Main would after a
    /// valid one.
    /// </summary>
    public class Form1Tests
    {
        /// <summary>
        /// Win32 extended-style index and its transparent bit; with the bit set, mouse input passes
        /// through the window.
        /// </summary>
        const int GWL_EXSTYLE = -20;
        const int WS_EX_TRANSPARENT = 0x20;
        /// <summary>
        /// Per-user Run key; a value here starts a program at logon.
        /// </summary>
        const string RunKey = "Software\\Microsoft\\Windows\\CurrentVersion\\Run";

        static bool IsClickThrough(Form1 form)
        {
            // Handle is read on the form's thread.
            return (GetWindowLong(OnUi(form, () => form.Handle), GWL_EXSTYLE) & WS_EX_TRANSPARENT) != 0;
        }

        static string Config(string sKey)
        {
            // Reads the file on disk, so assertions see what was saved, not the in-memory config;
            // a missing element makes the next step throw.
            XElement element = XElement.Load(Path.Combine(AppData, "config.xml"));
            foreach (string sName in sKey.Split('/'))
            {
                element = element.Element(sName);
            }
            return element.Value;
        }

        static string[] SavedList(string sFile)
        {
            // Values of the root's child elements in file order.
            return XElement.Load(Path.Combine(AppData, sFile)).Elements().Select(e => e.Value).ToArray();
        }

        static List<TickerItem> StockItems(Form1 form)
        {
            return Get<Ticker>(form, "m_tickerStocks").Items;
        }

        static string PriceText(Form1 form, string sSymbol)
        {
            return Get<string>(StockItems(form).First(i => i.Symbol == sSymbol), "m_sPrice");
        }

        [Fact]
        public void LoadsWithDefaultDataAtTheBottomAndKeepsBuyNow()
        {
            RunForm(form =>
            {
                Assert.NotNull(MenuItem(form, "Buy Now..."));
                // A 60 px strip along the bottom of the working area; e.g. a 1040 px high area
                // puts it at Y 980.
                Assert.Equal(new Rectangle(0, SystemInformation.WorkingArea.Height - 60, SystemInformation.WorkingArea.Width, 60),
                    OnUi(form, () => form.Bounds));
                Assert.Equal(new[] { "MSFT", "IBM", "AAPL", "GE" }, StockItems(form).Select(i => i.Symbol));
            });
        }

        [Fact]
        public void MovedWindowReturnsToTheTopEdgeAtFullWidth()
        {
            RunForm(form =>
            {
                // With Top in the config, a move to (100, 300) has to snap back to (0, 0) at full
                // width.
                OnUi(form, () => form.Location = new Point(100, 300));
                Assert.Equal(new Rectangle(0, 0, SystemInformation.WorkingArea.Width, 60), OnUi(form, () => form.Bounds));
            }, sFile => File.WriteAllText(sFile, File.ReadAllText(sFile).Replace("Bottom", "Top")));
        }

        [Fact]
        public void CtrlShiftFlipsClickThroughWhileHeld()
        {
            RunForm(form =>
            {
                Assert.False(IsClickThrough(form));

                OnUi(form, () => { StubKeyEvent((int)Keys.ControlKey, 1); StubKeyEvent((int)Keys.ShiftKey, 1); });
                Assert.True(IsClickThrough(form));

                OnUi(form, () => StubKeyEvent((int)Keys.ShiftKey, 0));
                // Releasing Shift first keeps click-through; it ends only when Control is released
                // too.
                Assert.True(IsClickThrough(form));
                OnUi(form, () => StubKeyEvent((int)Keys.ControlKey, 0));
                Assert.False(IsClickThrough(form));
            });
        }

        [Fact]
        public void UpdateNowShowsChangedPrices()
        {
            RunForm(form =>
            {
                // Default MSFT data: last 10.50 with a change of +0.50, which is 5.00% of 10.00.
                Assert.Equal(string.Format("{0:f} +{1:f} {2:f}%", 10.5, 0.5, 5.0), PriceText(form, "MSFT"));

                // Last 9 against a previous close of 10 gives -1.00 and -10.00%.
                WriteQuotes("MSFT,Microsoft,Today,10,11,9,9,10,1000");
                OnUi(form, () => MenuItem(form, "Update Now").PerformClick());

                string sExpected = string.Format("{0:f} {1:f} {2:f}%", 9.0, -1.0, -10.0);
                // The new price is polled for rather than read once after the click.
                WaitFor(() => PriceText(form, "MSFT") == sExpected, "the new MSFT price");
            });
        }

        [Fact]
        public void OptionsApplyLiveAndOnlyOkSaves()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RunKey))
            {
                // Removed first so the later NotNull proves that OK wrote the startup value.
                key.DeleteValue("TelnoTia", false);
            }

            RunForm(form =>
            {
                string sConfig = File.ReadAllText(Path.Combine(AppData, "config.xml"));
                OptionsDlg dlg = OpenDialog<OptionsDlg>(form, "Options...");
                OnUi(dlg, () => { dlg.PositionBottom = false; dlg.UpdateInterval = 7; });
                Click(dlg, "m_buttonCancel");
                WaitFor(() => !OnUi(form, () => dlg.Visible), "the dialog to close");
                // Cancel must leave config.xml byte for byte as it was.
                Assert.Equal(sConfig, File.ReadAllText(Path.Combine(AppData, "config.xml")));

                dlg = OpenDialog<OptionsDlg>(form, "Options...");
                // Defaults: stocks -3 as in TickerBase, news -1.5.
                Assert.Equal(-3f, OnUi(dlg, () => dlg.ScrollSpeedStocks));
                Assert.Equal(-1.5f, OnUi(dlg, () => dlg.ScrollSpeedNews));
                Font fontStocks = OnUi(dlg, () => dlg.StocksFont);
                OnUi(dlg, () =>
                {
                    dlg.Transparency = 0.5;
                    dlg.ScrollSpeedStocks = -4.5f;
                    dlg.ScrollSpeedNews = 2f;
                    dlg.PositionBottom = false;
                    dlg.UpdateInterval = 5;
                    dlg.ClickThrough = true;
                    dlg.AlwaysOnTop = false;
                    dlg.LaunchAtStartup = true;
                });
                // Opacity and both current scroll speeds change before OK is pressed.
                Assert.Equal(0.5, OnUi(form, () => form.Opacity), 2);
                Assert.Equal(-4.5f, Get<float>(Get<Ticker>(form, "m_tickerStocks"), "m_fScrollOffset"));
                Assert.Equal(2f, Get<float>(Get<NewsTicker>(form, "m_tickerNews"), "m_fScrollOffset"));
                Click(dlg, "m_buttonOK");
                WaitFor(() => !OnUi(form, () => dlg.Visible), "the dialog to close");

                Assert.Equal("Top", Config("Position"));
                Assert.Equal("5", Config("UpdateInterval"));
                Assert.Equal("-4.5", Config("Stocks/ScrollSpeed"));
                Assert.Equal("2", Config("News/ScrollSpeed"));
                Assert.Equal("On", Config("ClickThrough"));
                Assert.Equal("False", Config("AlwaysOnTop"));
                Assert.Equal(0, OnUi(form, () => form.Top));
                Assert.True(IsClickThrough(form));
                // The Font setter always builds a new Font, so Same shows OK did not reassign the
                // unchanged stock font.
                Assert.Same(fontStocks, Get<Ticker>(form, "m_tickerStocks").Font);
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RunKey))
                {
                    Assert.NotNull(key.GetValue("TelnoTia"));
                }
            });
        }

        [Fact]
        public void EditNewsFeedsSavesTheListInOrderOnOkOnly()
        {
            const string sOther = "http://news.test/other.xml";
            const string sThird = "http://news.test/third.xml";
            RunForm(form =>
            {
                EditNewsFeedsDlg dlg = OpenDialog<EditNewsFeedsDlg>(form, "Edit News Feeds...");
                OnUi(dlg, () => Get<TextBox>(dlg, "m_textFeed").Text = sOther);
                Click(dlg, "m_buttonAdd");
                Click(dlg, "m_buttonCancel");
                WaitFor(() => !OnUi(form, () => dlg.Visible), "the dialog to close");
                Assert.Equal(new[] { FeedUri }, SavedList("news.xml"));

                dlg = OpenDialog<EditNewsFeedsDlg>(form, "Edit News Feeds...");
                ListView list = Get<ListView>(dlg, "m_listFeeds");
                Button remove = Get<Button>(dlg, "m_buttonRemove");
                // Starting from [FeedUri], the empty text and the duplicate are skipped, giving
                // [FeedUri, sOther, sThird]; the box clears after every Add.
                foreach (string sText in new[] { sOther, "", FeedUri, sThird })
                {
                    OnUi(dlg, () => Get<TextBox>(dlg, "m_textFeed").Text = sText);
                    Click(dlg, "m_buttonAdd");
                    Assert.Equal("", OnUi(dlg, () => Get<TextBox>(dlg, "m_textFeed").Text));
                }
                // Remove stays disabled until an item is selected.
                Assert.False(OnUi(dlg, () => remove.Enabled));
                OnUi(dlg, () => list.Items[0].Selected = true);
                Assert.True(OnUi(dlg, () => remove.Enabled));
                // Removing index 0 leaves [sOther, sThird].
                Click(dlg, "m_buttonRemove");
                Click(dlg, "m_buttonOK");
                WaitFor(() => !OnUi(form, () => dlg.Visible), "the dialog to close");

                Assert.Equal(new[] { sOther, sThird }, SavedList("news.xml"));
                Assert.Equal(new[] { sOther, sThird }, Get<NewsTicker>(form, "m_tickerNews").FeedURIs);
            });
        }

        [Fact]
        public void EditSymbolsSavesTheNewOrderAndKeepsExistingItems()
        {
            RunForm(form =>
            {
                TickerItem msft = StockItems(form)[0];
                string sMsftPrice = PriceText(form, "MSFT");
                EditSymbolsDlg dlg = OpenDialog<EditSymbolsDlg>(form, "Edit Symbols...");
                OnUi(dlg, () => Get<TextBox>(dlg, "m_textSymbol").Text = "dell");
                Click(dlg, "m_buttonAdd");
                // Escape cancels the edits.
                OnUi(dlg, () => typeof(Form).GetMethod("ProcessDialogKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dlg, new object[] { Keys.Escape }));
                WaitFor(() => !OnUi(form, () => dlg.Visible), "the dialog to close");
                Assert.Equal(new[] { "MSFT", "IBM", "AAPL", "GE" }, SavedList("symbols.xml"));

                dlg = OpenDialog<EditSymbolsDlg>(form, "Edit Symbols...");
                Assert.NotNull(Get<Button>(dlg, "m_buttonUp").Image);
                Assert.NotNull(Get<Button>(dlg, "m_buttonDown").Image);

                ListBox list = Get<ListBox>(dlg, "m_listSymbols");
                // From [MSFT, IBM, AAPL, GE], the empty text and the duplicate MSFT are skipped
                // and dell is stored as DELL, giving [MSFT, IBM, AAPL, GE, DELL].
                foreach (string sText in new[] { "", "dell", "MSFT" })
                {
                    OnUi(dlg, () => Get<TextBox>(dlg, "m_textSymbol").Text = sText);
                    Click(dlg, "m_buttonAdd");
                }
                OnUi(dlg, () => list.SelectedIndex = 1);
                // Removing IBM gives [MSFT, AAPL, GE, DELL]; DELL up gives [MSFT, AAPL, DELL, GE];
                // MSFT down gives the expected order.
                Click(dlg, "m_buttonRemove");
                OnUi(dlg, () => list.SelectedIndex = 3);
                Click(dlg, "m_buttonUp");
                OnUi(dlg, () => list.SelectedIndex = 0);
                Click(dlg, "m_buttonDown");
                Click(dlg, "m_buttonOK");
                WaitFor(() => !OnUi(form, () => dlg.Visible), "the dialog to close");

                string[] expected = { "AAPL", "MSFT", "DELL", "GE" };
                Assert.Equal(expected, SavedList("symbols.xml"));
                Assert.Equal(expected, StockItems(form).Select(i => i.Symbol));
                // The existing MSFT item object is kept, not rebuilt, so its price text is
                // unchanged.
                Assert.Same(msft, StockItems(form)[1]);
                Assert.Equal(sMsftPrice, PriceText(form, "MSFT"));
            });
        }

        [Fact]
        public void DraggingTheStockStripScrollsItByHandWhileNewsScrollsOn()
        {
            RunForm(form =>
            {
                // Raises the mouse events as the framework does for the left button at (x, 10).
                Action<string, int> Send = (sEvent, x) => OnUi(form, () => typeof(Control)
                    .GetMethod("OnMouse" + sEvent, BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(form, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, 10, 0) }));
                TickerItem stock = StockItems(form)[0];
                Func<float> newsX = () => Get<List<NewsTickerItem>>(Get<NewsTicker>(form, "m_tickerNews"), "m_listItems")[0].Location.X;

                Send("Down", 200);
                // While the button is held, the stock strip stops moving and the news strip goes
                // on.
                OnUi(form, () => form.Capture = true);
                System.Threading.Thread.Sleep(200);
                float fStockX = OnUi(form, () => stock.Location.X);
                float fNewsX = newsX();
                System.Threading.Thread.Sleep(200);
                Assert.Equal(fStockX, OnUi(form, () => stock.Location.X));
                Assert.NotEqual(fNewsX, newsX());

                Send("Move", 207);
                // A 7 px drag moves the strip by exactly 7 px.
                WaitFor(() => OnUi(form, () => stock.Location.X) == fStockX + 7, "the strip to follow the drag");

                Send("Up", 207);
                // Releasing restores both normal speeds.
                Assert.Equal(-3f, Get<float>(Get<Ticker>(form, "m_tickerStocks"), "m_fScrollOffset"));
                Assert.Equal(-1.5f, Get<float>(Get<NewsTicker>(form, "m_tickerNews"), "m_fScrollOffset"));
                WaitFor(() => OnUi(form, () => stock.Location.X) < fStockX + 7, "the strip to scroll on");
                fNewsX = newsX();
                WaitFor(() => newsX() != fNewsX, "the news strip to scroll on by itself");
            });
        }

        [Fact]
        public void MouseHookPassesClicksOnWhenNoHandlerIsSet()
        {
            IntPtr hookStruct = System.Runtime.InteropServices.Marshal.AllocHGlobal(64);
            try
            {
                // WM_LBUTTONDOWN with no OnLButtonDown handler goes on to the next hook.
                Assert.Equal(IntPtr.Zero, typeof(MouseHook).GetMethod("HookCallback", BindingFlags.Static | BindingFlags.NonPublic)
                    .Invoke(null, new object[] { 0, (IntPtr)0x201, hookStruct }));
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(hookStruct);
            }
        }

        [Fact]
        public void ExitEndsTheProgramAndUnhooksTheKeyboard()
        {
            int iKeys = 0;
            KeyDownHandler handler = vk => { iKeys++; return true; };
            KeyboardHook.OnKeyDown += handler;
            try
            {
                RunForm(form =>
                {
                    OnUi(form, () => StubKeyEvent((int)Keys.A, 1));
                    Assert.Equal(1, iKeys);

                    // BeginInvoke, not OnUi, so the test thread does not wait on a call that
                    // disposes the form.
                    form.BeginInvoke(new MethodInvoker(() => MenuItem(form, "Exit").PerformClick()));
                    WaitFor(() => form.IsDisposed, "the program to exit");

                    // After exit, keys no longer reach OnKeyDown handlers.
                    StubKeyEvent((int)Keys.A, 1);
                    Assert.Equal(1, iKeys);
                });
            }
            finally
            {
                // OnKeyDown is static, so the handler is removed even if the test fails, keeping
                // it out of other tests.
                KeyboardHook.OnKeyDown -= handler;
            }
        }
    }
}
