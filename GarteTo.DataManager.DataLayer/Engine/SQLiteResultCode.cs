/*
 * Result codes for SQLite calls: SUCCESS is 0, ERROR 1, UNKNOWN 2.
 */
namespace GarteTo.DataManager.DataLayer.Engine
{
  public enum SQLiteResultCode
  {
    SUCCESS = 0,
    ERROR,
    UNKNOWN
  }
}
