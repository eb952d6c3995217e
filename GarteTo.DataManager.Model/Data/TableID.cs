/*
 * Identifies a table by its name within a database, the middle link that RowID and ColumnID nest
 * under. Tables with the same name in different databases are distinct identifiers, because
 * Equals, GetHashCode and == all include the DatabaseID.
 */
using System.Collections.Generic;

namespace GarteTo.DataManager.Model.Data
{
    /// <summary>
    /// Идентификатор таблицы
    /// </summary>
    public sealed class TableID : IElementID
    {
        public TableID(string uniqueName, DatabaseID databaseId)
        {
            UniqueName = uniqueName;
            DatabaseId = databaseId;
        }

        public string UniqueName { get; }
        public DatabaseID DatabaseId { get; }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is TableID))
            {
                return false;
            }

            var tId = (TableID)obj;
            // The comparer typed to IElementID still reaches DatabaseID's Equals override, so
            // databases match by name, and a null DatabaseId on both sides counts as equal.
            return UniqueName == tId.UniqueName &&
                   EqualityComparer<IElementID>.Default.Equals(DatabaseId, tId.DatabaseId);
        }

        public override int GetHashCode()
        {
            int hashCode = 1213647637;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(UniqueName);
            hashCode = hashCode * -1521134295 + EqualityComparer<DatabaseID>.Default.GetHashCode(DatabaseId);
            return hashCode;
        }

        public static bool operator ==(TableID iD1, TableID iD2)
        {
            if (iD1 is null && iD2 is null)
            {
                return true;
            }
            if (!(iD2 is null))
            {
                return iD2.Equals(iD1);
            }
            return iD1.Equals(iD2);
        }

        public static bool operator !=(TableID iD1, TableID iD2)
        {
            return !(iD1 == iD2);
        }

        public override string ToString()
        {
            // For table "orders" in database "shop" this gives "shop.orders", which RowID and
            // ColumnID then extend, for example to "shop.orders.id".
            return DatabaseId.ToString() + "." + UniqueName;
        }
    }
}
