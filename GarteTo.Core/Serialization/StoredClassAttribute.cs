/*
 * Attribute giving a class or interface a stored name; because Inherited is false, derived types
 * don't pick it up.
 */
using System;

namespace GarteTo.Core.Serialization
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, Inherited = false)]
    public sealed class StoredClassAttribute : Attribute
    {
        private string name;
        public string Name => this.name;
        public StoredClassAttribute(string name)
        {
            this.name = name;
        }
    }
}
