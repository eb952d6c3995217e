using GarteTo.DataManager.Model.Data.Sync;

namespace GarteTo.DataManager.Model.Data
{
	/// <summary>
	/// Record of the template journal: the fields of a patch record with its action typed as
	/// DatabaseTemplateAction, plus guid and origin. A new record gets its own guid and the
	/// current timestamp.
	/// </summary>
	public class DatabaseTemplateJournalRecord : PatchTemplateRecord
	{
		public DatabaseTemplateJournalRecord()
		{
			Guid = System.Guid.NewGuid().ToString();
			TimeStamp = TimestampGenerator.Generate();
		}

		public string Guid { get; set; }

		public new DatabaseTemplateAction Action
		{
			get { return (DatabaseTemplateAction)base.Action; }
			set { base.Action = (TemplateUpdateAction)value; }
		}

		public bool IsExternal { get; set; }
	}
}
