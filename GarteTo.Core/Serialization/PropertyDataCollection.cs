/*
 * Keyed collection of property data, where each item is looked up by its StoredName.
 */
using System.Collections.ObjectModel;

namespace GarteTo.Core.Serialization
{
    public class PropertyDataCollection : KeyedCollection<string, IPropertyData>
    {
        protected override string GetKeyForItem(IPropertyData item) => item.StoredName;
    }
}
