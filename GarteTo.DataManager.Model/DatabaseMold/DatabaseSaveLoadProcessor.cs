using System;
using System.IO;
using GarteTo.DataManager.Model.Data;
using GarteTo.DataManager.Model.Template;

namespace GarteTo.DataManager.Model.DatabaseMold
{
	/// <summary>
	/// Makes a database from a mold (.pdmd): a template and rows for its tables. The mold is read
	/// with BinaryReader: the length and bytes of the template blob (Template.SaveToBlob); the
	/// number of tables with rows, and for each the table's unique name, the count and unique names
	/// of its columns, the count of its rows, and for each row its guid and one value per column.
	/// A value is a tag byte followed by the elementary value: 0 null, 1 text, 2 number (double),
	/// 3 integer (long: booleans, date ticks), 4 bytes (length first).
	/// </summary>
	public class DatabaseSaveLoadProcessor
	{
		/// <summary>
		/// Progress goes from 0 to 100: one step for the new database, one for each table's rows.
		/// </summary>
		public void LoadDatabaseMold(DatabaseSettings settings, Stream stream, IDatabaseManager manager, string iconResourceName, Action<double> progress)
		{
			progress(0);
			using (var reader = new BinaryReader(stream))
			{
				var template = new Template.Template();
				template.LoadFromBlob(reader.ReadBytes(reader.ReadInt32()));
				if (!string.IsNullOrEmpty(iconResourceName))
					template.ImageHolder = new BuiltInImageHolder { ResourceName = iconResourceName };
				var databaseUniqueName = manager.CreateDatabaseWithTemplate(settings, template).UniqueName;

				var tableCount = reader.ReadInt32();
				progress(100d / (tableCount + 1));
				for (var i = 0; i < tableCount; i++)
				{
					var table = manager.GetTable(databaseUniqueName, reader.ReadString(), null);
					var columns = new string[reader.ReadInt32()];
					for (var c = 0; c < columns.Length; c++)
						columns[c] = reader.ReadString();

					var rowCount = reader.ReadInt32();
					for (var r = 0; r < rowCount; r++)
					{
						var row = table.NewRow();
						row.RowId = reader.ReadString();
						foreach (var column in columns)
							row[column] = table.Columns[column].MetaType.LoadFromElementaryType(ReadValue(reader));
						// GetTable has opened the new database, so the row goes to it.
						manager.AddDataRow(row, true);
					}
					progress(100d * (i + 2) / (tableCount + 1));
				}
			}
		}

		private static object ReadValue(BinaryReader reader)
		{
			switch (reader.ReadByte())
			{
				case 1:
					return reader.ReadString();
				case 2:
					return reader.ReadDouble();
				case 3:
					return reader.ReadInt64();
				case 4:
					return reader.ReadBytes(reader.ReadInt32());
				default:
					return null;
			}
		}
	}
}
