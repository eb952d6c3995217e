namespace GarteTo.DataManager.DataLayer.Engine
{
	/// <summary>
	/// A value for a named command parameter; the name is given without the "@" prefix.
	/// </summary>
	public class SQLiteParameterData
	{
		public SQLiteParameterData(string name, object value)
		{
			Name = name;
			Value = value;
		}

		public string Name { get; private set; }

		public object Value { get; private set; }
	}
}
