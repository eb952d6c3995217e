/*
 * CreateTemplate builds one template that touches most template parts: a scheme with a dropdown
 * and a picture column, a child table on two forms, a label, a dropdown list, an aggregate, a
 * calculable expression, image holders, a register with a table binding, and a chart. The tests
 * send it through the blob round trip and Clone. They check value equality of the loaded parts,
 * the renaming done by CreateCopy, and which bindings FixRegisters keeps.
 */
using System.Linq;
using GarteTo.DataManager.Model.Data.Aggregation;
using GarteTo.DataManager.Model.MetaTypes;
using GarteTo.DataManager.Model.Template;
using GarteTo.DataManager.Model.Template.FormControls;
using GarteTo.DataManager.Model.Template.Registers;
using GarteTo.DataManager.Model.Types;
using Xunit;
using Template = GarteTo.DataManager.Model.Template.Template;

namespace Backend.Tests.Model
{
    /// <summary>
    /// Templates as the DataLayer stores and compares them: the blob round trip and the value
    /// equality that change detection rests on.
    /// </summary>
    public class TemplateTests
    {
        private static Template CreateTemplate()
        {
            var columns = new ColumnCollection
            {
                new Column { UniqueName = "clmnTitle", Name = "Title", MetaType = new StringMetaType() },
                new Column { UniqueName = "clmnKind", Name = "Kind", MetaType = new SimpleDropdownListMetaType { DropdownUniqueId = "lstKind" } },
                new Column { UniqueName = "clmnCover", Name = "Cover", MetaType = new PictureMetaType() }
            };
            // The scheme's image is named by resource, while the template's image holds raw bytes,
            // so both holder kinds are stored.
            var scheme = new TableScheme("Books", columns) { ImageHolder = new BuiltInImageHolder { ResourceName = "Books" } };
            var child = new TableScheme("Pages", new ColumnCollection { new Column { UniqueName = "clmnText", MetaType = new StringMetaType() } });
            child.ParentUniqueName = scheme.UniqueName;
            var form = scheme.EditForms[0];
            // Controls are added to the default form without clearing it first, so the default
            // controls remain.
            form.Controls.Add(new ChildTableFormControl { Table = child, ControlUniqueName = "ctlPages", Top = 3 });
            form.Controls.Add(new DecoratorFormControl { Decorator = new LabelContentControl { Text = "Book", Alignment = LabelAlignment.Center } });
            // A second, mobile form refers to the same child scheme object as the first form.
            scheme.EditForms.Add(new EditForm { FormKind = FormKind.Mobile, Controls = { new ChildTableFormControl { Table = child } } });
            // The list's unique name is the one clmnKind names in DropdownUniqueId.
            var list = new SimpleDropdownValueItemsDescriptor { UniqueName = "lstKind" };
            list.DropdownValues.Add(new SimpleDropdownValue { ItemId = "1", Value = "Novel" });
            list.DropdownValues.Add(new SimpleDropdownValue { ItemId = "2", Value = "Poem" });
            scheme.DropdownCollection.Add(list);
            scheme.TableViews.Default.TableAggregationSettings.ColumnAggregateFunctions["clmnTitle"] = new AggregateFunction { FunctionType = AggregateFunctionType.Count };
            scheme.CalculableExpressions.Add(new CalculableExpression { UniqueName = "calcLength", Name = "Length", Expression = "Len([clmnTitle])" });

            var template = new Template { ImageHolder = new CustomImageHolder { Image = new byte[] { 1, 2, 3 } } };
            template.Schemes.Add(scheme);
            var register = new Register { Title = "Stock" };
            register.GroupFields.Add(new RegisterField { UniqueName = "fldKind", Name = "Kind" });
            // The binding ties the register field fldKind to clmnKind of Books, both of which
            // exist, so FixRegisters keeps it.
            var binding = new RegisterTableBinding { UniqueName = "bnd", TableUniqueName = scheme.UniqueName };
            binding.Bindings.Add(new RegisterTableFieldBinding { RegisterFieldUniqueName = "fldKind", ColumnUniqueName = "clmnKind" });
            register.TableBindings.Add(binding);
            template.Registers.Add(register);
            template.Charts.Add(new Chart { Title = "Sales" });
            return template;
        }

        [Fact]
        public void TemplateSurvivesSaveToBlobAndLoadFromBlob()
        {
            var template = CreateTemplate();
            var blob = template.SaveToBlob();
            // A blob starts with the gzip header bytes 0x1f 0x8b.
            Assert.Equal(new byte[] { 0x1f, 0x8b }, blob.Take(2));

            var loaded = new Template();
            loaded.LoadFromBlob(blob);

            var original = template.Schemes.Single();
            var scheme = loaded.Schemes[original.UniqueName];
            // Columns are compared by value, since the loaded ones are new objects.
            Assert.Equal(original.Columns, scheme.Columns);
            // A form control and the table share one column, and both forms one child table.
            Assert.Same(scheme.Columns["clmnTitle"], scheme.EditForms[0].Controls.OfType<ColumnFormControl>().First().Column);
            var child = loaded.GetSchemeByName(original.GetChildSchemes().Single().UniqueName);
            // Assert.Same shows that, after loading, the mobile form's control and the template
            // hold one child scheme object, not two copies.
            Assert.Same(child, scheme.EditForms.GetDefaultForm(FormKind.Mobile).Controls.OfType<ChildTableFormControl>().Single().Table);
            Assert.True(child.IsChildTable);
            Assert.Equal("Book", scheme.EditForms[0].Controls.OfType<DecoratorFormControl>().Select(d => d.Decorator).OfType<LabelContentControl>().Single().Text);
            Assert.Equal(original.DropdownCollection, scheme.DropdownCollection);
            Assert.Equal(original.CalculableExpressions, scheme.CalculableExpressions);
            Assert.Equal(AggregateFunctionType.Count, scheme.TableViews.Default.TableAggregationSettings.ColumnAggregateFunctions["clmnTitle"].FunctionType);
            Assert.Equal("Books", ((BuiltInImageHolder)scheme.ImageHolder).ResourceName);
            Assert.Equal(new byte[] { 1, 2, 3 }, ((CustomImageHolder)loaded.ImageHolder).Image);
            var register = loaded.Registers.Single();
            // The register's and the chart's unique names are not set in CreateTemplate, so these
            // asserts show that whatever names they had are kept by loading.
            Assert.Equal(template.Registers[0].UniqueName, register.UniqueName);
            Assert.Equal("clmnKind", register.TableBindings.Single().Bindings.Single().ColumnUniqueName);
            Assert.Equal("Kind", register.GroupFields.GetByUniqueName("fldKind").Name);
            Assert.Equal(template.Charts[0].UniqueName, loaded.Charts.Single().UniqueName);
            Assert.Equal("Sales", loaded.Charts[0].Title);
        }

        [Fact]
        public void CloneIsEqualByValueAndChangesAreSeen()
        {
            var template = CreateTemplate();
            // Each change is made on the clone only; if Clone shared these objects the pairs would
            // stay equal, so the asserts show both a deep copy and value-based Equals.
            var clone = template.Clone();
            var oldScheme = template.Schemes[0];
            var newScheme = clone.Schemes[0];

            newScheme.DropdownCollection[0].DropdownValues[1].Value = "Verse";
            newScheme.CalculableExpressions[0].Expression = "1";
            newScheme.Columns[0].Name = "Name";
            Assert.NotEqual(oldScheme.DropdownCollection[0], newScheme.DropdownCollection[0]);
            Assert.NotEqual(oldScheme.CalculableExpressions[0], newScheme.CalculableExpressions[0]);
            Assert.NotEqual(oldScheme.Columns[0], newScheme.Columns[0]);
        }

        [Fact]
        public void MetaTypesAreEqualByValue()
        {
            // Equality takes in the caption, the meta type class, font properties and the relation
            // descriptor.
            Assert.Equal(new StringMetaType { Caption = "A" }, new StringMetaType { Caption = "A" });
            Assert.NotEqual(new StringMetaType { Caption = "A" }, new StringMetaType { Caption = "B" });
            Assert.NotEqual<MetaType>(new StringMetaType(), new EmailMetaType());
            Assert.NotEqual(new StringMetaType { TextFontProperties = { TextBold = true } }, new StringMetaType());
            Assert.NotEqual(new RelationMetaType { RelationDescriptor = { UniqueTableName = "t1" } }, new RelationMetaType());
        }

        [Fact]
        public void EqualItemsOfTwoListsStayApartAfterLoading()
        {
            var template = CreateTemplate();
            var scheme = template.Schemes[0];
            // The new list's item matches the first list's item "1"/"Novel" by value.
            var copy = new SimpleDropdownValueItemsDescriptor { UniqueName = "lstOther" };
            copy.DropdownValues.Add(new SimpleDropdownValue { ItemId = "1", Value = "Novel" });
            scheme.DropdownCollection.Add(copy);

            // After the clone, editing the second list's item must leave the first list's equal
            // item unchanged, so equal items are never merged into one object.
            var loaded = template.Clone().Schemes[0].DropdownCollection;
            loaded[1].DropdownValues[0].Value = "Essay";
            Assert.Equal("Novel", loaded[0].DropdownValues[0].Value);
        }

        [Fact]
        public void CreateCopyRenamesTheTableAndItsChildTables()
        {
            var scheme = CreateTemplate().Schemes[0];
            // CreateCopy gives the scheme and its child new unique names and points the child's
            // parent at the copy.
            var copy = scheme.CreateCopy();

            Assert.NotEqual(scheme.UniqueName, copy.UniqueName);
            var child = copy.GetChildSchemes().Single();
            Assert.NotEqual(scheme.GetChildSchemes().Single().UniqueName, child.UniqueName);
            Assert.Equal(copy.UniqueName, child.ParentUniqueName);
        }

        [Fact]
        public void FixRegistersDropsBindingsToMissingTablesAndColumns()
        {
            var template = CreateTemplate();
            var register = template.Registers[0];
            // One field binding now names a column that does not exist, and the next line adds a
            // binding to a table that does not exist.
            register.TableBindings[0].Bindings.Add(new RegisterTableFieldBinding { RegisterFieldUniqueName = "fldKind", ColumnUniqueName = "clmnGone" });
            register.TableBindings.Add(new RegisterTableBinding { UniqueName = "bndGone", TableUniqueName = "tblGone" });

            template.FixRegisters();

            // Only binding "bnd" remains, holding just its clmnKind field binding.
            Assert.Equal("bnd", register.TableBindings.Single().UniqueName);
            Assert.Equal("clmnKind", register.TableBindings[0].Bindings.Single().ColumnUniqueName);
        }
    }
}
