using System;

namespace SecurePack.Controls
{
    /// <summary>
    /// Filtr zvolený v navigačním panelu (kód země, rozsah dat).
    /// </summary>
    public class NavigatorPanelInfo
    {
        public NavigatorPanelInfo()
        {
            DateFrom = DateTime.Today;
            DateTo = DateTime.Today;
        }

        public bool UseCustomTerritoryFiltering { get; set; }

        public string TerritoryCode { get; set; }

        public bool UseCustomDateTimeRange { get; set; }

        public DateTime DateFrom { get; set; }

        public DateTime DateTo { get; set; }
    }
}
