using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GarteTo.Core.Serialization;
using GarteTo.DataManager.Model.Data;
using GarteTo.DataManager.Model.Filters;
using GarteTo.DataManager.Model.MetaTypes;
using GarteTo.DataManager.Model.Template.FormControls;

namespace GarteTo.DataManager.Model.Template
{
	/// <summary>
	/// Structure of a table: its columns, forms, views, dropdown lists, calculations and stored
	/// filters. UniqueName is the SQL table name. A child table's scheme lives in the child-table
	/// control of its parent's form.
	/// </summary>
	[StoredClass("TableScheme")]
	public class TableScheme : IColumnsServiceProvider, ICalculableExpressionsProvider
	{
		/// <summary>
		/// SQL columns every table has besides its own: row guid, row timestamp, the parent row of
		/// a child table, and the integer id of databases made before guids.
		/// </summary>
		public const string GuidColumnName = "clmnGuid";
		public const string TimestampColumnName = "clmnTimestamp";
		public const string ParentIdColumnName = "clmnParentId";
		public const string OldIdColumnName = "clmnId";

		public TableScheme()
		{
			Columns = new ColumnCollection();
			EditForms = new EditFormCollection();
			TableViews = new TableViewSettingsCollection();
			DropdownCollection = new SimpleDropdownCollection();
			CalculableExpressions = new CalculableExpressionCollection();
			StoredFilters = new TableFilterCollection();
		}

		/// <summary>
		/// A new table with a unique name and a tablet form that shows each column.
		/// </summary>
		public TableScheme(string title, ColumnCollection columns) : this()
		{
			UniqueName = UniqueNameGenerator.GetUniqueName("tbl");
			Title = title;
			Columns.AddRange(columns);
			var form = new EditForm { FormKind = FormKind.Tablet };
			for (int i = 0; i < Columns.Count; i++)
				form.Controls.Add(new ColumnFormControl { Column = Columns[i], Top = i, Width = 1, Height = 1 });
			EditForms.Add(form);
			GenerateNewGuid();
		}

		[StoredProperty]
		public string UniqueName { get; set; }

		[StoredProperty]
		public string Title { get; set; }

		/// <summary>
		/// Null for a top-level table.
		/// </summary>
		[StoredProperty]
		public string ParentUniqueName { get; set; }

		public bool IsChildTable
		{
			get { return !string.IsNullOrEmpty(ParentUniqueName); }
		}

		/// <summary>
		/// Changes with every change of the table's SQL structure.
		/// </summary>
		[StoredProperty]
		public string Guid { get; set; }

		[StoredProperty]
		public ColumnCollection Columns { get; }

		[StoredProperty]
		public EditFormCollection EditForms { get; }

		[StoredProperty]
		public TableViewSettingsCollection TableViews { get; }

		[StoredProperty]
		public SimpleDropdownCollection DropdownCollection { get; }

		[StoredProperty]
		public CalculableExpressionCollection CalculableExpressions { get; }

		[StoredProperty]
		public TableFilterCollection StoredFilters { get; }

		[StoredProperty]
		public ImageHolder ImageHolder { get; set; }

		[StoredProperty]
		public TextFormatDescriptor CaptionFontProperties { get; set; }

		public IEnumerable<Column> GetColumns()
		{
			return Columns;
		}

		public Column GetColumnByUniqueName(string uniqueName)
		{
			return Columns[uniqueName];
		}

		/// <summary>
		/// Child tables on the tablet form; null when the table has no such form.
		/// </summary>
		public IEnumerable<TableScheme> GetChildSchemes()
		{
			return EditForms.GetDefaultForm(FormKind.Tablet)?.Controls.OfType<ChildTableFormControl>().Select(control => control.Table);
		}

		public void GenerateNewGuid()
		{
			Guid = System.Guid.NewGuid().ToString();
		}

		/// <summary>
		/// Makes the given columns, taken from the form, the columns of the table, and returns the
		/// columns added and removed (matched by unique name) for the SQL table to follow.
		/// </summary>
		public TableSchemeChanges UpdateColumns(List<Column> columns)
		{
			var changes = new TableSchemeChanges { Action = TableUpdateAction.Update, Scheme = this };
			changes.AddedColumns.AddRange(columns.Where(column => Columns[column.UniqueName] == null));
			changes.RemovedColumns.AddRange(Columns.Where(column => columns.All(c => c.UniqueName != column.UniqueName)));
			Replace(Columns, columns);
			return changes;
		}

		/// <summary>
		/// An independent copy under a new unique name; its child tables get new names too.
		/// </summary>
		public TableScheme CreateCopy()
		{
			var copy = (TableScheme)Template.Deserialize(Template.Serialize(this));
			Rename(copy);
			copy.GenerateNewGuid();
			return copy;
		}

		private static void Rename(TableScheme scheme)
		{
			scheme.UniqueName = UniqueNameGenerator.GetUniqueName("tbl");
			foreach (var childScheme in scheme.GetChildSchemes() ?? Enumerable.Empty<TableScheme>())
			{
				Rename(childScheme);
				childScheme.ParentUniqueName = scheme.UniqueName;
			}
		}

		/// <summary>
		/// Copies the properties of source into target, the scheme of the same table that the
		/// template holds; does nothing when there is no target.
		/// </summary>
		public static void SyncProperties(TableScheme source, TableScheme target)
		{
			if (target == null)
				return;
			target.Title = source.Title;
			target.Guid = source.Guid;
			target.ImageHolder = source.ImageHolder;
			target.CaptionFontProperties = source.CaptionFontProperties;
			Replace(target.Columns, source.Columns);
			Replace(target.EditForms, source.EditForms);
			Replace(target.TableViews, source.TableViews);
			Replace(target.DropdownCollection, source.DropdownCollection);
			Replace(target.CalculableExpressions, source.CalculableExpressions);
			Replace(target.StoredFilters, source.StoredFilters);
		}

		private static void Replace<T>(Collection<T> target, IEnumerable<T> source)
		{
			var items = source.ToList();
			target.Clear();
			foreach (var item in items)
				target.Add(item);
		}
	}
}
