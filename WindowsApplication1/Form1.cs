/*
 * Runs a borderless strip pinned to the top or bottom of the working area, with a stock ticker in
 * its upper two thirds and a news ticker in the lower third. Load reads settings from a config
 * file in the per-user application data folder, builds both tickers, queues a first update on the
 * thread pool, and starts a 15 ms repaint timer and an update timer counted in minutes. Nothing is
 * painted until an update succeeds and sets m_fLoaded. A left-button drag scrolls the strip under
 * the press point, and a global keyboard hook flips click-through while Ctrl+Shift are held.
 * Context-menu handlers edit symbols, feeds and options, persist them, and queue another update.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using System.Timers;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Reflection;
using System.Runtime.InteropServices;
using Licensing;

namespace WindowsApplication1
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Win32 codes: the first two are the non-client left-button-down message and the caption
        /// hit-test value. GWL_EXSTYLE indexes the extended window style, and WS_EX_TRANSPARENT is
        /// the bit SetClickThrough sets or clears so that mouse input passes to the windows
        /// beneath.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HTCAPTION = 0x2;
        public const int GWL_EXSTYLE = -20;
        public const int WS_EX_TRANSPARENT = 0x00000020;

        [DllImport("User32.dll")]
        public static extern bool ReleaseCapture();

        [DllImport("User32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        /// <summary>
        /// The scroll timer drives repaints every 15 ms on the UI thread. The price timer fires
        /// every m_iUpdateInterval minutes and, having no SynchronizingObject, raises Elapsed on a
        /// thread-pool thread.
        /// </summary>
        private System.Timers.Timer m_timerScroll = new System.Timers.Timer();
        private System.Timers.Timer m_timerUpdatePrices = new System.Timers.Timer();

        /// <summary>
        /// Per-user folder path ending in a backslash, so the file names below are appended
        /// directly to form full paths.
        /// </summary>
        private string m_sDataFolder;
        private string m_sSymbolsFile = "symbols.xml";
        private string m_sNewsFile = "news.xml";

        /// <summary>
        /// The int.MinValue coordinates act as a no-drag sentinel: no ticker view rect contains
        /// that point, so the scroll and move handlers fall through until MouseDown stores a real
        /// click.
        /// </summary>
        private Point m_ptClick = new Point(int.MinValue, int.MinValue);
        /// <summary>
        /// Last and current drag positions; their X difference becomes a ticker Offset on each
        /// mouse move.
        /// </summary>
        private Point m_ptDragLast;
        private Point m_ptDragCurrent;

        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        /// <summary>
        /// The saved click-through choice. The Ctrl+Shift hook only flips the window style
        /// temporarily and never changes this field.
        /// </summary>
        private bool m_fClickThrough;

        Config m_config;

        /// <summary>
        /// Minutes between updates; Load replaces this with the UpdateInterval config value.
        /// </summary>
        int m_iUpdateInterval = 2;
        const uint WM_WINDOWPOSCHANGED = 0x0047;

        #region Ctor

        public Form1()
        {
            InitializeComponent();

            // Always redraw even if has to be scrolled for smooth enough 
            // repositioning. Also, it auto-erases the region for us.
            //
            this.SetStyle(ControlStyles.UserPaint |
                          ControlStyles.AllPaintingInWmPaint |
                          ControlStyles.OptimizedDoubleBuffer, true);

            // Settings and data files live in a product-specific subfolder of the roaming
            // application data folder, which is created on first run.
            m_sDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            m_sDataFolder += "\\DraveZa\\" + Properties.Resources.ProductName + "\\";
            if (!Directory.Exists(m_sDataFolder))
            {
                Directory.CreateDirectory(m_sDataFolder);
            }

            // Config is loaded here so that Load can read every setting before it builds the
            // tickers.
            m_config = new Config();
            m_config.Load(m_sDataFolder + "config.xml");
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Runs on the UI thread every 15 ms. While one strip is being dragged, only the other
        /// strip is invalidated here so the drag handler alone repaints the dragged one.
        /// </summary>
        void OnScrollUpdateEvent(Object state, ElapsedEventArgs args)
        {
            // Invalidate the ticker window to redraw with the new scrolling items
            //
            Rectangle rect = ClientRectangle;

            // If they are dragging to scroll, ignore the other rect
            if (m_tickerStocks.ViewRect.Contains(m_ptClick))
            {
                rect = m_tickerNews.ViewRect;
            }
            else if (m_tickerNews.ViewRect.Contains(m_ptClick))
            {
                rect = m_tickerStocks.ViewRect;
            }

            // With no drag in progress the sentinel point lies in neither strip, so the whole
            // client area is invalidated.
            Invalidate(rect);
        }

        void OnPriceUpdateEvent(Object state, ElapsedEventArgs e)
        {
            // This runs on a thread-pool thread, so the update work stays off the UI thread, as
            // every queued UpdateProc does.
            UpdateProc(state);
        }

        void UpdateProc(Object state)
        {
            try
            {
                // Both tickers' Update calls share one Graphics created from this form, which is
                // disposed after both have run.
                using (System.Drawing.Graphics g = this.CreateGraphics())
                {
                    // Update the symbol prices
                    //
                    m_tickerStocks.Update(g);
                    m_tickerNews.Update(g);
                    // Set only after both updates succeed; until then Form1_Paint draws nothing.
                    // An exception skips these lines, so the previous timestamp is kept.
                    m_fLoaded = true;
                    m_dateLastUpdate = DateTime.Now;
                }
            }
            catch (Exception e)
            {
                // Retry queues a fresh UpdateProc on the thread pool instead of looping here.
                // Cancel leaves the next attempt to the price timer.
                if (MessageBox.Show(e.Message, "Update Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) ==
                    DialogResult.Retry)
                {
                    ThreadPool.QueueUserWorkItem(UpdateProc);
                }
            }
        }

        void MenuItemExit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// The strip always spans the full working-area width from its left edge and is 60 px tall;
        /// any Position other than "Top" places it at the bottom.
        /// </summary>
        void SetWindowDimensions()
        {
            this.Width = SystemInformation.WorkingArea.Width;
            this.Height = 60;
            this.Left = SystemInformation.WorkingArea.Left;

            String sPosition = m_config.GetValue("Position");
            switch(sPosition)
            {
                case "Top":
                    this.Top = SystemInformation.WorkingArea.Top;
                    break;
                default:
                    this.Top = SystemInformation.WorkingArea.Bottom - Height;
                    break;
             }
        }

        Boolean m_fLoaded = false;
        Ticker m_tickerStocks;
        NewsTicker m_tickerNews;
        DateTime m_dateLastUpdate;
        EventHandler m_handlerDisplaySettings;

        void Form1_Load(object sender, EventArgs e)
        {
            // Dimensions come first because the view rects below are derived from the 60 px
            // Height.
            SetWindowDimensions();

            // Handle display settings changed immediately to move the display
            // rectangle back on onto the current display memory.
            //
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged += m_handlerDisplaySettings = delegate(object o, EventArgs args)
            {
                // Stored in m_handlerDisplaySettings so that FormClosing can detach the same
                // instance. On each display change the window is re-pinned, both view rects are
                // rebuilt with the same split Load uses, and a fresh update is queued.
                Trace.WriteLine("OnDisplaySettingsChanged");
                // When display changes, resize the window
                SetWindowDimensions();

                // Resize the symbol ticker
                //
                Rectangle rect = ClientRectangle;
            
                // With Height 60 this gives 2 * 20 = 40 px for stocks; the news strip then starts
                // at Y 40 and takes 20 px. Integer division makes the thirds exact only when
                // Height is a multiple of 3.
                rect.Height = 2 * (Height / 3);
                m_tickerStocks.ViewRect = rect;

                // Resize the news ticker
                //
                rect.Y = rect.Height;
                rect.Height = Height / 3;
                m_tickerNews.ViewRect = rect;

                ThreadPool.QueueUserWorkItem(UpdateProc);
            };

            // Each Parse throws if its config value is missing or malformed, which would stop Load
            // before the tickers exist.
            Opacity = Double.Parse(m_config.GetValue("Opacity"));
            m_iUpdateInterval = int.Parse(m_config.GetValue("UpdateInterval"));
            TopMost = bool.Parse(m_config.GetValue("AlwaysOnTop"));
            // Any value other than "On", including null, leaves click-through off.
            if(m_config.GetValue("ClickThrough") == "On")
            {
                m_fClickThrough = true;
            }
            else
            {
                m_fClickThrough = false;
            }
            //set the state of click through functionality
            SetClickThrough(m_fClickThrough);

            // Stocks ticker view rect
            Rectangle rectStocks = ClientRectangle;
            rectStocks.Height = 2 * (Height / 3);

            // News ticker view rect
            Rectangle rectNews = ClientRectangle;
            rectNews.Y = rectStocks.Height;
            rectNews.Height = Height / 3;

            // Both tickers must exist before the first update is queued and before either timer
            // starts, since those handlers use them.
            m_tickerStocks = new Ticker(rectStocks);
            m_tickerStocks.FontName = m_config.GetValue("Stocks/Font");
            m_tickerStocks.ScrollSpeed = float.Parse(m_config.GetValue("Stocks/ScrollSpeed"));
            m_tickerStocks.Load(m_sDataFolder + m_sSymbolsFile);

            m_tickerNews = new NewsTicker(rectNews);
            m_tickerNews.ScrollSpeed = float.Parse(m_config.GetValue("News/ScrollSpeed"));
            m_tickerNews.FontName = m_config.GetValue("News/Font");
            m_tickerNews.Load(m_sDataFolder + m_sNewsFile);

            // Start off the first update
            ThreadPool.QueueUserWorkItem(UpdateProc);

            //Setup the timer for scrolling
            m_timerScroll.Interval = 15;                                                // In milliseconds
            m_timerScroll.SynchronizingObject = this;                                   // Invalidate on the UI thread
            m_timerScroll.Elapsed += new ElapsedEventHandler(OnScrollUpdateEvent);      // Add the event handler.
            m_timerScroll.Enabled = true;                                               // Enable it.

            //Setup the timer for price updates
            m_timerUpdatePrices.Interval = m_iUpdateInterval * 60 * 1000;               // In milliseconds
            // Example: the default of 2 minutes gives 2 * 60 * 1000 = 120000 ms.
            m_timerUpdatePrices.Elapsed += new ElapsedEventHandler(OnPriceUpdateEvent); // Add the event handler.
            m_timerUpdatePrices.Enabled = true;                                         // Enable it.

            // Install global keyboard hook (to manage click through)
            KeyboardHook.OnKeyDown += new KeyDownHandler(OnKeyDown);
            KeyboardHook.OnKeyUp += new KeyUpHandler(OnKeyUp);
            KeyboardHook.SetHook();

            // A licensed copy hides the purchase item and its separator together, so no stray
            // separator is left above Exit.
            if (Licensing.LicenseManager.Instance().State == LicenseState.Licensed)
            {
                m_contextMenu.Items.Remove(MenuItemBuyNow);
                m_contextMenu.Items.Remove(MenuSeparatorBuyNow);
            }
        }

        bool OnKeyDown(int iVKCode)
        {
            // While Ctrl and Shift are both held, each key-down applies the inverse of the saved
            // setting. Because m_fClickThrough itself is unchanged, repeated key-downs keep
            // applying the same inverted style rather than toggling back and forth.
            if (KeyState.TestKey((uint)Keys.ControlKey) && KeyState.TestKey((uint)Keys.ShiftKey))
            {
                SetClickThrough(!m_fClickThrough);
            }

            return (true);
        }

        bool OnKeyUp(int iVKCode)
        {
            // Once both modifiers are released, the window style returns to the saved setting.
            if (!KeyState.TestKey((uint)Keys.ControlKey) && !KeyState.TestKey((uint)Keys.ShiftKey))
            {
                SetClickThrough(m_fClickThrough);
            }

            return (true);
        }

        void SetClickThrough(Boolean fClickThrough)
        {
            // Only the WS_EX_TRANSPARENT bit changes; the other extended-style bits read here are
            // written back as they were.
            int wl = GetWindowLong(this.Handle, GWL_EXSTYLE);
            if (fClickThrough)
            {
                SetWindowLong(this.Handle, GWL_EXSTYLE, wl | WS_EX_TRANSPARENT);
            }
            else
            {
                //resets the click through flag
                SetWindowLong(this.Handle, GWL_EXSTYLE,wl & ~WS_EX_TRANSPARENT);
            }
        }
        #endregion

        private void Form1_Paint(object sender, PaintEventArgs e)
        {
            if (!m_fLoaded)
            {
                return;
            }

            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

            Boolean fDrawStocks = false;
            Boolean fDrawNews = false;

            // Each flag is true only when the clip rectangle covers that whole strip, as when
            // OnScrollUpdateEvent invalidates the strip's full view rect. A partial clip yields
            // false, and both tickers receive Draw either way.
            if (e.ClipRectangle.Contains(m_tickerStocks.ViewRect))
            {
                fDrawStocks = true;
            }

            if (e.ClipRectangle.Contains(m_tickerNews.ViewRect))
            {
                fDrawNews = true;
            }

            m_tickerStocks.Draw(e.Graphics, fDrawStocks);
            m_tickerNews.Draw(e.Graphics, fDrawNews);
        }

        private void MenuItemEditSymbols_Click(object sender, EventArgs e)
        {
            EditSymbolsDlg dlg = new EditSymbolsDlg();

            // The dialog starts with the current symbols in ticker order.
            foreach (TickerItem item in m_tickerStocks.Items)
            {
                dlg.Symbols.Add(item.Symbol);
            }

            // Closing with OK but no edits skips the rebuild, save and update.
            if (dlg.ShowDialog(this) == DialogResult.OK && dlg.Modified)
            {
                List<TickerItem> newitems = new List<TickerItem>();

                foreach (String sSymbol in dlg.Symbols)
                {
                    // An existing item object is reused for each symbol still listed, and only new
                    // symbols get a fresh TickerItem sized to the stocks view rect. The new list
                    // follows the dialog's order, and symbols removed there are dropped.
                    TickerItem item = m_tickerStocks.FindBySymbol(sSymbol);
                    if (item == null)
                    {
                        item = new TickerItem(sSymbol, m_tickerStocks.ViewRect);
                    }

                    newitems.Add(item);
                }

                // The list is saved before the update is queued, so the symbols file matches the
                // ticker even if the update fails.
                m_tickerStocks.ReplaceItems(newitems);
                m_tickerStocks.Save(m_sDataFolder + m_sSymbolsFile);
                ThreadPool.QueueUserWorkItem(UpdateProc);
            }
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The hook is removed and the timers stopped so no callback touches the form after it
            // closes. SystemEvents is static, so the display handler must be detached using the
            // same delegate instance.
            KeyboardHook.UnsetHook();
            m_timerScroll.Stop();
            m_timerUpdatePrices.Stop();
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged -= m_handlerDisplaySettings;
        }

        private void MenuItemUpdateNow_Click(object sender, EventArgs e)
        {
            // Queues an immediate update off the UI thread; the timer schedule is unchanged.
            ThreadPool.QueueUserWorkItem(UpdateProc);
        }

        #region Mouse Drag Handlers
        private void Form1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Mouse up drag

                m_ptClick = e.Location;
                // The drag starts with the last point equal to the press point, so the first
                // move's offset is measured from where the button went down.
                m_ptDragLast = m_ptClick;
                m_ptDragCurrent = e.Location;
            }
        }

        private void Form1_MouseMove(object sender, MouseEventArgs e)
        {
            // Mouse up drag
            if (e.Button == MouseButtons.Left && Capture)
            {
                // The form holds mouse capture while the left button stays down after a press on
                // it, so this branch runs only during a drag.
                m_ptDragCurrent = e.Location;

                Rectangle rect = new Rectangle();

                if (m_tickerStocks.ViewRect.Contains(m_ptClick))
                {
                    rect = m_tickerStocks.ViewRect;
                    // The strip that received the press keeps scrolling even if the cursor leaves
                    // it. Offset is the X change since the previous move: from X 100 to 104 it is
                    // 4, and leftward moves give negative values.
                    m_tickerStocks.Offset = (m_ptDragCurrent.X - m_ptDragLast.X);
                }
                else if (m_tickerNews.ViewRect.Contains(m_ptClick))
                {
                    rect = m_tickerNews.ViewRect;
                    m_tickerNews.Offset = (m_ptDragCurrent.X - m_ptDragLast.X);
                }

                // If the press was in neither strip, rect stays empty and no ticker offset
                // changes.
                m_ptDragLast = m_ptDragCurrent;
                Invalidate(rect);
            }
        }

        private void Form1_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                m_ptDragCurrent = e.Location;

                // Both offsets are cleared on release, and then the sentinel restores full-window
                // invalidation in OnScrollUpdateEvent.
                m_tickerStocks.ResetOffset();
                m_tickerNews.ResetOffset();

                m_ptClick.X = int.MinValue;
                m_ptClick.Y = int.MinValue;
            }
        }
        #endregion

        private void Form1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // The double-click goes to whichever strip contains the cursor, testing the stocks
            // strip first.
            if (m_tickerStocks.ViewRect.Contains(e.Location))
            {
                m_tickerStocks.Activate(e.Location);
            }
            else if (m_tickerNews.ViewRect.Contains(e.Location))
            {
                m_tickerNews.Activate(e.Location);
            }
        }

        private Boolean IsLaunchStartEnabled()
        {
            // Reports whether the per-user Run key holds the TelnoTia value. A missing key leaves
            // key null, and the resulting exception is caught, so any failure reads as not
            // enabled.
            Boolean fStarted = false;

            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(
                        "Software\\Microsoft\\Windows\\CurrentVersion\\Run"))
                {
                    if (key.GetValue("TelnoTia") != null)
                    {
                        fStarted = true;
                    }
                }
            }
            catch (Exception e)
            {
                fStarted = false;
                Trace.WriteLine(String.Format("Exception while accessing registry: {0}", e.Message));
            }

            return (fStarted);
        }

        private void SetLaunchAtStart(Boolean fSet)
        {
            try
            {
                // Opened writable. Setting stores the running assembly's path under TelnoTia, and
                // clearing deletes that value. Deleting a value that is not present throws, and
                // the catch below only traces it.
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(
                        "Software\\Microsoft\\Windows\\CurrentVersion\\Run", true))
                {
                    if (fSet)
                    {
                        // Set the application to launch at startup by setting
                        // key
                        //
                        key.SetValue("TelnoTia", Assembly.GetExecutingAssembly().Location);
                    }
                    else
                    {
                        // Remove the application from launching at startup
                        //
                        key.DeleteValue("TelnoTia");
                    }
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(String.Format("Exception while accessing registry: {0}", e.Message));
            }
        }

        private void MenuItemOptions_Click(object sender, EventArgs e)
        {
            // Transparency and scroll-speed changes are applied live through these events while
            // the dialog is open; everything else waits for OK.
            OptionsDlg dlg = new OptionsDlg();
            dlg.OnTransparencyChanged += new TransparencyChanged(OnTransparencyChanged);
            dlg.Transparency = this.Opacity;
            dlg.ClickThrough = m_fClickThrough;
            // Any Position other than "Top" counts as bottom, matching SetWindowDimensions.
            dlg.PositionBottom = (m_config.GetValue("Position") != "Top");
            dlg.AlwaysOnTop = this.TopMost;
            dlg.LaunchAtStartup = IsLaunchStartEnabled();
            dlg.UpdateInterval = m_iUpdateInterval;

            dlg.ScrollSpeedStocks = m_tickerStocks.Offset;
            dlg.ScrollSpeedNews = m_tickerNews.Offset;

            dlg.StocksFont = m_tickerStocks.Font;
            dlg.NewsFont = m_tickerNews.Font;

            dlg.OnScrollSpeedChanged += new ScrollSpeedChanged(OnScrollSpeedChanged);
            dlg.OnNewsScrollSpeedChanged += new ScrollSpeedChanged(OnNewsScrollSpeedChanged);

            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                // Opacity is saved from the form itself, which the transparency event has already
                // updated.
                m_config.SetValue("Opacity", this.Opacity.ToString());
                this.TopMost = dlg.AlwaysOnTop;
                m_config.SetValue("AlwaysOnTop", dlg.AlwaysOnTop.ToString());
                SetLaunchAtStart(dlg.LaunchAtStartup);

                // Set clickthrough parameter
                //
                m_fClickThrough = dlg.ClickThrough;
                SetClickThrough(m_fClickThrough);
                // Written as "On" or "Off", the strings Load compares against.
                m_config.SetValue("ClickThrough", m_fClickThrough ? "On" : "Off");

                // If moved to top or bottom, update the location
                //
                if (dlg.PositionBottom)
                {
                    // Example: a working-area bottom of 1040 with Height 60 places the strip at
                    // Top 980.
                    this.Top = SystemInformation.WorkingArea.Bottom - Height;
                    m_config.SetValue("Position", "Bottom");
                }
                else
                {
                    this.Top = SystemInformation.WorkingArea.Top;
                    m_config.SetValue("Position", "Top");
                }

                // Set the update interval
                //
                m_iUpdateInterval = dlg.UpdateInterval;
                // Setting Interval on an enabled System.Timers.Timer restarts its count, so the
                // next update comes one full new interval from now.
                m_timerUpdatePrices.Interval = m_iUpdateInterval * 60 * 1000;
                m_config.SetValue("UpdateInterval", m_iUpdateInterval.ToString());

                // Set the scroll speeds
                //
                m_config.SetValue("Stocks/ScrollSpeed", dlg.ScrollSpeedStocks.ToString());
                m_config.SetValue("News/ScrollSpeed", dlg.ScrollSpeedNews.ToString());

                // Handle font changes
                //
                if (m_tickerStocks.Font != dlg.StocksFont)
                {
                    m_tickerStocks.Font = dlg.StocksFont;
                    m_config.SetValue("Stocks/Font", m_tickerStocks.Font.Name);
                    using (Graphics g = CreateGraphics())
                    {
                        m_tickerStocks.RecalculateSizes(g);
                    }
                }

                if (m_tickerNews.Font != dlg.NewsFont)
                {
                    m_tickerNews.Font = dlg.NewsFont;
                    m_config.SetValue("News/Font", m_tickerNews.Font.Name);
                    using (Graphics g = CreateGraphics())
                    {
                        m_tickerNews.RecalculateSizes(g, null);
                    }
                }

                // Save configuration
                //
                m_config.Save(m_sDataFolder + "config.xml");
            }
        }

        void OnTransparencyChanged(Double dOpacity)
        {
            this.Opacity = dOpacity;
        }

        void OnScrollSpeedChanged(float fScrollSpeed)
        {
            m_tickerStocks.ScrollSpeed = fScrollSpeed;
        }

        void OnNewsScrollSpeedChanged(float fScrollSpeed)
        {
            m_tickerNews.ScrollSpeed = fScrollSpeed;
        }

        private void MenuItemEditNews_Click(object sender, EventArgs e)
        {
            EditNewsFeedsDlg dlg = new EditNewsFeedsDlg();

            // The dialog starts with the current feed URIs.
            foreach (String sFeedURI in m_tickerNews.FeedURIs)
            {
                dlg.Items.Add(sFeedURI);
            }
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                // On OK the feed list is replaced with the dialog's entries in their order, then
                // saved, and an update is queued.
                m_tickerNews.FeedURIs.Clear();

                foreach (System.Windows.Forms.ListViewItem item in dlg.Items)
                {
                    m_tickerNews.FeedURIs.Add(item.Text);
                }

                m_tickerNews.Save(m_sDataFolder + m_sNewsFile);
                ThreadPool.QueueUserWorkItem(UpdateProc);
            }
        }

        private void MenuItemBuyNow_Click(object sender, EventArgs e)
        {
            // Appends the license's unique id to the purchase address from resources;
            // Process.Start opens the result with the shell's default handler.
            System.Diagnostics.Process.Start(Properties.Resources.PurchaseURL
                                        + Licensing.LicenseManager.Instance().Data.UniqueId);
        }

        private void Form1_LocationChanged(object sender, EventArgs e)
        {
            // Any move, whether a drag or a change made by another program, snaps the strip back
            // to its pinned bounds.
            Trace.WriteLine("OnLocationChanged");
            SetWindowDimensions();
        }

        /// <summary>
        /// WM_WINDOWPOSCHANGED re-applies the layout after default handling has taken the new
        /// bounds, keeping the strip pinned even when moved by other means.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if(m.Msg == WM_WINDOWPOSCHANGED)
            {
                Trace.WriteLine("OnWindowPosChanged");
                SetWindowDimensions();
            }
        }
    }
}
