using GarteTo.Core.Serialization;

namespace GarteTo.DataManager.Model.Template
{
	/// <summary>
	/// Named calculation of a table; Expression is its text, computed for each row.
	/// Two expressions are equal when their values are.
	/// </summary>
	[StoredClass("CalculableExpression")]
	public class CalculableExpression
	{
		[StoredProperty]
		public string UniqueName { get; set; }

		[StoredProperty]
		public string Name { get; set; }

		[StoredProperty]
		public string Expression { get; set; }

		public override bool Equals(object obj)
		{
			var other = obj as CalculableExpression;
			return other != null && UniqueName == other.UniqueName && Name == other.Name && Expression == other.Expression;
		}

		public override int GetHashCode()
		{
			return UniqueName == null ? 0 : UniqueName.GetHashCode();
		}
	}
}
