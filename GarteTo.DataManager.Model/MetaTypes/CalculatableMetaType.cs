using GarteTo.Core.Expressions;
using GarteTo.Core.Serialization;
using GarteTo.DataManager.Model.MetaTypes.Calculatable;

namespace GarteTo.DataManager.Model.MetaTypes
{
	/// <summary>
	/// A value calculated from the row by an expression, shown as its presenter mode says. It is not stored;
	/// the value holds the result of the calculation.
	/// </summary>
	[StoredClass("CalculatableMetaType")]
	public class CalculatableMetaType : TextualMetaType
	{
		[StoredProperty]
		public string Expression { get; set; }

		[StoredProperty]
		public CalculablePresenterMode PresenterMode { get; set; }

		public override CalculablePresenterMode MetaTypeCalculablePresenter
		{
			get { return PresenterMode; }
		}

		public override bool Filterable
		{
			get { return false; }
		}

		public override bool RepresentsStorableMetaValue
		{
			get { return false; }
		}

		public CalculableExpressionValue GetValue(MetaValue value)
		{
			return (CalculableExpressionValue)value.Value;
		}

		protected override object SaveValue(object value)
		{
			return value.ToString();
		}

		protected override object LoadValue(object value)
		{
			return new CalculableExpressionValue(CalculationValue.Create((string)base.LoadValue(value)));
		}
	}
}
