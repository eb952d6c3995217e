using System;

namespace GarteTo.DataManager.DataExchange.Export
{
    /// <summary>
    /// Marks a filter property as an export option the user can set.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ExportOptionAttribute : Attribute
    {
        public ExportOptionAttribute(string group)
        {
        }
    }
}
