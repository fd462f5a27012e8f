/*
 * Shows two count labels and an optional date-range filter. Ticking the check box shows or hides
 * the date pickers and raises NavigatorPanelInfoUpdated. Picker changes raise it too, but only
 * while the filter is on. Handlers then read _NavigatorPanelInfo, which copies the current control
 * state into one shared instance on every read.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SecurePack.Controls
{
    /// <summary>
    /// Navigační panel knihy (podpisové, ověřovací): počty akcí a filtr podle rozsahu dat.
    /// Společný základ SignNavigatorPanel a VerificationNavigatorPanel.
    /// </summary>
    public class DateRangeNavigatorPanel : UserControl
    {
        /// <summary>
        /// One instance is reused on every read, so a reference kept by a caller is overwritten the
        /// next time the property is read.
        /// </summary>
        private readonly NavigatorPanelInfo m_NavigatorPanelInfo = new NavigatorPanelInfo();

        protected Label lblTotal;
        protected Label lblActualView;
        private CheckEditor chkUseCustomDateTimeRange;
        private Label lblDateFrom;
        private DateTimePicker dtpDateFrom;
        private Label lblDateTo;
        private DateTimePicker dtpDateTo;

        public DateRangeNavigatorPanel()
        {
            InitializeComponent();
            // Runs after the controls exist, so the pickers' visibility matches the check box's
            // initial state.
            HandleDateControls();
        }

        /// <summary>
        /// Nastane při změně filtru.
        /// </summary>
        public event EventHandler NavigatorPanelInfoUpdated;

        protected virtual void OnNavigatorPanelInfoUpdated()
        {
            // The handler is copied to a local so that an unsubscription between the null check
            // and the call cannot leave a null delegate.
            EventHandler handler = NavigatorPanelInfoUpdated;
            if (handler != null && !DesignMode)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Aktuální filtr (při každém čtení načtený z ovládacích prvků).
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public NavigatorPanelInfo _NavigatorPanelInfo
        {
            get
            {
                m_NavigatorPanelInfo.UseCustomDateTimeRange = chkUseCustomDateTimeRange.Value;
                // .Date drops the time of day, so both bounds are midnight of the chosen days.
                m_NavigatorPanelInfo.DateFrom = dtpDateFrom.Value.Date;
                m_NavigatorPanelInfo.DateTo = dtpDateTo.Value.Date;
                return m_NavigatorPanelInfo;
            }
        }

        private void HandleDateControls()
        {
            bool visible = chkUseCustomDateTimeRange.Value;
            lblDateFrom.Visible = dtpDateFrom.Visible = lblDateTo.Visible = dtpDateTo.Visible = visible;
        }

        private void chkUseCustomDateTimeRange_CheckStateChanged(object sender, EventArgs e)
        {
            HandleDateControls();
            OnNavigatorPanelInfoUpdated();
        }

        private void dtpDate_ValueChanged(object sender, EventArgs e)
        {
            // Date changes are ignored while the filter is off, because the range is not applied
            // then.
            if (chkUseCustomDateTimeRange.Value)
                OnNavigatorPanelInfoUpdated();
        }

        /// <summary>
        /// Count labels start at "0". The top argument places them on rows 12 and 39, 27 px apart.
        /// </summary>
        private static Label NewCountLabel(string text, int top)
        {
            return new Label
            {
                AlignmentRight = false,
                BackColor = Color.Transparent,
                Emphasized = true,
                LabelText = text,
                LabelWidth = 170,
                Location = new Point(12, top),
                Size = new Size(210, 21),
                Value = "0"
            };
        }

        /// <summary>
        /// The default range runs from one month before today up to today, and the pickers stay
        /// hidden until the check box is ticked.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTotal = NewCountLabel("Celkem:", 12);
            this.lblActualView = NewCountLabel("V pohledu:", 39);
            this.chkUseCustomDateTimeRange = new CheckEditor();
            this.lblDateFrom = new Label();
            this.dtpDateFrom = new DateTimePicker();
            this.lblDateTo = new Label();
            this.dtpDateTo = new DateTimePicker();
            this.SuspendLayout();

            this.chkUseCustomDateTimeRange.BackColor = Color.Transparent;
            this.chkUseCustomDateTimeRange.ControlHeight = 21;
            this.chkUseCustomDateTimeRange.ControlWidth = 210;
            this.chkUseCustomDateTimeRange.LabelText = "Filtrovat pohled dle data";
            this.chkUseCustomDateTimeRange.LabelWidth = 180;
            this.chkUseCustomDateTimeRange.Location = new Point(12, 66);
            this.chkUseCustomDateTimeRange.Name = "chkUseCustomDateTimeRange";
            this.chkUseCustomDateTimeRange.CheckStateChanged += new EventHandler<EventArgs>(this.chkUseCustomDateTimeRange_CheckStateChanged);

            this.lblDateFrom.AlignmentRight = false;
            this.lblDateFrom.LabelText = "Od:";
            this.lblDateFrom.LabelWidth = 40;
            this.lblDateFrom.Location = new Point(12, 93);
            this.lblDateFrom.Size = new Size(40, 21);
            this.dtpDateFrom.Format = DateTimePickerFormat.Short;
            this.dtpDateFrom.Location = new Point(55, 93);
            this.dtpDateFrom.Size = new Size(120, 21);
            this.dtpDateFrom.Value = DateTime.Today.AddMonths(-1);
            this.dtpDateFrom.ValueChanged += new EventHandler(this.dtpDate_ValueChanged);

            this.lblDateTo.AlignmentRight = false;
            this.lblDateTo.LabelText = "Do:";
            this.lblDateTo.LabelWidth = 40;
            this.lblDateTo.Location = new Point(12, 120);
            this.lblDateTo.Size = new Size(40, 21);
            this.dtpDateTo.Format = DateTimePickerFormat.Short;
            this.dtpDateTo.Location = new Point(55, 120);
            this.dtpDateTo.Size = new Size(120, 21);
            this.dtpDateTo.Value = DateTime.Today;
            this.dtpDateTo.ValueChanged += new EventHandler(this.dtpDate_ValueChanged);

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.dtpDateTo);
            this.Controls.Add(this.lblDateTo);
            this.Controls.Add(this.dtpDateFrom);
            this.Controls.Add(this.lblDateFrom);
            this.Controls.Add(this.chkUseCustomDateTimeRange);
            this.Controls.Add(this.lblActualView);
            this.Controls.Add(this.lblTotal);
            this.MinimumSize = new Size(220, 220);
            this.Size = new Size(248, 220);
            this.ResumeLayout(false);
        }
    }
}
