using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using System.ComponentModel;
using SecurePackLibrary;

using Infragistics.Win.UltraWinTree;

namespace SecurePack.Controls
{
    /// <summary>
    /// Control for configuring certificate manangement configurations can me set.
    /// NavigatorPanelInfo.UseCustomTerritoryFiltering - Value ot true tells the sistem to use territory code from NavigatorPanelInfo.TerritoryCode.
    /// </summary>
    public partial class CertManagementNavigatorPanel : UserControl
    {
        /// <summary>
        /// Dictionary of all known/defined territory values, key is the territory value and text is the abbreviation of territory code.
        /// </summary>
        private Dictionary<int, string> m_TerritoryValues;

        /// <summary>
        /// Current navigator panel configuration filtration info.
        /// </summary>
        private NavigatorPanelInfo m_NavigatorPanelInfo;

        #region Evnets stuff

        /// <summary>
        /// Occures when navigator panel info changes
        /// </summary>
        public event EventHandler NavigatorPanelInfoUpdated;

        /// <summary>
        /// This is the event handler that actually calls invokes the NavigatorPanelInfoUpdated event.
        /// </summary>
        protected virtual void OnNavigatorPanelInfoUpdated()
        {
            EventHandler handler = NavigatorPanelInfoUpdated;
            // Nothing is raised without subscribers or in the designer; the info is refreshed
            // first so handlers read the current control values.
            if (handler != null && !DesignMode)
            {
                UpdateNavigatorPanelInfo();
                handler(this, EventArgs.Empty);
            }
        }

        #endregion Events stuff

        /// <summary>
        /// Constructor
        /// </summary>
        public CertManagementNavigatorPanel() : base()
        {
            InitializeComponent();

            m_NavigatorPanelInfo = new NavigatorPanelInfo();
            m_TerritoryValues = GetTerritoryValues();
            InitCombo(EUTerritoryCode.CZ);

            chkUseCustomTerritoryFiltering.Value = false;
            // The combo is shown only while the check box is set.
            cboTerritoryCode.Visible = chkUseCustomTerritoryFiltering.Value;
        }

        /// <summary>
        /// Initialize combo with possible/defined EUTerritoryCode values.
        /// </summary>
        private void InitCombo(EUTerritoryCode code)
        {
            cboTerritoryCode._SetCustomDataSource(m_TerritoryValues, false);
            // Single throws if no entry carries the name of code, so code must be a defined
            // EUTerritoryCode member.
            cboTerritoryCode.Value = m_TerritoryValues
                                        .Where(x => x.Value == Enum.GetName(typeof(EUTerritoryCode), code))
                                        .Select(x => x.Key)
                                        .Single();
        }

        /// <summary>
        /// Updates navigator panel info.
        /// </summary>
        private void UpdateNavigatorPanelInfo()
        {
            if (m_NavigatorPanelInfo == null)
            {
                m_NavigatorPanelInfo = new NavigatorPanelInfo();
            }

            m_NavigatorPanelInfo.UseCustomTerritoryFiltering = chkUseCustomTerritoryFiltering.Value;
            // Read even when filtering is off, so TerritoryCode keeps the last combo value
            // whatever UseCustomTerritoryFiltering says.
            m_NavigatorPanelInfo.TerritoryCode = cboTerritoryCode.Value_text;
        }

        /// <summary>
        /// Sets certificates count in actual view
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int _CertificatesCountActualView
        {
            set
            {
                this.lblCertificatesCountActualView.Value = value.ToString();
            }
        }

        /// <summary>
        /// Set total certificates count
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int _CertificatesCountTotal
        {
            set
            {
                this.lblCertificatesCountTotal.Value = value.ToString();
            }
        }

        /// <summary>
        /// Gets/sets navigator panel info
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false)]
        public NavigatorPanelInfo _NavigatorPanelInfo
        {
            get
            {
                // Refreshed from the controls on every read, and the same instance is returned
                // each time, so a caller holding it also sees later changes.
                UpdateNavigatorPanelInfo();

                return m_NavigatorPanelInfo;
            }

        }

        #region Event handlers

        /// <summary>
        /// Occures when usage of custom territory filtering changes
        /// </summary>
        private void chkUseCustomTerritoryFiltering_CheckStateChanged(object sender, EventArgs e)
        {
            cboTerritoryCode.Visible = chkUseCustomTerritoryFiltering.Value;

            if (this.chkUseCustomTerritoryFiltering.Value)
            {
                // Each time filtering is switched on, the selection is reset to CZ, dropping any
                // earlier choice.
                InitCombo(EUTerritoryCode.CZ);
            }

            OnNavigatorPanelInfoUpdated();
        }
        /// <summary>
        /// Occures when selected territory code changes
        /// </summary>
        private void cboTerritoryCode_SelectionChanged(object sender, EventArgs e)
        {
            OnNavigatorPanelInfoUpdated();
        }
        #endregion Event handlers

        #region Get Territory Values

        /// <summary>
        /// REturns possible territory values. Key for the dictionary is the territory value, text is abbreviation of territory code
        /// </summary>
        /// <returns></returns>
        private Dictionary<int, string> GetTerritoryValues()
        {
            var result = new Dictionary<int, string>();

            // The cast to int[] only succeeds while EUTerritoryCode has int as its underlying
            // type.
            var enumIntValues = (int[])Enum.GetValues(typeof(EUTerritoryCode));
            var enumStringValues = Enum.GetNames(typeof(EUTerritoryCode));

            for (int i = 0; i < enumIntValues.Length; i++)
            {
                // Pairs values and names by index, which relies on Enum.GetValues and
                // Enum.GetNames returning both in the same ascending value order. Two members
                // sharing one value would make Add throw on the duplicate key.
                result.Add(enumIntValues[i], enumStringValues[i]);
            }

            return result;
        }
        #endregion Get Territory Values
    }
}
