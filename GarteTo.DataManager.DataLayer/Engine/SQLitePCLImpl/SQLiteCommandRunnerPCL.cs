/*
 * Runs SQL on one caller-supplied SQLite connection through the SQLitePCL and sqlite-net wrappers.
 * ExecuteCommand uses a sqlite-net command. Every read path prepares a raw statement with
 * CreateStatement, binds values through the BindParameter type ladder and steps the statement
 * directly. Nested BeginTransaction calls become savepoints on a stack that Commit and Rollback
 * unwind innermost first; only these transaction methods take the static Locker.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using GarteTo.DataManager.Model.Data;
using GarteTo.DataManager.Model.MetaTypes;
using GarteTo.DataManager.Model.Template;
using SQLite;
using SQLitePCL;

namespace GarteTo.DataManager.DataLayer.Engine.SQLitePCLImpl
{
    public class SQLiteCommandRunnerPCL : ISQLiteCommandRunner
    {
        #region Attributes

        private readonly SQLiteConnection _connection;
        /// <summary>
        /// Open savepoint names, innermost on top; it may hold entries only while an outer
        /// transaction is running.
        /// </summary>
        private readonly Stack<string> _transactionPoints = new Stack<string>();
        private string _transactionName;
        private int _transactionCounter;

        /// <summary>
        /// Static, so one lock serializes transaction calls across all runner instances in the
        /// process, even those on different connections; the query methods do not take it.
        /// </summary>
        public static object Locker = new object();

        private static readonly IntPtr NegativePointer = new IntPtr(-1);

        /// <summary>
        /// Text form for DateTime when ticks are off; the quoted separators keep it independent of
        /// culture, and it has no time zone part.
        /// </summary>
        private const string DateTimeExactStoreFormat = @"yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fff";

        public event EventHandler Commited;

        #endregion

        #region Ctor

        public SQLiteCommandRunnerPCL( SQLiteConnection connection )
        {
            _connection = connection;
        }

        #endregion

        #region Transaction managing

        /// <summary>
        /// Example: Begin, Begin, Commit, Commit starts a real transaction and then pushes one
        /// savepoint; the first Commit pops that savepoint and the second commits the connection.
        /// </summary>
        public void BeginTransaction()
        {
            lock ( Locker )
            {
                if ( _connection.IsInTransaction )
                {
                    string savePoint = _connection.SaveTransactionPoint();
                    _transactionPoints.Push( savePoint );
                }
                else
                {
                    // Outside a transaction, a leftover savepoint means the stack and the
                    // connection disagree, so this throws instead of starting afresh.
                    if ( _transactionPoints.Count > 0 )
                    {
                        throw new InvalidOperationException( "Transaction points should be empty" );
                    }
                    _connection.BeginTransaction();
                    _transactionName = Guid.NewGuid().ToString();
                }
            }
        }

        public void Commit()
        {
            lock ( Locker )
            {
                // An inner Commit only forgets the savepoint name; its changes stay in the outer
                // transaction and are kept or undone with it.
                if ( _transactionPoints.Count > 0 )
                {
                    _transactionPoints.Pop();
                    _transactionCounter--;
                }
                else
                {
                    _connection.Commit();
                }
            }
            // Raised after every Commit, inner ones included, with a null sender and outside the
            // lock, so handlers do not run while holding Locker.
            Commited?.Invoke( null, EventArgs.Empty );
        }

        public void Rollback()
        {
            lock ( Locker )
            {
                // An inner Rollback undoes work back to the innermost savepoint and leaves the
                // outer transaction open; no event is raised on either path.
                if ( _transactionPoints.Count > 0 )
                {
                    string savepoint = _transactionPoints.Pop();
                    _connection.RollbackTo( savepoint );
                }
                else
                {
                    _connection.Rollback();
                }
            }
        }

        #endregion

        #region Quering methods

        /// <summary>
        /// SQLiteException is wrapped in SQLiteCommonException with the original as the inner
        /// exception; any other exception passes through unchanged.
        /// </summary>
        public void ExecuteCommand(SQLiteCommandData command)
        {
            var cmd = CreateCommand(command, _connection);
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (SQLiteException ex)
            {
                throw new SQLiteCommonException("Command execution failed", ex);
            }
            catch (Exception)
            {
                throw;
            }
        }

        private static SQLiteCommand CreateCommand(SQLiteCommandData commandData, SQLiteConnection connection)
        {
            var cmd = connection.CreateCommand( commandData.QueryString );
            foreach ( var pair in commandData.Parameters )
            {
                cmd.Bind( pair.Key, pair.Value );
            }
            return cmd;
        }

        /// <summary>
        /// Row, OK and Done count as success; any other result code is a failure.
        /// </summary>
        private static bool ResultIsFail(SQLite3.Result result)
        {
            switch (result)
            {
                case SQLite3.Result.Row:
                case SQLite3.Result.OK:
                case SQLite3.Result.Done:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Steps once and reads column 0 of the current row before the using block disposes the
        /// statement; only the first column of the first row is returned.
        /// </summary>
        public object ExecuteScalar(SQLiteCommandData command)
        {
            using (var stmt = CreateStatement(command, _connection))
            {
                var r = (SQLite3.Result)raw.sqlite3_step(stmt);
                if (ResultIsFail(r))
                {
                    throw new SQLiteCommonException(string.Format("Command execution failed with code: {0}", r), null);
                }
                return new SQLiteDataReaderPCL(stmt)[0];
            }
        }

        private static void BindParameter(SQLiteConnection connection, sqlite3_stmt stmt, string name, object value)
        {
            BindParameter(stmt, SQLite3.BindParameterIndex(stmt, name), value, connection.StoreDateTimeAsTicks);
        }

        /// <summary>
        /// Boxed enums are not Int32, so they fall through to the enum branch. Any type not listed,
        /// such as UInt64 or char, throws NotSupportedException.
        /// </summary>
        private static void BindParameter(sqlite3_stmt stmt, int index, object value, bool storeDateTimeAsTicks)
        {
            if (value == null)
            {
                SQLite3.BindNull(stmt, index);
            }
            else
            {
                if (value is Int32)
                {
                    SQLite3.BindInt(stmt, index, (int)value);
                }
                else if (value is string)
                {
                    SQLite3.BindText(stmt, index, (string)value, -1, NegativePointer);
                }
                else if (value is byte || value is UInt16 || value is SByte || value is Int16)
                {
                    SQLite3.BindInt(stmt, index, Convert.ToInt32(value));
                }
                else if (value is bool)
                {
                    SQLite3.BindInt(stmt, index, (bool)value ? 1 : 0);
                }
                else if (value is UInt32 || value is Int64)
                {
                    SQLite3.BindInt64(stmt, index, Convert.ToInt64(value));
                }
                else if (value is float || value is double || value is decimal)
                {
                    // All three become double, so a decimal with more significant digits than a
                    // double holds is rounded.
                    SQLite3.BindDouble(stmt, index, Convert.ToDouble(value));
                }
                else if (value is TimeSpan)
                {
                    // Stored as ticks; one second is 10,000,000 ticks.
                    SQLite3.BindInt64(stmt, index, ((TimeSpan)value).Ticks);
                }
                else if (value is DateTime)
                {
                    // Ticks keep full precision; the text form drops the Kind and anything finer
                    // than milliseconds.
                    if (storeDateTimeAsTicks)
                    {
                        SQLite3.BindInt64(stmt, index, ((DateTime)value).Ticks);
                    }
                    else
                    {
                        SQLite3.BindText(stmt, index, ((DateTime)value).ToString(DateTimeExactStoreFormat, CultureInfo.InvariantCulture), -1, NegativePointer);
                    }
                }
                else if (value is DateTimeOffset)
                {
                    // Always stored as UTC ticks, whatever the date setting; the original offset
                    // is not kept.
                    SQLite3.BindInt64(stmt, index, ((DateTimeOffset)value).UtcTicks);
                }
                else if (value.GetType().GetTypeInfo().IsEnum)
                {
                    // Enum types marked with StoreAsTextAttribute are stored by name; others store
                    // Convert.ToInt32 of the value, which throws OverflowException outside the int
                    // range.
                    if (value.GetType().GetTypeInfo().GetCustomAttribute(typeof(StoreAsTextAttribute), false) != null)
                    {
                        SQLite3.BindText(stmt, index, value.ToString(), -1, NegativePointer);
                    }
                    else
                    {
                        SQLite3.BindInt(stmt, index, Convert.ToInt32(value));
                    }
                }
                else if (value is byte[])
                {
                    SQLite3.BindBlob(stmt, index, (byte[])value, ((byte[])value).Length, NegativePointer);
                }
                else if (value is Guid)
                {
                    // Stored in the default string form: 36 characters with hyphens.
                    SQLite3.BindText(stmt, index, ((Guid)value).ToString(), 72, NegativePointer);
                }
                else
                {
                    throw new NotSupportedException("Cannot store type: " + value.GetType());
                }
            }
        }

        #endregion

        #region Querying helpers

        /// <summary>
        /// Parameters are matched to placeholders by name; a name not found in the query gives
        /// index 0 to the bind call. A query that fails to prepare throws SQLiteCommonException.
        /// </summary>
        private static sqlite3_stmt CreateStatement(SQLiteCommandData commandData, SQLiteConnection connection)
        {
            sqlite3_stmt stmt;
            var r = (SQLite3.Result)raw.sqlite3_prepare_v2(connection.Handle, commandData.QueryString, out stmt);
            if (ResultIsFail(r))
            {
                throw new SQLiteCommonException(string.Format("Command preparation failed with code: {0}", r), SQLiteException.New(r, SQLite3.GetErrmsg(connection.Handle)));
            }
            try
            {
                foreach (var pair in commandData.Parameters)
                {
                    BindParameter( connection, stmt, pair.Key, pair.Value );
                }
            }
            catch (Exception)
            {
                // A bind failure disposes the prepared statement before rethrowing; on success the
                // caller owns the statement and must dispose it.
                stmt.Dispose();
                throw;
            }
            return stmt;
        }

        public void FillTable( Table table, SQLiteCommandData fillCommand )
        {
            using ( sqlite3_stmt stmt = CreateStatement( fillCommand, _connection ) )
            {
                // Rows are cleared only after prepare and bind succeed, so a query that fails
                // there leaves the existing rows in place.
                table.Rows.Clear();
                PickDataFromReader( stmt, table );
            }
        }

        private static void PickDataFromReader( sqlite3_stmt statement, Table table )
        {
            var reader = new SQLiteDataReaderPCL( statement );
            // Each Row result makes one table row; the first result that is not Row ends the loop.
            while ( SQLite3.Step( statement ) == SQLite3.Result.Row )
            {
                var row = table.NewRow();
                row.RowId = (string)reader[ TableScheme.GuidColumnName ];
                if ( table.Scheme.IsChildTable )
                {
                    row.ParentRowId = (string)reader[ TableScheme.ParentIdColumnName ];
                }
                // A NULL timestamp gets a freshly generated one; a non-null value must be a boxed
                // long, since the cast unboxes.
                row.Timestamp = (long)( reader[ TableScheme.TimestampColumnName ] ?? TimestampGenerator.Generate() );
                var columnsToBeLoaded = table.Scheme.Columns.GetColumnsToBeLoadedList();

                var count = columnsToBeLoaded.Count;
                
                for ( int i = 0; i < count; ++i )
                {
                    Column c = columnsToBeLoaded[i];
                    string columnUniqueName = c.UniqueName;
                    object value = reader[ columnUniqueName ];
                    // The column's MetaType converts the raw SQLite value into the MetaValue kept
                    // in the row.
                    MetaValue metaValue = c.MetaType.LoadFromElementaryType( value );
                    row[ columnUniqueName ] = metaValue;
                }
                row.CalculateRow();
                table.Rows.Add( row );
            }
        }

        public T ReadFieldFromRow<T>( string columnuniqueName, SQLiteCommandData readCommand )
        {
            using ( sqlite3_stmt stmt = CreateStatement( readCommand, _connection ) )
            {
                return ReadFieldFromReader<T>( stmt, columnuniqueName );
            }
        }

        private static T ReadFieldFromReader<T>( sqlite3_stmt statement, string uniqueName )
        {
            var reader = new SQLiteDataReaderPCL( statement );
            if ( SQLite3.Step( statement ) == SQLite3.Result.Row )
            {
                object val = reader[ uniqueName ];
                // (T)val unboxes, so T must match the runtime type exactly: a boxed long read as
                // int throws InvalidCastException. NULL and no row both give default(T).
                return val == null ? default( T ) : (T)val;
            }
            return default( T );
        }

        #endregion

        public bool CheckRowExists( SQLiteCommandData checkCommand )
        {
            using ( sqlite3_stmt statement = CreateStatement( checkCommand, _connection ) )
            {
                // Returns false both for an empty result and for any failure code.
                return SQLite3.Step( statement ) == SQLite3.Result.Row;
            }
        }

        public SQLiteDataReader ExecuteReader( SQLiteCommandData command )
        {
            var stmt = CreateStatement(command, _connection);
            // The statement is not disposed here; it stays with the returned reader, which the
            // caller should Dispose.
            return new SQLiteDataReaderPCL(stmt);
        }

        /// <summary>
        /// Nothing to release: the connection passed to the constructor is left open.
        /// </summary>
        public void Dispose()
        {

        }
    }
}
