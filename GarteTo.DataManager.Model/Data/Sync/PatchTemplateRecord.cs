namespace GarteTo.DataManager.Model.Data.Sync
{
    using System;

    using GarteTo.Core.Serialization;

    /// <summary>
    /// Строка синхронизации метаданных.
    /// </summary>
    [StoredClass("PatchTemplateRecord")]
    public class PatchTemplateRecord
    {
        /// <summary>
        /// Действие.
        /// </summary>
        [StoredProperty]
        public TemplateUpdateAction Action { get; set; }

        /// <summary>
        /// Таймстемп.
        /// </summary>
        [StoredProperty]
        public long TimeStamp { get; set; }

        /// <summary>
        /// Полное имя таблицы.
        /// </summary>
        [StoredProperty]
        public string TableUniqueName { get; set; }

        /// <summary>
        /// Полное имя колонки.
        /// </summary>
        [StoredProperty]
        public string ColumnUniqueName { get; set; }

        /// <summary>
        /// Полное имя выражения.
        /// </summary>
        [StoredProperty]
        public string ExpressionUniqueName { get; set; }

        /// <summary>
        /// Полное имя фильтра.
        /// </summary>
        [StoredProperty]
        public string StoredFiterUniqueName { get; set; }

        /// <summary>
        /// Полное имя первой связываемой колонки.
        /// </summary>
        [StoredProperty]
        public string Element1UniqueName { get; set; }

        /// <summary>
        /// Полное имя второй связываемой колонки.
        /// </summary>
        [StoredProperty]
        public string Element2UniqueName { get; set; }

        /// <summary>
        /// Полное имя третьей связываемой колонки.
        /// </summary>
        [StoredProperty]
        public string Element3UniqueName { get; set; }
    }
}
