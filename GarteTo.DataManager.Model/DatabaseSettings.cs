using System.Reflection;

namespace GarteTo.DataManager.Model
{
	/// <summary>
	/// Settings of one database. The indexer reads and writes a property by its name, so a
	/// subclass's own properties are reached the same way as the common ones.
	/// </summary>
	public abstract class DatabaseSettings
	{
		public string DatabaseCaption { get; set; }

		public string UniqueName { get; set; }

		public object this[string propertyName]
		{
			get { return GetType().GetRuntimeProperty(propertyName).GetValue(this); }
			set { GetType().GetRuntimeProperty(propertyName).SetValue(this, value); }
		}

		public abstract DatabaseSettings Clone();
	}
}
