/*
 * Defines a disposable runner for SQLite commands, with transaction calls, a Commited event,
 * execute, scalar and reader calls, and helpers to fill a table, read one field or test whether a
 * row exists.
 */
using System;
using GarteTo.DataManager.Model.Data;

namespace GarteTo.DataManager.DataLayer.Engine
{
  public interface ISQLiteCommandRunner : IDisposable
  {
    event EventHandler Commited;

    void BeginTransaction();
    void Commit();
    void Rollback();

    void ExecuteCommand(SQLiteCommandData command);
    object ExecuteScalar(SQLiteCommandData command);
    SQLiteDataReader ExecuteReader(SQLiteCommandData command);

    void FillTable(Table table, SQLiteCommandData fillCommand);
    T ReadFieldFromRow<T>(string columnUniqueName, SQLiteCommandData readCommand);
    bool CheckRowExists(SQLiteCommandData checkCommand);
  }
}
