namespace GarteTo.DataManager.Model.Data
{
	/// <summary>
	/// Record of the data journal. A new record gets its own guid and the current timestamp;
	/// records read back from the journal overwrite both.
	/// </summary>
	public class DatabaseJournalRecord
	{
		public DatabaseJournalRecord()
		{
			Guid = System.Guid.NewGuid().ToString();
			TimeStamp = TimestampGenerator.Generate();
		}

		public string Guid { get; set; }
		public long TimeStamp { get; set; }
		public DatabaseAction Action { get; set; }
		public string TableUniqieName { get; set; }
		public string ColumnUniqueName { get; set; }
		public string RecordGuid { get; set; }
		public bool IsExternal { get; set; }
	}
}
