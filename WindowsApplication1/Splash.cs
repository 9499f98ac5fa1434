namespace WindowsApplication1 
{
    using System;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;
    using System.Timers;
    using System.Diagnostics;
    using System.ComponentModel;

    /// <summary>
    /// Splash form for EliteTicker
    /// </summary>
    public class Splash : Form 
    {        
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Link to the web site
        /// </summary>
        private System.Windows.Forms.LinkLabel m_linkWebSite;

        /// <summary>
        /// Link to send an email
        /// </summary>
        private System.Windows.Forms.LinkLabel m_linkEmail;

        /// <summary>
        /// Text box showing the product code
        /// </summary>
        private System.Windows.Forms.TextBox m_textProductCode;

        /// <summary>
        /// Status text drawn on the splash
        /// </summary>
        private string m_sStatus;

        /// <summary>
        ///  property for whether the close on click is allowed
        /// </summary>
        private bool m_fAllowClose;

        /// <summary>
        /// timer used to close the window after a timeout period
        /// </summary>
        private System.Timers.Timer m_timerClose;

        /// <summary>
        /// Timer used to implement the fade out effect 
        /// </summary>
        private System.Windows.Forms.Timer m_timerFade;

        /// <summary>
        /// thread that the UI runs on
        /// </summary>
        private Thread m_thread;

        /// <summary>
        /// whether a fade has been requested through the property
        /// </summary>
        private bool m_fFade = true;

        /// <summary>
        /// how quickly we do a fade
        /// </summary>
        private double m_dFadeInc = 0.1;

        /// <summary>
        /// event used to signal that we are complete
        /// </summary>
        private ManualResetEvent m_eventDone = new ManualResetEvent(false);

        /// <summary>
        /// event used to signal that the form is shown by the splash thread
        /// </summary>
        private ManualResetEvent m_eventShown = new ManualResetEvent(false);

        /// <summary>
        /// Delegate used to marshal ShowLinks onto the UI thread
        /// </summary>
        private delegate void ShowLinksDelegate();

        /// <summary>
        /// Initializes a new instance of the <see cref="Splash"/> class.
        /// </summary>
        public Splash()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_linkWebSite = new System.Windows.Forms.LinkLabel();
            this.m_linkEmail = new System.Windows.Forms.LinkLabel();
            this.m_textProductCode = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // m_linkWebSite
            // 
            this.m_linkWebSite.AutoSize = true;
            this.m_linkWebSite.BackColor = System.Drawing.Color.Transparent;
            this.m_linkWebSite.LinkColor = System.Drawing.Color.Navy;
            this.m_linkWebSite.Location = new System.Drawing.Point(28, 257);
            this.m_linkWebSite.Name = "m_linkWebSite";
            this.m_linkWebSite.Size = new System.Drawing.Size(104, 13);
            this.m_linkWebSite.TabIndex = 0;
            this.m_linkWebSite.TabStop = true;
            this.m_linkWebSite.Text = "EliteTicker Web Site";
            this.m_linkWebSite.Visible = false;
            this.m_linkWebSite.LinkClicked += new LinkLabelLinkClickedEventHandler(this.m_linkWebSite_LinkClicked);
            // 
            // m_linkEmail
            // 
            this.m_linkEmail.AutoSize = true;
            this.m_linkEmail.BackColor = System.Drawing.Color.Transparent;
            this.m_linkEmail.LinkColor = System.Drawing.Color.Navy;
            this.m_linkEmail.Location = new System.Drawing.Point(216, 257);
            this.m_linkEmail.Name = "m_linkEmail";
            this.m_linkEmail.Size = new System.Drawing.Size(46, 13);
            this.m_linkEmail.TabIndex = 1;
            this.m_linkEmail.TabStop = true;
            this.m_linkEmail.Text = "Email us";
            this.m_linkEmail.Visible = false;
            this.m_linkEmail.LinkClicked += new LinkLabelLinkClickedEventHandler(this.m_linkEmail_LinkClicked);
            // 
            // m_textProductCode
            // 
            this.m_textProductCode.Location = new System.Drawing.Point(31, 234);
            this.m_textProductCode.Name = "m_textProductCode";
            this.m_textProductCode.ReadOnly = true;
            this.m_textProductCode.Size = new System.Drawing.Size(274, 20);
            this.m_textProductCode.TabIndex = 2;
            this.m_textProductCode.Visible = false;
            // 
            // Splash
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.Black;
            this.BackgroundImage = global::WindowsApplication1.Properties.Resources.TickerSplash;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(346, 340);
            this.Controls.Add(this.m_textProductCode);
            this.Controls.Add(this.m_linkEmail);
            this.Controls.Add(this.m_linkWebSite);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Splash";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Splash";
            this.TopMost = true;
            this.Load += new EventHandler(this.Splash_Load);
            this.Paint += new PaintEventHandler(this.Splash_Paint);
            this.MouseClick += new MouseEventHandler(this.Splash_MouseClick);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
                        
        #endregion

        /// <summary>
        /// Invoke the invalidation in a thread-safe way
        /// </summary>
        private void InvokeInvalidate()
        {
            // The form's handle belongs to the splash thread started by Start. Calls from other
            // threads are queued with BeginInvoke, and the caller does not wait for the repaint.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(() =>
                    {
                        this.Invalidate();
                    }));
            }
            else
            {
                this.Invalidate();
            }
        }

        #region Properties
        
        /// <summary>
        /// Gets or sets the Status 
        /// </summary>
        public string Status
        {
            get
            {
                return m_sStatus;
            }

            set
            {
                // The status is drawn in Paint rather than held by a control, so setting it from
                // any thread forces a repaint.
                m_sStatus = value;
                InvokeInvalidate();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a mouse click will cause the form to be closed.
        /// </summary>
        public bool AllowClose
        {
            get
            {
                return m_fAllowClose;
            }

            // If this is set true before the close timer expires, the expiry starts the fade-out
            // directly instead of waiting for a click.
            set
            {
                m_fAllowClose = value;
            }
        }

        /// <summary>
        /// Sets a value indicating whether the form will go in with a fade effect
        /// </summary>
        public bool Fade
        {
            // This is read only in Splash_Load, so it must be set before Start to have any effect.
            set
            {
                m_fFade = value;
            }
        }

        #endregion 

        /// <summary>
        /// Load event for the form
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">The event arguments</param>
        private void Splash_Load(object sender, EventArgs e)
        {
            // create a timer with a tick event; the fade-out on close uses it too
            m_timerFade = new System.Windows.Forms.Timer();
            // Ticks of 50 ms with a step of 0.1 give a fade of about ten ticks, roughly half a
            // second.
            m_timerFade.Interval = 50;
            m_timerFade.Tick += new EventHandler(FadeTimerEvent);

            // start the fade in 
            if (m_fFade == true)
            {
                // start the timer
                m_timerFade.Start();          
            }

            // With a fade the form starts fully transparent so the fade timer can raise opacity
            // from zero; this runs before the form is first shown.
            Opacity = m_fFade ? 0 : 1;
            TopMost = true;
        }

        /// <summary>
        /// Signals Start once the form is on the screen.
        /// </summary>
        /// <param name="e">The event arguments</param>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            m_eventShown.Set();
        }

        /// <summary>
        /// Shows or hides the form on the splash thread, whichever thread sets Visible.
        /// </summary>
        /// <param name="value">true to show the form</param>
        protected override void SetVisibleCore(bool value)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => SetVisibleCore(value)));
            }
            else
            {
                base.SetVisibleCore(value);
            }
        }

        /// <summary>
        /// Starts this instance.
        /// </summary>
        public void Start()
        {
            // kick off the thread
            m_thread = new Thread(SplashThread);
            // A background thread does not keep the process alive if the main form exits while the
            // splash is still up.
            m_thread.IsBackground = true;
            m_thread.Start();

            // The form's handle must belong to the splash thread before other threads use it.
            m_eventShown.WaitOne();
       }

        /// <summary>
        /// Stop this instance.
        /// </summary>
        public void Stop()
        {
        }

        /// <summary>
        /// Splashes the thread.
        /// </summary>
        private void SplashThread()
        {
            // This runs a separate message loop, so the form and its controls belong to this
            // thread. Closing the form ends the loop and the thread.
            Application.Run(this);
        }

        /// <summary>
        /// Closes the splash. Tries to create a timer and then sets the event handler for the timer
        /// to an event that will close the splash when it completes
        /// </summary>
        /// <param name="iTimeout">The timeout in milliseconds.</param>
        public void CloseSplash(int iTimeout)
        {
            // iTimeout must be positive, since System.Timers.Timer rejects an interval of zero or
            // less. SynchronizingObject below routes Elapsed through this form, so CloseTimerEvent
            // runs on the splash thread and may touch controls. Calls from other threads are
            // re-posted there too, so only that thread touches the close timer.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(() => CloseSplash(iTimeout)));
                return;
            }

            Trace.WriteLine(string.Format("Closing splash. Timeout = {0}", iTimeout));

            // stop any existing close timer
            if (m_timerClose != null)
            {
                // A new call replaces any pending close, so only the latest timeout takes effect.
                m_timerClose.Stop();
                m_timerClose.Close();
            }

            // create the timer
            m_timerClose = new System.Timers.Timer();

            // set the requested timeout
            m_timerClose.Interval = iTimeout;

            // set the sync to this form
            m_timerClose.SynchronizingObject = this;

            // CloseTimerEvent handles the timer expiry
            m_timerClose.Elapsed += new ElapsedEventHandler(CloseTimerEvent);

            // start the timer
            m_timerClose.Start();            
        }

        /// <summary>
        /// Closes the time event.
        /// </summary>
        /// <param name="state">The state.</param>
        /// <param name="e">The <see cref="System.Timers.ElapsedEventArgs"/> instance containing the event data.</param>
        private void CloseTimerEvent(Object state, ElapsedEventArgs e) 
        {
            // stop the close timer 
            m_timerClose.Stop();
            // Discarding the timer makes each close request fire only once; it would otherwise
            // repeat at every interval.
            m_timerClose.Close();
            m_timerClose = null;

            Trace.WriteLine("Entered CloseTimerEvent");

            // If the timer expires before AllowClose is set, it only shows the product code and a
            // click prompt. The click then calls CloseSplash(10), and that expiry takes the
            // fade-out branch.
            if (m_fAllowClose == true)
            {
                Trace.WriteLine("Starting fade out timer");

                // now the splash can be closed but only after the fade out is complete ..
                m_dFadeInc = -Math.Abs(m_dFadeInc);
                // A negative step turns the same fade timer into a fade-out, also when a second
                // click comes during it. For example, 0.1 becomes -0.1, and opacity falls from 1.0
                // to 0 in about ten ticks.
                m_timerFade.Start();
            }
            else
            {
                // set the UID
                m_textProductCode.Text = Licensing.LicenseManager.Instance().Data.UniqueId;

                // Appending goes through the Status setter, so the prompt is repainted.
                Status += "\nClick to continue.";

                // allow close AFTER the timer has expired
                m_fAllowClose = true;

                // set the cursor to hand so they know they can click to close it
                this.Cursor = Cursors.Hand;
            }                
        }

        /// <summary>
        /// Fades the timer event.
        /// </summary>
        /// <param name="o">The o.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void FadeTimerEvent(object o, EventArgs e)
        {
            // Form.Opacity is clamped to the range 0 to 1, so steps that overshoot settle on the
            // bounds and the checks below use >= and <=.
            Opacity += m_dFadeInc;

            if (Opacity >= 1.0)
            {
                // stop the fade transpancy thing ...   
                m_timerFade.Stop();
            }

            // This is the only place the done event is set. It releases Wait, then closing the
            // form ends the splash thread's message loop.
            if (Opacity <= 0.0)
            {
                // stop the fade out
                m_timerFade.Stop();

                // signal that we are done
                m_eventDone.Set();

                // actually close this puppy now
                this.Close();
            }                       
        }

        /// <summary>
        /// Draws the status text.
        /// </summary>
        /// <param name="sText">The s text.</param>
        /// <param name="g">The g.</param>
        /// <param name="cx">The cx.</param>
        /// <param name="cy">The cy.</param>
        private void DrawStatusText(string sText, Graphics g, int cx, int cy)
        {
            // A new font is created and disposed on every paint. The text wraps inside a box from
            // x 10 to the right edge and from y 185 to 289; with the 346-pixel client width the
            // box is 336 wide.
            using (Font font = new Font("Tahoma", 8.0f, FontStyle.Bold))
            {
                // set the size of the string 
                RectangleF rect = new RectangleF(10, 185, cx - 10, 104);

                // create a format for the string
                using (StringFormat sf = new StringFormat())
                {
                    // strings will be left aligned 
                    sf.Alignment = StringAlignment.Near;

                    // draw the string in navy
                    g.DrawString(sText, font, Brushes.Navy, rect, sf);
                }
            }
        }

        /// <summary>
        /// Handles the Paint event of the Splash control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.PaintEventArgs"/> instance containing the event data.</param>
        private void Splash_Paint(object sender, PaintEventArgs e)
        {
            DrawStatusText(m_sStatus, e.Graphics, this.ClientSize.Width, this.ClientSize.Height);      
        }

        /// <summary>
        /// Handles the MouseClick event of the Splash control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void Splash_MouseClick(object sender, MouseEventArgs e)
        {
            // Clicks made before the close timer first expires are ignored.
            Trace.WriteLine(string.Format("Clicked on splash screen. AllowClose = {0}", m_fAllowClose));

            // if we are allowed to close then do so
            if (m_fAllowClose == true)
            {
                // close it and go to the app 
                CloseSplash(10);
            }
        }

        /// <summary>
        /// Handles the LinkClicked event of the m_linkWebSite control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.LinkLabelLinkClickedEventArgs"/> instance containing the event data.</param>
        private void m_linkWebSite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Trace.WriteLine(string.Format("Launching website {0}", Thread.CurrentThread.ManagedThreadId));

            // The link is launched on a pool thread, so starting it does not stall the splash
            // thread's message loop.
            ThreadPool.QueueUserWorkItem(state =>
                {     
                    Process.Start(Properties.Resources.PurchaseURL + Licensing.LicenseManager.Instance().Data.UniqueId);               
                });
            // Dropping TopMost lets the opened window come in front of the splash.
            this.TopMost = false;
        }

        /// <summary>
        /// Handles the LinkClicked event of the m_linkEmail control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.LinkLabelLinkClickedEventArgs"/> instance containing the event data.</param>
        private void m_linkEmail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Trace.WriteLine("Launching email");

            // %0D%0A is a URL-encoded line break, so the version and build follow the unique id on
            // a new line.
            Process.Start(Properties.Resources.ProductEmail + Licensing.LicenseManager.Instance().Data.UniqueId + "%0D%0AVersion: " + Properties.Resources.ProductVersion + "." + Properties.Resources.ProductBuild);                
            this.TopMost = false;
        }

        /// <summary>
        /// Shows the links.
        /// </summary>
        public void ShowLinks()
        {
            // This may be called from any thread. Off the splash thread it re-posts itself with
            // BeginInvoke and returns at once.
            if (this.InvokeRequired == true)
            {
                Trace.WriteLine("ShowLinks - InvokeRequired");
                this.BeginInvoke(new ShowLinksDelegate(ShowLinks));
            }
            else
            {
                Trace.WriteLine("ShowLinks");
                m_linkWebSite.Visible = true;
                m_linkEmail.Visible = true;

                // set the data and make the control visible
                m_textProductCode.Visible = true;
                m_textProductCode.Text = Licensing.LicenseManager.Instance().Data.UniqueId;
            }
        }

        /// <summary>
        /// Waits this instance.
        /// </summary>
        public void Wait()
        {
            // wait for the event
            Trace.WriteLine("Waiting for close event ...");
            // This blocks until the fade-out reaches zero opacity. The event is manual-reset, so
            // once it is set every later call returns immediately.
            m_eventDone.WaitOne();
            Trace.WriteLine("Event set");
        }
    }
}
