using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using Infragistics.Win;
using SecurePack.Controls;
using SecurePackCommon;

namespace SecurePack.Splash
{
    /// <summary>
    /// Trida reprezentujici okno s  trida zajistujici zobrazeni okna s Loga programu
    /// </summary>
    public class SplashScreen : SForm
    {
        #region Constants

        /// <summary>
        /// Interval 
        /// </summary>
        private const int TIMER_INTERVAL = 50;

        /// <summary>
        /// Nazev Sekce v registrech s nastavenim obrazovky
        /// </summary>
        private const string REG_KEY_INITIALIZATION = @"Initialization";

        /// <summary>
        /// Increment progress baru v milisekundach
        /// </summary>
        private const string REGVALUE_PB_MILISECOND_INCREMENT = @"Increment";

        private const string REGVALUE_PB_PERCENTS = @"Percents";
        #endregion

        #region Private atributes
       
        #region Private static members
        
        /// <summary>
        /// Instance toho okna, muze existovat max jedno
        /// </summary>
        static SplashScreen ms_frmSplash = null;
        
        /// <summary>
        /// Thread vlakno(proces), ve kterem bezi zobrazeni toho okna
        /// </summary>
        static Thread ms_oThread = null;

        /// <summary>
        /// Zamek pro registraci a zavreni okna mezi vlakny
        /// </summary>
        static readonly object ms_oLock = new object();

        /// <summary>
        /// Kontejner komponent okna
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Prvek, ktery zajistuje periodicke volani StopWatch eventu
        /// </summary>
        private System.Windows.Forms.Timer timer1;

        /// <summary>
        /// Textova hodnota Copyrigtu
        /// </summary>
        private Infragistics.Win.Misc.UltraLabel lblCopyright;

        /// <summary>
        /// Textova hodnota Verze programu
        /// </summary>
        private Infragistics.Win.Misc.UltraLabel lblVersion;

        /// <summary>
        /// Textova hodnota Stavu
        /// </summary>
        private Infragistics.Win.Misc.UltraLabel lblStatus;

        /// <summary>
        /// status 
        /// </summary>
        private static string ms_sStatus;
        #endregion

        /// <summary>
        /// Posledni percento prenutého PB
        /// </summary>
        private double m_dblLastCompletionFraction;

        private bool m_bFirstLaunch;

        private int m_iActualTicks;
        #endregion

        #region Deconstructor
        /// <summary>
        /// Destructor. Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Initializing
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashScreen));
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.lblCopyright = new Infragistics.Win.Misc.UltraLabel();
            this.lblVersion = new Infragistics.Win.Misc.UltraLabel();
            this.lblStatus = new Infragistics.Win.Misc.UltraLabel();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // lblCopyright
            // 
            this.lblCopyright.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            appearance13.BackColor = System.Drawing.Color.Transparent;
            appearance13.TextHAlignAsString = "Left";
            appearance13.TextVAlignAsString = "Bottom";
            this.lblCopyright.Appearance = appearance13;
            this.lblCopyright.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblCopyright.Location = new System.Drawing.Point(12, 367);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new System.Drawing.Size(307, 23);
            this.lblCopyright.TabIndex = 6;
            this.lblCopyright.Text = "publisher";
            // 
            // lblVersion
            // 
            this.lblVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            appearance14.BackColor = System.Drawing.Color.Transparent;
            appearance14.TextHAlignAsString = "Right";
            appearance14.TextVAlignAsString = "Bottom";
            this.lblVersion.Appearance = appearance14;
            this.lblVersion.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblVersion.Location = new System.Drawing.Point(325, 367);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(300, 23);
            this.lblVersion.TabIndex = 7;
            this.lblVersion.Text = "version";
            // 
            // lblStatus
            // 
            this.lblStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance12.BackColor = System.Drawing.Color.Transparent;
            appearance12.TextHAlignAsString = "Center";
            appearance12.TextVAlignAsString = "Middle";
            this.lblStatus.Appearance = appearance12;
            this.lblStatus.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblStatus.Location = new System.Drawing.Point(12, 318);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(613, 23);
            this.lblStatus.TabIndex = 8;
            this.lblStatus.Text = "Status text...";
            // 
            // SplashScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.LightGray;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(637, 402);
            this.ControlBox = false;
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblCopyright);
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 225);
            this.Name = "SplashScreen";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Inkrement w v % celkovee delky animace, kdy je nastavovana Opacity Formu na jeho zakladni hodnotu
        /// </summary>
        private double m_dblOpacityIncrement = 0.09;

        /// <summary>
        /// Dekrement w v % celkovee delky animace, kdy je nastavovana Opacity Formu na minimalni hodnotu
        /// </summary>
        private double m_dblOpacityDecrement = 0.09;

        /// <summary>
        /// o kolik se zvetsuje progressbar na urovni Pb
        /// </summary>
        private double m_dblPBIncrementPerTimerInterval = 0.015;

        #region Constructors
        /// <summary>
        /// Konstruktor tridy
        /// </summary>
        public SplashScreen()
        {
            this.InitializeComponent();

            this.lblCopyright.Text = "Copyright © 2010 RENBERA, s.r.o.";
            
            // Starts fully transparent and is faded in by the timer.
            this.Opacity = 0;
            this.timer1.Interval = TIMER_INTERVAL;
            this.timer1.Start();

            // Must run after InitializeComponent, which loads the background image that sets the
            // window size.
            this.ClientSize = this.BackgroundImage.Size;

            this.lblStatus.Text = string.Empty;

            this.lblCopyright.Text = "Copyright © 2010 RENBERA, s.r.o.";

            this.lblVersion.Text = "Verze " + AssemblyInfo._ApplicationVersionWithReleaseDate; ;
        }
        #endregion

        #region Public static Methods

        /// <summary>
        /// Starts the splash on its own background thread with its own message loop. Calls are
        /// ignored while a splash instance is still registered, so at most one is shown.
        /// </summary>
        public static void ShowSplashScreen()
        {
            // If the form is already on the display, ignore this call.
            if (SplashScreen.ms_frmSplash != null)
                return;

            SplashScreen.ms_sStatus = string.Empty;

            // Show the form on a seperate thread.
            SplashScreen.ms_oThread = new Thread(new ThreadStart(SplashScreen.ShowForm));
            // A background thread does not keep the process alive once the application's
            // foreground threads have ended.
            SplashScreen.ms_oThread.IsBackground = true;
            SplashScreen.ms_oThread.Start();
        }

        public static SplashScreen _SplashForm
        {
            // Null before the splash thread has created the form and again after CloseForm.
            get { return SplashScreen.ms_frmSplash; }
        }

        private static void ShowForm()
        {
            // The form is created on the splash thread, so its controls and timer belong to that
            // thread and its loop.
            SplashScreen frmSplash = new SplashScreen();
            lock (SplashScreen.ms_oLock)
            {
                // If CloseForm already ran for this thread, the form fades out instead of registering.
                if (SplashScreen.ms_oThread == Thread.CurrentThread)
                    SplashScreen.ms_frmSplash = frmSplash;
                else
                    frmSplash.m_dblOpacityIncrement = -frmSplash.m_dblOpacityDecrement;
            }
            Application.Run(frmSplash);
        }

        /// <summary>
        /// Does not close the window directly. It turns the opacity step negative, so the timer on
        /// the splash thread fades the form out and closes it there. The statics are cleared so a
        /// new splash can be started.
        /// </summary>
        public static void CloseForm()
        {
            lock (SplashScreen.ms_oLock)
            {
                if (SplashScreen.ms_frmSplash != null && !SplashScreen.ms_frmSplash.IsDisposed)
                {
                    ms_frmSplash.m_dblOpacityIncrement = -ms_frmSplash.m_dblOpacityDecrement;
                }

                SplashScreen.ms_oThread = null;
                SplashScreen.ms_frmSplash = null;
            }
        }

        /// <summary>
        /// Only stores the text. The next timer tick copies it to the label on the splash thread,
        /// so callers never touch the control.
        /// </summary>
        public static void SetStatus(string newStatus)
        {
            SplashScreen.ms_sStatus = newStatus;
        }

        /// <summary>
        /// Invent, ktera je periodicky volana prvkem timer1
        /// 
        /// Provadi animaci Formu, kdy jej "postupnen objevuje" a "postupne zataji"
        /// 
        /// Dale aktualizuje Status akce
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer1_Tick(object sender, EventArgs e)
        {
            this.lblStatus.Text = ms_sStatus;
            // A positive step means fading in; after CloseForm it is negative and the form fades
            // out. At 0.09 per 50 ms tick, full opacity takes 12 ticks (about 0.6 s), because
            // Form.Opacity clamps 1.08 to 1.
            if (m_dblOpacityIncrement > 0)
            {
                m_iActualTicks++;

                if (this.Opacity < 1)
                    this.Opacity += m_dblOpacityIncrement;
            }
            else
            {
                // Close runs only once opacity has reached 0. That ends Application.Run on the
                // splash thread.
                if (this.Opacity > 0)
                    this.Opacity += m_dblOpacityIncrement;
                else
                    this.Close();
            }

            // Grows by 0.015 every 50 ms tick, which is 0.3 per second.
            if (m_bFirstLaunch == false)
                m_dblLastCompletionFraction += m_dblPBIncrementPerTimerInterval;
        }
        #endregion
    }
}
