namespace GarteTo.DataManager.Model.Data
{
	/// <summary>
	/// Asks for the state of one field; HasValue and Prefix are filled in by the answer.
	/// </summary>
	public class FieldStateRequest
	{
		public string TableUniqueName { get; set; }
		public string ColumnUniqueName { get; set; }
		public string RowId { get; set; }
		public StateRequest Request { get; set; }
		public int PrefixLength { get; set; }
		public bool HasValue { get; set; }
		public byte[] Prefix { get; set; }
	}
}
