/*
 * Marks a property for storage with a store mode and an optional stored name; each constructor
 * sets only the values it is given.
 */
using System;


namespace GarteTo.Core.Serialization
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class StoredPropertyAttribute : Attribute
    {
        public PropertyStoreMode StoreMode { get; set; }
        public string StoredName { get; set; }

        public StoredPropertyAttribute()
        {
            this.StoreMode = PropertyStoreMode.Content;
        }

        public StoredPropertyAttribute(PropertyStoreMode mode)
        {
            this.StoreMode = mode;
        }

        /// <summary>
        /// StoreMode is not set here, so it keeps its enum's default value instead of being set to
        /// Content as the parameterless constructor does.
        /// </summary>
        public StoredPropertyAttribute(string storedName)
        {
            this.StoredName = storedName;
        }

        public StoredPropertyAttribute(PropertyStoreMode mode, string storedName)
        {
            this.StoreMode = mode;
            this.StoredName = storedName;
        }
    }
}
