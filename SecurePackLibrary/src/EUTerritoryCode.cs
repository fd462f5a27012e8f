/*
 * Lists EU and EEA territory codes, each paired through a Description attribute with a Czech
 * display name, readable by reflection, while the member name stays the short code.
 */
using System.ComponentModel;

namespace SecurePackLibrary
{
  /// <summary>
  /// Kódy území států EU a EHP.
  /// </summary>
  public enum EUTerritoryCode
  {
    /// <summary>
    /// AT is declared first, so it has the underlying value 0 and is what a default EUTerritoryCode
    /// holds.
    /// </summary>
    [Description("Rakousko")]
    AT,
    [Description("Belgie")]
    BE,
    [Description("Bulharsko")]
    BG,
    [Description("Kypr")]
    CY,
    [Description("Česká republika")]
    CZ,
    [Description("Německo")]
    DE,
    [Description("Dánsko")]
    DK,
    [Description("Estonsko")]
    EE,
    /// <summary>
    /// Greece is listed as EL, the code the EU uses for it.
    /// </summary>
    [Description("Řecko")]
    EL,
    [Description("Španělsko")]
    ES,
    [Description("Finsko")]
    FI,
    [Description("Francie")]
    FR,
    [Description("Maďarsko")]
    HU,
    [Description("Island")]
    IC,
    [Description("Irsko")]
    IE,
    [Description("Itálie")]
    IT,
    [Description("Lichtenštejnsko")]
    LI,
    [Description("Lotyšsko")]
    LT,
    [Description("Lucembursko")]
    LU,
    [Description("Litva")]
    LV,
    [Description("Malta")]
    MT,
    [Description("Norsko")]
    NO,
    [Description("Nizozemsko")]
    NL,
    [Description("Polsko")]
    PL,
    [Description("Portugalsko")]
    PT,
    [Description("Rumunsko")]
    RO,
    [Description("Švédsko")]
    SE,
    [Description("Slovinsko")]
    SI,
    [Description("Slovensko")]
    SK,
    [Description("Velká Británie")]
    UK,
    /// <summary>
    /// EU stands for the union as a whole; values follow declaration order, so it is 30, and
    /// inserting a member earlier shifts every later value.
    /// </summary>
    [Description("Evropská unie")]
    EU
  }
}
