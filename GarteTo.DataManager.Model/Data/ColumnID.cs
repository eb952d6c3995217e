/*
 * Identifies a column by its own name plus the TableID of its table. Two columns are equal only
 * when the names match and the table identifiers match, and through those the database names too.
 * Equals, GetHashCode and == all rest on these two values, so equal instances hash alike and can
 * serve as dictionary or set keys. ToString joins the table path and the column name with dots.
 */
using System.Collections.Generic;

namespace GarteTo.DataManager.Model.Data
{
    /// <summary>
    /// Идентификатор столбца
    /// </summary>
    public sealed class ColumnID : IElementID
    {
        public ColumnID(string uniqueName, TableID tableId)
        {
            UniqueName = uniqueName;
            TableID = tableId;
        }

        public string UniqueName { get; }
        public TableID TableID { get; }

        public override bool Equals(object obj)
        {
            // The is test also rejects RowID and TableID objects, even when they carry identical
            // names.
            if (obj == null || !(obj is ColumnID))
            {
                return false;
            }

            var cId = (ColumnID)obj;
            return UniqueName == cId.UniqueName &&
                   EqualityComparer<TableID>.Default.Equals(TableID, cId.TableID);
        }

        public override int GetHashCode()
        {
            int hashCode = -1740409153;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(UniqueName);
            hashCode = hashCode * -1521134295 + EqualityComparer<TableID>.Default.GetHashCode(TableID);
            return hashCode;
        }

        public static bool operator ==(ColumnID iD1, ColumnID iD2)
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

        public static bool operator !=(ColumnID iD1, ColumnID iD2)
        {
            return !(iD1 == iD2);
        }

        public override string ToString()
        {
            return TableID.ToString() + "." + UniqueName;
        }
    }
}
