/*
 * Runs the base UpdateTable over every scheme of the passed template, rebuilding each table so its
 * old id is copied into the Guid column.
 */
using GarteTo.DataManager.DataLayer.Engine;
using GarteTo.DataManager.Model.Template;

namespace GarteTo.DataManager.DataLayer.Updates
{
    public class ContentGuidsSQLiteDatabaseUpdate : GuidsSQLiteDatabaseUpdate
    {
        public override UpdateTarget UpdateTarget
        {
            get { return UpdateTarget.TemplateTables; }
        }

        public override void ApplyUpdate(SQLiteEngine engine, ISQLiteCommandRunner runner, Template template)
        {
            foreach (var scheme in template.Schemes)
            {
                UpdateTable(engine, runner, scheme);
            }
        }
    }
}
