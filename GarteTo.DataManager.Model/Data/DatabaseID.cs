/*
 * Identifies a database by a single name and sits at the root of the identifier chain that
 * TableID, RowID and ColumnID compare and print through.
 */
using System.Collections.Generic;

namespace GarteTo.DataManager.Model.Data
{
    /// <summary>
    /// Идентификатор базы данных
    /// </summary>
    public sealed class DatabaseID : IElementID
    {
        public DatabaseID(string uniqueName)
        {
            UniqueName = uniqueName;
        }

        public string UniqueName { get; }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is DatabaseID))
            {
                return false;
            }

            var dId = (DatabaseID)obj;
            // String == is ordinal and case-sensitive, so "Sales" and "sales" name different
            // databases, while two null names count as equal.
            return UniqueName == dId.UniqueName;
        }

        public override int GetHashCode()
        {
            return 494065293 + EqualityComparer<string>.Default.GetHashCode(UniqueName);
        }

        public static bool operator ==(DatabaseID iD1, DatabaseID iD2)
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

        public static bool operator !=(DatabaseID iD1, DatabaseID iD2)
        {
            return !(iD1 == iD2);
        }

        public override string ToString()
        {
            // This name forms the first segment of every dotted path printed by TableID, RowID and
            // ColumnID.
            return UniqueName;
        }
    }
}
