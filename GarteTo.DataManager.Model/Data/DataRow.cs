using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GarteTo.Core.Expressions;
using GarteTo.Core.Expressions.Exceptions;
using GarteTo.DataManager.Model.MetaTypes;
using GarteTo.DataManager.Model.MetaTypes.Calculatable;
using GarteTo.DataManager.Model.Template;

namespace GarteTo.DataManager.Model.Data
{
	/// <summary>
	/// A row of a table: field values by column unique name. A field that holds nothing still
	/// answers a MetaValue, a null one. For expressions the row is the source of names: a column
	/// or a calculation of the table, found by unique name or name without regard to case.
	/// </summary>
	public class DataRow : IFieldsSource, IExpressionSite
	{
		private readonly Dictionary<string, MetaValue> _values = new Dictionary<string, MetaValue>();
		private readonly HashSet<string> _calculating = new HashSet<string>();

		internal DataRow(Table table)
		{
			Table = table;
			ParentRowId = table.ParentRowId;
		}

		public Table Table { get; }

		public TableScheme Scheme
		{
			get { return Table.Scheme; }
		}

		public ColumnCollection Columns
		{
			get { return Scheme.Columns; }
		}

		/// <summary>
		/// Null or empty until the row is stored.
		/// </summary>
		public string RowId { get; set; }

		public string ParentRowId { get; set; }

		public long Timestamp { get; set; }

		public RowID ID
		{
			get { return new RowID(RowId, new TableID(Scheme.UniqueName, Table.DatabaseId)); }
		}

		public string TableId
		{
			get { return Scheme.UniqueName; }
		}

		/// <summary>
		/// A calculated column is calculated from the row's current fields whenever it is read.
		/// </summary>
		public MetaValue this[string uniqueColumnName]
		{
			get
			{
				var calculatable = Columns[uniqueColumnName]?.MetaType as CalculatableMetaType;
				if (calculatable != null)
					return new MetaValue(calculatable, Calculate(uniqueColumnName, calculatable.Expression));
				MetaValue value;
				if (_values.TryGetValue(uniqueColumnName, out value))
					return value;
				return new MetaValue(Columns[uniqueColumnName]?.MetaType, null);
			}
			set { _values[uniqueColumnName] = value; }
		}

		public MetaValue GetFieldValue(string uniqueColumnName)
		{
			return this[uniqueColumnName];
		}

		public void SetFieldValue(string uniqueColumnName, MetaValue newFieldValue)
		{
			this[uniqueColumnName] = newFieldValue;
		}

		public bool HasField(string uniqueColumnName)
		{
			return Columns[uniqueColumnName] != null;
		}

		/// <summary>
		/// Called once all stored fields are loaded; nothing is left to do, since the indexer
		/// calculates a calculated column whenever it is read.
		/// </summary>
		public void CalculateRow()
		{
		}

		/// <summary>
		/// Null when the table has no calculation of that name or it has no value.
		/// </summary>
		public CalculableExpressionValue GetExpressionValue(string uniqueExpressionName)
		{
			var expression = Scheme.CalculableExpressions.FirstOrDefault(e => e.UniqueName == uniqueExpressionName);
			return expression == null ? null : Calculate(expression.UniqueName, expression.Expression);
		}

		/// <summary>
		/// An expression that cannot be calculated gives no value.
		/// </summary>
		private CalculableExpressionValue Calculate(string name, string text)
		{
			if (string.IsNullOrEmpty(text))
				return null;
			_calculating.Add(name);
			try
			{
				var value = ExpressionParser.Parse(text).Evaluate(new ExpressionCalculationContext { ExpressionSite = this });
				return value is NullCalculationValue ? null : new CalculableExpressionValue(value);
			}
			catch (ExpressionException)
			{
				return null;
			}
			finally
			{
				_calculating.Remove(name);
			}
		}

		CalculationValue IExpressionSite.GetObject(string name)
		{
			var column = Columns.FirstOrDefault(c => IsNamed(name, c.UniqueName, c.Name));
			if (column != null)
				return GetCalculationValue(column);
			var expression = Scheme.CalculableExpressions.FirstOrDefault(e => IsNamed(name, e.UniqueName, e.Name));
			if (expression != null)
				return GetCalculatedValue(expression.UniqueName, expression.Expression);
			return null;
		}

		/// <summary>
		/// A calculation asked for while it is being calculated cannot be used, so a calculation
		/// that uses itself fails instead of never ending.
		/// </summary>
		private CalculationValue GetCalculatedValue(string name, string text)
		{
			if (_calculating.Contains(name))
				return CalculationValue.CreateCannotBeUsed();
			return Calculate(name, text)?.CalculatedValue ?? CalculationValue.CreateNull();
		}

		private static bool IsNamed(string name, string uniqueName, string caption)
		{
			return string.Equals(name, uniqueName, StringComparison.OrdinalIgnoreCase) || string.Equals(name, caption, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Bytes are not read into expressions: they stand for the field that holds them.
		/// </summary>
		private CalculationValue GetCalculationValue(Column column)
		{
			if (!column.MetaType.CanBeUsedInExpressions)
				return CalculationValue.CreateCannotBeUsed();
			var calculatable = column.MetaType as CalculatableMetaType;
			if (calculatable != null)
				return GetCalculatedValue(column.UniqueName, calculatable.Expression);
			if (column.MetaType.GetElementaryType() == ElementaryType.Stream)
				return CalculationValue.CreateLoadDelayed(Scheme.UniqueName, column.UniqueName, RowId,
					column.MetaType is PictureMetaType ? DelayedValueType.Picture : DelayedValueType.File);
			var value = this[column.UniqueName];
			if (value.IsNull)
				return CalculationValue.CreateNull();
			switch (column.MetaType.GetElementaryType())
			{
				case ElementaryType.Boolean:
					return CalculationValue.Create((bool)value.Value);
				case ElementaryType.Float:
					return CalculationValue.Create((double)value.Value);
				case ElementaryType.Date:
					return CalculationValue.Create((DateTime)value.Value);
				default:
					return CalculationValue.Create(value.ToString());
			}
		}

		public ItemDescriptor GetItemDescriptorByName(string name)
		{
			if (Columns[name] != null)
				return new ItemDescriptor(ItemType.Column, name);
			if (Scheme.CalculableExpressions.Any(e => e.UniqueName == name))
				return new ItemDescriptor(ItemType.CalculableExpression, name);
			if (Scheme.GetChildSchemes()?.Any(s => s.UniqueName == name) == true)
				return new ItemDescriptor(ItemType.ChildTable, name);
			return null;
		}

		/// <summary>
		/// The other values of the column in this table that start with the given text, each
		/// once.
		/// </summary>
		public MetaValue[] GetCompletionVariansts(string uniqueColumnName, MetaValue value)
		{
			var text = value?.ToString() ?? string.Empty;
			return Table.Rows.Select(row => row[uniqueColumnName])
				.Where(v => !v.IsNull && v.ToString() != text && v.ToString().StartsWith(text, StringComparison.CurrentCultureIgnoreCase))
				.GroupBy(v => v.ToString()).Select(g => g.First()).ToArray();
		}

		public IEnumerator<MetaValue> GetEnumerator()
		{
			return Columns.Select(column => this[column.UniqueName]).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
