using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using GarteTo.Core.Serialization;

namespace GarteTo.DataManager.Model.MetaTypes
{
	/// <summary>
	/// Type of a column: how its values are stored, shown and used. A value is stored in the
	/// elementary form its type names (text, bytes, boolean, number or date ticks) and turned
	/// back into a MetaValue when loaded. Two meta types are equal when they are of the same
	/// class and their stored properties are equal.
	/// </summary>
	public abstract class MetaType
	{
		protected MetaType()
		{
			DisplayTitle = true;
			CaptionFontProperties = new TextFormatDescriptor();
		}

		[StoredProperty]
		public string Caption { get; set; }

		[StoredProperty]
		public bool DisplayTitle { get; set; }

		[StoredProperty]
		public TextFormatDescriptor CaptionFontProperties { get; set; }

		[StoredProperty]
		public bool IsNullable { get; set; }

		public virtual bool CanBeUsedInExpressions
		{
			get { return true; }
		}

		public virtual CalculablePresenterMode MetaTypeCalculablePresenter
		{
			get { return CalculablePresenterMode.Text; }
		}

		public virtual bool Filterable
		{
			get { return true; }
		}

		/// <summary>
		/// False for values that are not kept in the table, such as calculated ones; such columns
		/// get no SQL column and no journal records.
		/// </summary>
		public virtual bool RepresentsStorableMetaValue
		{
			get { return true; }
		}

		public float GetCaptionSizeSp()
		{
			return (float)CaptionFontProperties.TextSize;
		}

		public abstract ElementaryType GetElementaryType();

		/// <summary>
		/// Null, also for a null value, stands for SQL NULL.
		/// </summary>
		public object SaveToElementaryType(MetaValue value)
		{
			return value == null || value.IsNull ? null : SaveValue(value.Value);
		}

		/// <summary>
		/// Accepts what SQLite gives back: text, bytes, long or double, or null.
		/// </summary>
		public MetaValue LoadFromElementaryType(object value)
		{
			return new MetaValue(this, value == null ? null : LoadValue(value));
		}

		public virtual MetaValue CreateDefaultValue()
		{
			switch (GetElementaryType())
			{
				case ElementaryType.String:
					return new MetaValue(this, LoadValue(string.Empty));
				case ElementaryType.Stream:
					return new MetaValue(this, new byte[0]);
				case ElementaryType.Boolean:
					return new MetaValue(this, false);
				case ElementaryType.Float:
					return new MetaValue(this, 0d);
				default:
					return new MetaValue(this, new DateTime(0));
			}
		}

		/// <summary>
		/// Turns a non-null value into its elementary form; dates become ticks.
		/// </summary>
		protected virtual object SaveValue(object value)
		{
			return value is DateTime ? ((DateTime)value).Ticks : value;
		}

		/// <summary>
		/// Turns a non-null elementary value into the value a MetaValue holds.
		/// </summary>
		protected virtual object LoadValue(object value)
		{
			switch (GetElementaryType())
			{
				case ElementaryType.String:
					return Convert.ToString(value, CultureInfo.InvariantCulture);
				case ElementaryType.Stream:
					return (byte[])value;
				case ElementaryType.Boolean:
					return Convert.ToBoolean(value, CultureInfo.InvariantCulture);
				case ElementaryType.Float:
					return Convert.ToDouble(value, CultureInfo.InvariantCulture);
				default:
					return value is DateTime ? (DateTime)value : new DateTime(Convert.ToInt64(value, CultureInfo.InvariantCulture));
			}
		}

		public override bool Equals(object obj)
		{
			if (obj == null || obj.GetType() != GetType())
			{
				return false;
			}
			return GetType().GetRuntimeProperties()
				.Where(p => p.IsDefined(typeof(StoredPropertyAttribute), true))
				.All(p => Equals(p.GetValue(this), p.GetValue(obj)));
		}

		public override int GetHashCode()
		{
			return GetType().GetHashCode();
		}
	}
}
