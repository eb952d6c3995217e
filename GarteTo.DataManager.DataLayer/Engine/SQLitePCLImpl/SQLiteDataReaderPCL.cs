using System;
using System.Collections.Generic;
using SQLite;
using SQLitePCL;

namespace GarteTo.DataManager.DataLayer.Engine.SQLitePCLImpl
{
    /// <summary>
    /// Reads the current row of a prepared statement. Values come back as long, double, string,
    /// byte[] or null, after the storage class SQLite reports for each value.
    /// </summary>
    public class SQLiteDataReaderPCL : SQLiteDataReader
    {
        private readonly sqlite3_stmt _statement;
        private Dictionary<string, int> _columnIndexes;

        public SQLiteDataReaderPCL( sqlite3_stmt statement )
        {
            _statement = statement;
        }

        public override bool Read()
        {
            return SQLite3.Step( _statement ) == SQLite3.Result.Row;
        }

        /// <summary>
        /// Reads without stepping; with no current row SQLite reports NULL, so null comes back.
        /// </summary>
        public override object this[ int index ]
        {
            get
            {
                switch ( SQLite3.ColumnType( _statement, index ) )
                {
                    case SQLite3.ColType.Integer:
                        return SQLite3.ColumnInt64( _statement, index );
                    case SQLite3.ColType.Float:
                        return SQLite3.ColumnDouble( _statement, index );
                    case SQLite3.ColType.Text:
                        return SQLite3.ColumnString( _statement, index );
                    case SQLite3.ColType.Blob:
                        return SQLite3.ColumnByteArray( _statement, index );
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Column names match without regard to case, as SQL names do.
        /// </summary>
        public override object this[ string name ]
        {
            get
            {
                if ( _columnIndexes == null )
                {
                    _columnIndexes = new Dictionary<string, int>( StringComparer.OrdinalIgnoreCase );
                    for ( int i = FieldCount - 1; i >= 0; --i )
                    {
                        _columnIndexes[ SQLite3.ColumnName16( _statement, i ) ] = i;
                    }
                }
                return this[ _columnIndexes[ name ] ];
            }
        }

        public override int FieldCount
        {
            get { return SQLite3.ColumnCount( _statement ); }
        }

        public override void Dispose()
        {
            SQLite3.Finalize( _statement );
        }
    }
}
