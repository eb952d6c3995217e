/*
 * Names each data update by a fixed GUID string; CurrentDataVersion marks the one the code treats
 * as current by aliasing one of them.
 */
using GarteTo.Core.Utils;

namespace GarteTo.DataManager.DataLayer
{
  /// <summary>
  /// The values are opaque identifiers compared as strings, so none of them implies an order.
  /// </summary>
  public static class DataVersionInfo
  {
    /// <summary>
    /// 1.8.1.0 build, Server data version, empty version
    /// </summary>
    public const string EmptyUpdateVersion = "FA4CBD39-CB20-45EF-B97F-53C05CC7FF6A";

    public const string DataGuidUpdateVersion = "E13D6A70-2B40-4D30-9EE9-DDAD3179D98C";

    public const string DataTimestampUpdateVersion = "8E4EFA30-5529-4210-BF54-FECD8AA223EA";

    /// <summary>
    /// Render property added to TemplateExpressionColumn metadata.
    /// </summary>
    public const string TemplateExpressionColumnUpdateVersion = "18AFEAFC-A3C1-4295-B7CA-7DD912BF09DD";

    /// <summary>
    /// Render property added to TemplateStoredFunctionColumn metadata.
    /// </summary>
    public const string TemplateStoredFunctionColumnUpdateVersion = "DD0DEB20-EAB4-4D95-A496-C2BD8918A7DD";

    public const string FloatColumnUpdateVersion = "8FB48B8C-DCCA-45B4-9DAB-EF048CE34758";

    public const string TemplateElement1NameUpdateVersion = "A081A337-C7B1-4E50-904E-58EB8DAC9700";

    public const string TemplateElement2NameUpdateVersion = "EE4BED2F-2838-4E5B-8E7C-DCD748491B38";

    public const string TemplateElement3NameUpdateVersion = "9DA295C0-7552-45A2-A7D9-57AC463A0FC0";

    /// <summary>
    /// A const is copied into every referencing assembly at build time, so those assemblies keep
    /// the old value until rebuilt after this is repointed.
    /// </summary>
    public const string CurrentDataVersion = TemplateElement3NameUpdateVersion;
  }
}
