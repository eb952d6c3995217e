/*
 * Identifies a row by its name and the TableID it belongs to. A row and a column with the same
 * names in the same table are still unequal, since Equals accepts only RowID. The hash code and ==
 * follow Equals, so equal rows hash alike and can serve as dictionary or set keys.
 */
using System.Collections.Generic;

namespace GarteTo.DataManager.Model.Data
{
    /// <summary>
    /// Идентификатор строки
    /// </summary>
    public sealed class RowID : IElementID
    {
        public RowID(string uniqueName, TableID tableId)
        {
            UniqueName = uniqueName;
            TableID = tableId;
        }

        public string UniqueName { get; }
        public TableID TableID { get; }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is RowID))
            {
                return false;
            }

            var rId = (RowID)obj;
            return UniqueName == rId.UniqueName &&
                   EqualityComparer<TableID>.Default.Equals(TableID, rId.TableID);
        }

        public override int GetHashCode()
        {
            int hashCode = -1740409153;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(UniqueName);
            hashCode = hashCode * -1521134295 + EqualityComparer<TableID>.Default.GetHashCode(TableID);
            return hashCode;
        }

        public static bool operator ==(RowID iD1, RowID iD2)
        {
            if (iD1 is null && iD2 is null)
            {
                return true;
            }
            // When only iD1 is null, iD2.Equals(null) returns false instead of dereferencing null.
            // When both are non-null, either Equals call gives the same result.
            if (!(iD2 is null))
            {
                return iD2.Equals(iD1);
            }
            return iD1.Equals(iD2);
        }

        public static bool operator !=(RowID iD1, RowID iD2)
        {
            return !(iD1 == iD2);
        }

        public override string ToString()
        {
            return TableID.ToString() + "." + UniqueName;
        }
    }
}
