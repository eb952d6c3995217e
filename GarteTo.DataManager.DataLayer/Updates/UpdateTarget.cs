/*
 * Names what an update changes: template tables, or system tables at application or database
 * level.
 */
namespace GarteTo.DataManager.DataLayer.Updates
{
  public enum UpdateTarget
  {
    TemplateTables,
    AppLevelSystemTables,
    DBLevelSystemTables,
  }
}
