/*
 * Names application-level and database-level system tables, numbered 0 to 4 in order.
 */
namespace GarteTo.DataManager.DataLayer
{
  public enum SystemTables
  {
    ApplicationDatabases,
    ApplicationTemplatesGallery,
    ApplicationParameters,
    DatabaseTemplate,
    DatabaseParameters
  }
}
