/*
 * Compares a table's old and new scheme, records each difference as a template journal record, and
 * then applies the structure change through the updater. A null old scheme means the table is
 * first created and everything in the new scheme counts as added. The comparison covers, in order:
 * dropdown list declarations, their items and item order, columns, calculable expressions, child
 * tables on the default entry form, and form changes. Afterwards, existing rows get default values
 * for newly added non-enum columns. ListOrderChanged and the item-level WriteChangesToJournal
 * overload serve the dropdown item comparison.
 */
namespace GarteTo.DataManager.DataLayer
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  using SQLite;
  using System.Data;
  using System.Data.Common;
  using Model.Data;
  using Model.DataView;
  using Model.Template;
  using Model.Template.FormControls;
  using Engine;
  using Core.Linq;

  public abstract partial class SQLiteDatabaseManager : DatabaseManager
  {
    #region UpdateTable

    /// <summary>
    /// With oldScheme null, every list declaration and calculation counts as added and none as
    /// removed or modified, and column updates are skipped. All journal records and schema commands
    /// go through the same runner. formsChanged only decides whether an edit-form-changed record is
    /// written.
    /// </summary>
    private void UpdateTable(DataBase database, SQLiteTableSchemeUpdater updater, SQLiteEngine engine, ISQLiteCommandRunner runner, TableScheme oldScheme, TableScheme newScheme, bool formsChanged)
    {
      // The default entry forms of both schemes drive the column and child-table comparisons;
      // defaultOld is null when there is no old scheme.
      var defaultNew = newScheme.EditForms.GetDefaultForm(FormKind.Entry);
      var defaultOld = oldScheme?.EditForms.GetDefaultForm(FormKind.Entry);

      if (oldScheme == null)
      {
        // Creation runs before every other step, and the later steps, including the row backfill,
        // operate on this table.
        updater.CreateTable(newScheme, runner);
        // track table creation in journal
        AddNewTableJournalRecord(database, newScheme.UniqueName, engine, runner);
      }

      // track changes in simple dropdown list column items declarations
      defaultNew.Controls
        .OfType<ColumnFormControl>()
        .Where(cfc => cfc.ColumnType == ColumnFormControlType.SimpleDropdown)
        .Select(cfc => cfc.Relation)
        .ForEach(sddUniqueName => UpdateSimpleDropdownColumnItems(
          database, newScheme.UniqueName, sddUniqueName, engine, runner));


      // search for added and removed item declarations
      var addedListDeclarations = oldScheme == null
        ? newScheme.DropdownCollection
        : newScheme.DropdownCollection.Where(ni => oldScheme.DropdownCollection.All(oi => oi.UniqueName != ni.UniqueName));
      // Declarations are matched only by UniqueName, so a list kept under the same name with
      // different content is handled in the loop below. These queries are lazy and run when the
      // journal writer enumerates them.
      var removedListDeclarations = oldScheme == null
      ? new SimpleDropdownCollection()
        : oldScheme.DropdownCollection.Where(oi => newScheme.DropdownCollection.All(ni => ni.UniqueName != oi.UniqueName));

      // track changes if any
      WriteChangesToJournal(database, newScheme.UniqueName, addedListDeclarations, removedListDeclarations, engine, runner);

      // search for changed old list item declaration
      var existingListDeclarations = (oldScheme == null
      ? new SimpleDropdownCollection()
        : oldScheme.DropdownCollection).Join(
          newScheme.DropdownCollection, oi => oi.UniqueName, ni => ni.UniqueName, (oi, ni) => new { oldItems = oi, newItems = ni })
          .Where(pair => !Equals(pair.oldItems, pair.newItems));

      // Each pair joins an old and a new declaration with the same UniqueName that Equals reports
      // as different; with no old scheme the join is empty and the loop does not run.
      foreach (var existingListDeclaration in existingListDeclarations)
      {
        // search for added and removed items
        var addedListItems =
          existingListDeclaration.newItems.DropdownValues.Where(
            ni => existingListDeclaration.oldItems.DropdownValues.All(oi => oi.ItemId != ni.ItemId));
        // Items are matched by ItemId. Example: old [1,2,3] and new [1,3,4] give added [4] and
        // removed [2], and 1 or 3 is modified only if its new and old values differ by Equals.
        // These lazy queries run again in both the journal writer and ListOrderChanged.
        var removedListItems =
          existingListDeclaration.oldItems.DropdownValues.Where(
            oi => existingListDeclaration.newItems.DropdownValues.All(ni => ni.ItemId != oi.ItemId));
        // search for changed old list item declaration
        var modifiedListItems = existingListDeclaration.newItems.DropdownValues.Join(
          existingListDeclaration.oldItems.DropdownValues, ni => ni.ItemId, oi => oi.ItemId, 
          (ni, oi) => new {newItem = ni, oldItem = oi})
          .Where(pair => !Equals(pair.newItem, pair.oldItem))
          .Select(pair => pair.newItem);

        // track changes if any
        WriteChangesToJournal(database, newScheme.UniqueName, existingListDeclaration.newItems.UniqueName, addedListItems, removedListItems, modifiedListItems, engine, runner);

        // check whether items order changed and register the change of order
        if (ListOrderChanged(existingListDeclaration.newItems.DropdownValues,
          existingListDeclaration.oldItems.DropdownValues, addedListItems, removedListItems))
        {
          // The order change is recorded after the add, remove and modify records for the same
          // list.
          var record = new DatabaseTemplateJournalRecord()
          {
            Action = DatabaseTemplateAction.SimpleDropdownColumnOrderChanged,
            Element1UniqueName = newScheme.UniqueName,
            Element2UniqueName = existingListDeclaration.newItems.UniqueName
          };
          AddTemplateJournalRecord(record, database, engine, runner);
        }
      }

      // search for updated template columns
      var columnSchemes = defaultNew.Controls.OfType<ColumnFormControl>()
        .Select(cfc => cfc.ColumnScheme).ToList();
      // The columns are taken in default-form order. The returned changes are journaled here and
      // passed to UpdateSchema, and their AddedColumns drive the backfill at the end.
      var changes = newScheme.UpdateColumns(columnSchemes);
      // track changes if any
      WriteChangesToJournal(changes, database, engine, runner);

      // Only columns present in both schemes and unequal by Equals count as updated. When
      // oldScheme is null, the first filter rejects every column, so the Select never dereferences
      // it.
      var changedColumns = columnSchemes
        .Where(column => oldScheme != null && oldScheme.GetColumnByUniqueName(column.UniqueName) != null)
        .Select(column => new {oldColumn = oldScheme.GetColumnByUniqueName(column.UniqueName), newColumn = column})
        .Where(pair => !Equals(pair.oldColumn, pair.newColumn));


      foreach (var pair in changedColumns)
        AddUpdateColumnJournalRecord(database, oldScheme.UniqueName, pair.oldColumn.UniqueName, engine, runner);

      // search for added and removed template calculations
      var addedCalculableDeclarations = oldScheme != null ? newScheme.CalculableExpressions.Where(ce => oldScheme.CalculableExpressions.All(oce => oce.UniqueName != ce.UniqueName)) : newScheme.CalculableExpressions;
      // Calculable expressions use the same name-based split into added, removed and modified as
      // the dropdown declarations. Removals and modifications are empty collections when there is
      // no old scheme.
      var removedCalculableDeclarations = oldScheme != null ? oldScheme.CalculableExpressions.Where(oce => newScheme.CalculableExpressions.All(ce => ce.UniqueName != oce.UniqueName)) : new CalculableExpressionCollection();

      // search for existing modified template calculations
      var modifiedCalculableDeclarations = oldScheme != null
        ? oldScheme.CalculableExpressions.Join(
          newScheme.CalculableExpressions, oce => oce.UniqueName, ce => ce.UniqueName,
          (oce, ce) => new {oldCalculable = oce, newCalculable = ce})
          .Where(pair => !Equals(pair.oldCalculable, pair.newCalculable)).Select(pair => pair.newCalculable)
        : new CalculableExpressionCollection();

      // track changes if any
      WriteChangesToJournal(database, newScheme.UniqueName, addedCalculableDeclarations, removedCalculableDeclarations, modifiedCalculableDeclarations, engine, runner);

      // apply table structure changes
      updater.UpdateSchema(changes, runner);



      // track child tables added or removed from forms
      var newChildTables =
        defaultNew.Controls.OfType<ChildTableFormControl>().Select(cfc => cfc.Relation).ToList();
      // Child tables are the Relation of each ChildTableFormControl on the default entry form.
      // With no old form the old list is empty, so no removal records follow.
      var oldChildTables = defaultOld == null 
        ? new List<TableScheme>() 
        : defaultOld.Controls.OfType<ChildTableFormControl>().Select(cfc => cfc.Relation).ToList();

      // Runs for every child table on the new form, whether or not it changed.
      newChildTables.ForEach(childScheme => UpdateSchemeTableReferences(childScheme));
      var removed = oldChildTables.Where(o => newChildTables.All(u => u.UniqueName != o.UniqueName)).ToList();
      // Each child scheme is paired with the first new-form control whose Relation has the same
      // UniqueName; a match exists because the list was built from those same controls.
      var newChildControls = newChildTables.Select(u => new {scheme = u, formControl = defaultNew.Controls.OfType<ChildTableFormControl>().First(cfc => cfc.Relation.UniqueName == u.UniqueName)}).ToList();
      //   track child tables removed from the form
      removed.ForEach(removedScheme => AddRelationTableRemovedRecord(database, oldScheme.UniqueName, removedScheme.UniqueName, engine, runner));
      //   tracking changes in ChildTableFormControl's UniqueName
      newChildControls.ForEach(ct =>
      {
        var oldCtfc = defaultOld?.Controls.OfType<ChildTableFormControl>()
          .FirstOrDefault(ctfc => ctfc.Relation.UniqueName == ct.scheme.UniqueName);
        // A rename record is written only for a child table present on both forms whose control
        // name differs; it carries the old and new control names.
        if (oldCtfc == null || Equals(oldCtfc, ct) || oldCtfc.ControlUniqueName == ct.formControl.ControlUniqueName) return;
        var journalRecord = new DatabaseTemplateJournalRecord
        {
          Action = DatabaseTemplateAction.OnFormChildTableNameChanged,
          Element1UniqueName = oldScheme.UniqueName,
          Element2UniqueName = oldCtfc.ControlUniqueName,
          Element3UniqueName = ct.formControl.ControlUniqueName
        };
        AddTemplateJournalRecord(journalRecord, database, engine, runner);
      });

      // Form changes are not detected here; the caller signals them through formsChanged.
      if (formsChanged)
        AddEditFormChangedJournalRecord(database, newScheme.UniqueName, engine, runner);
      
      // Enum-typed added columns are left out of the row backfill below.
      var addCols = changes.AddedColumns.Where(_ => !_.ColumnType.IsEnumField()).ToList();

      // The cache is cleared after the structure update and journal writes, and before rows are
      // read back through a new adapter.
      ClearCache();

      if (addCols.Count > 0)
      {
        // Список новых колонок для INSERT в журнале изменений таблицы
        addCols.Select(_ => _.UniqueName).ToList();

        // Получем список идентификаторов записей
        var adapter = new SQLiteTableAdapter(_dataEngine);
        var columnList = new List<string> { TableScheme.GuidColumnName };
        // Only the Guid column is read, so value[0] of each row is the record identifier.
        var values = adapter.ReadRawFieldValues(newScheme.UniqueName, columnList);

        // Each existing row gets one update setting every added column to its DefaultValue, then
        // one field-update record per column. For example, 3 rows and 2 added columns give 3
        // updates and 6 records; an empty table gives none.
        foreach (var value in values)
        {
          // для идентификатора записи добавляем значения по умолчанию для новых колонок
          adapter.UpdateRawRecord(newScheme.UniqueName, Convert.ToString(value[0]), addCols.ToDictionary(_ => _.UniqueName, _ => _.DefaultValue), runner);

          foreach (var column in addCols)
            AddFieldUpdateJournalRecord(database, newScheme.UniqueName, column.UniqueName, Convert.ToString(value[0]), engine, runner);
        }
      }
    }

    #endregion
    // check whether items order changed and they still all exist
    private bool ListOrderChanged(SimpleDropdownValueCollection newCollection, SimpleDropdownValueCollection oldCollection, IEnumerable<SimpleDropdownValue> newListItems, IEnumerable<SimpleDropdownValue> removedListItems)
    {
      // Walks the old list in order against a cursor into the new list. An added new item is
      // skipped, and an old item that differs from the current new item is skipped when it was
      // removed; any other mismatch means the order changed. Example: old [A,B,C], new [A,C] with
      // B removed gives false; old [A,B], new [B,A] gives true.
      var newI = 0;
      var oldI = -1;

      // The pre-increment advances the old cursor on each pass. The loop stops when either list
      // runs out, so trailing items in either list never signal a change.
      while (++oldI < oldCollection.Count && newI < newCollection.Count)
        if (newListItems.Contains(newCollection[newI]))
        {
          newI++;
          // Cancels the coming pre-increment so the same old item is compared with the next new
          // item.
          oldI--;
        }
        else if (newCollection[newI].ItemId != oldCollection[oldI].ItemId && removedListItems.Contains(oldCollection[oldI]))
          continue;
        else
          if (newCollection[newI].ItemId != oldCollection[oldI].ItemId)
            return true; // items order was changed
          else
            newI++;

      return false; // order was not changed
    }

    /// <summary>
    /// Writes one record per item, first all additions, then removals, then modifications. Each
    /// record carries the table name, list name and ItemId; empty sequences write nothing.
    /// </summary>
    private void WriteChangesToJournal(
      DataBase database,
      string tableUniqueName,
      string listUniqueName,
      IEnumerable<SimpleDropdownValue> newListItems,
      IEnumerable<SimpleDropdownValue> removedListItems,
      IEnumerable<SimpleDropdownValue> modifiedListItems, SQLiteEngine engine, ISQLiteCommandRunner runner)
    {
      foreach (var simpleDropdownValue in newListItems)
      {
        var journalRecord = new DatabaseTemplateJournalRecord
        {
          Action = DatabaseTemplateAction.SimpleDropdownColumnItemAdded,
          Element1UniqueName = tableUniqueName,
          Element2UniqueName = listUniqueName,
          Element3UniqueName = simpleDropdownValue.ItemId
        };
        AddTemplateJournalRecord(journalRecord, database, engine, runner);
      }
      foreach (var simpleDropdownValue in removedListItems)
      {
        var journalRecord = new DatabaseTemplateJournalRecord
        {
          Action = DatabaseTemplateAction.SimpleDropdownColumnItemRemoved,
          Element1UniqueName = tableUniqueName,
          Element2UniqueName = listUniqueName,
          Element3UniqueName = simpleDropdownValue.ItemId
        };
        AddTemplateJournalRecord(journalRecord, database, engine, runner);
      }
      // Modified records name only the ItemId, not the old or new value.
      foreach (var simpleDropdownValue in modifiedListItems)
      {
        var journalRecord = new DatabaseTemplateJournalRecord
        {
          Action = DatabaseTemplateAction.SimpleDropdownColumnItemModified,
          Element1UniqueName = tableUniqueName,
          Element2UniqueName = listUniqueName,
          Element3UniqueName = simpleDropdownValue.ItemId
        };
        AddTemplateJournalRecord(journalRecord, database, engine, runner);
      }
    }
  }
}
