/*
 * Stands for a field value that is not loaded yet. It carries the table, column, row and value
 * type, and exposes them as a FieldDescriptor instead of a real value. GetValue ignores the
 * context and builds a new descriptor on each call, and TryGetValue returns that descriptor when
 * FieldDescriptor is requested.
 */
using System;

namespace GarteTo.Core.Expressions
{
	internal class LoadDelayedCalculationValue : CalculationValue
	{
		private string _tableName;
		private string _columnName;
		private string _rowId;
		private DelayedValueType _valueType;

		public LoadDelayedCalculationValue(string tableName, string columnName, string rowId, DelayedValueType valueType)
			: base(ValueType.LoadDelayed)
		{
			this._tableName = tableName;
			this._columnName = columnName;
			this._rowId = rowId;
			this._valueType = valueType;
		}

		public override object GetValue(ExpressionCalculationContext context)
		{
			return GetValue();
		}

		private object GetValue()
		{
			return new FieldDescriptor()
			{
				TableName = _tableName,
				ColumnName = _columnName,
				RowId = _rowId,
				ValueType = _valueType
			};
		}

		public override bool TryGetValue<T>(out T result)
		{
			if (typeof(T) == typeof(FieldDescriptor))
			{
				result = (T)GetValue();
				return true;
			}
			return base.TryGetValue(out result);
		}

		public override int CompareTo(object obj)
		{
			LoadDelayedCalculationValue value = obj as LoadDelayedCalculationValue;
			if (value == null)
			{
				throw new ArgumentException("Unable to compare values, object is not LoadDelayedCalculationValue");
			}

			// Orders by the four parts joined into one string and compared with String.Compare, so
			// two values with identical parts give 0.
			return String.Compare(_tableName + _columnName + _rowId + _valueType.ToString(), value._tableName + value._columnName + value._rowId + value._valueType.ToString());
		}

		public override string ToString()
		{
			return "<......>";
		}
	}
}
