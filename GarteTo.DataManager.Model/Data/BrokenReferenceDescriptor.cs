namespace GarteTo.DataManager.Model.Data
{
	/// <summary>
	/// A field of a record that refers to another record: a reference whose target is gone, or
	/// a field that depends on a record being deleted.
	/// </summary>
	public class BrokenReferenceDescriptor
	{
		public string RecordGuid { get; set; }
		public string TableUniqueName { get; set; }
		public string ColumnUniqueName { get; set; }
		public string ReferencedColumnGuid { get; set; }
		public long TimeStamp { get; set; }
	}
}
