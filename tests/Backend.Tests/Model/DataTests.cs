/*
 * Checks meta types on their own and inside an in-memory Table. Covers the trip to and from
 * elementary values, the link helpers, calculated columns and expressions read from a row, and
 * aggregate functions over a column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarteTo.Core.Expressions;
using GarteTo.DataManager.Model.Data;
using GarteTo.DataManager.Model.Data.Aggregation;
using GarteTo.DataManager.Model.MetaTypes;
using GarteTo.DataManager.Model.Template;
using Xunit;

namespace Backend.Tests.Model
{
    /// <summary>
    /// Rows and meta types as the DataLayer stores, loads and calculates them.
    /// </summary>
    public class DataTests
    {
        /// <summary>
        /// Each value goes to its elementary form, as SQLite gives it back (booleans as INTEGER),
        /// and back to a value of its type.
        /// </summary>
        public static IEnumerable<object[]> Values()
        {
            yield return new object[] { new StringMetaType(), "O'Brien", typeof(string) };
            yield return new object[] { new NumberMetaType(), 12.5, typeof(double) };
            // A boolean is loaded from a long and saved back as bool, so the saved type differs
            // from the stored one.
            yield return new object[] { new BooleanMetaType(), 1L, typeof(bool) };
            // A date is stored as its Ticks and saved back as a long.
            yield return new object[] { new DateMetaType(), new DateTime(2024, 2, 29, 13, 5, 0).Ticks, typeof(long) };
            yield return new object[] { new BlobMetaType(), new byte[] { 1, 2, 3 }, typeof(byte[]) };
            yield return new object[] { new RelationMetaType(), "guid-1", typeof(string) };
            // The dropdown value holds an id and its shown text separated by a line break, as
            // ValuesKeepTheirMeaning reads it.
            yield return new object[] { new SimpleDropdownListMetaType(), "id1\nNovel", typeof(string) };
            yield return new object[] { new CalculatableMetaType(), "7", typeof(string) };
        }

        [Theory]
        [MemberData(nameof(Values))]
        public void ValueSurvivesTripToElementaryValue(MetaType type, object stored, Type elementaryType)
        {
            // The value is loaded, saved, loaded again and saved again; both loaded values must
            // print alike, and both saves must match.
            var value = type.LoadFromElementaryType(stored);
            var saved = type.SaveToElementaryType(value);
            Assert.IsType(elementaryType, saved);
            var again = type.LoadFromElementaryType(saved);
            Assert.Equal(value.ToString(), again.ToString());
            Assert.Equal(saved, again.SaveToElementaryType());
            // A loaded value keeps a reference to the meta type instance that made it.
            Assert.Same(type, again.MetaType);
            Assert.IsType(elementaryType, type.CreateDefaultValue().SaveToElementaryType());
            // A null elementary value loads as a null value, and that value saves back to null.
            Assert.True(type.LoadFromElementaryType(null).IsNull);
            Assert.Null(type.SaveToElementaryType(type.LoadFromElementaryType(null)));
        }

        [Fact]
        public void ValuesKeepTheirMeaning()
        {
            var dropdown = new SimpleDropdownListMetaType();
            // GetSimpleDropdownListValue splits off the id; SetSimpleDropdownListValue gives a
            // value whose text is the item's shown text.
            var item = dropdown.GetSimpleDropdownListValue(dropdown.LoadFromElementaryType("id1\nNovel"));
            Assert.Equal("id1", item.Id);
            Assert.Equal("Novel", dropdown.SetSimpleDropdownListValue(item).ToString());
            Assert.Equal("mailto:a@b.c", EmailMetaType.GetLink("a@b.c"));
            Assert.Equal("https://x.org", HyperlinkMetaType.GetLink("https://x.org"));
            // Spaces are removed from the number in the phone link.
            Assert.Equal("tel:+123", PhoneMetaType.GetLink("+1 23"));
        }

        private static Table CreateTable()
        {
            // Expressions refer to columns by Name ([Price]), by UniqueName ([clmnCount]) or to a
            // calculable expression ([Tax]); "[cover]" resolves to the Cover column, so the lookup
            // ignores case.
            var columns = new ColumnCollection
            {
                new Column { UniqueName = "clmnPrice", Name = "Price", MetaType = new NumberMetaType() },
                new Column { UniqueName = "clmnCount", Name = "Count", MetaType = new NumberMetaType() },
                new Column { UniqueName = "clmnCover", Name = "Cover", MetaType = new PictureMetaType() },
                new Column { UniqueName = "clmnTotal", Name = "Total", MetaType = new CalculatableMetaType { Expression = "[Price] * [clmnCount] + [Tax]" } },
                new Column { UniqueName = "clmnImage", Name = "Image", MetaType = new CalculatableMetaType { Expression = "[cover]", PresenterMode = CalculablePresenterMode.Image } },
                new Column { UniqueName = "clmnLoop", Name = "Loop", MetaType = new CalculatableMetaType { Expression = "[Loop] + 1" } },
                new Column { UniqueName = "clmnBad", Name = "Bad", MetaType = new CalculatableMetaType { Expression = "[Price] *" } }
            };
            var scheme = new TableScheme("Orders", columns);
            // Tax is one tenth of the price; the total uses it by its Name.
            scheme.CalculableExpressions.Add(new CalculableExpression { UniqueName = "calcTax", Name = "Tax", Expression = "[Price] / 10" });
            return new Table(new DatabaseID("DB1"), scheme, null);
        }

        private static DataRow AddRow(Table table, double? price, double count)
        {
            var row = table.NewRow();
            // The id is taken before the row is added, so the first row is "row0", as the
            // FieldDescriptor assert expects.
            row.RowId = "row" + table.Rows.Count;
            // A null price loads as a null value, which the aggregate test uses.
            row["clmnPrice"] = row.Columns["clmnPrice"].MetaType.LoadFromElementaryType(price);
            row["clmnCount"] = row.Columns["clmnCount"].MetaType.LoadFromElementaryType(count);
            table.Rows.Add(row);
            return row;
        }

        [Fact]
        public void CalculatedColumnsAreComputedFromTheRow()
        {
            var table = CreateTable();
            var row = AddRow(table, 4, 3);

            var total = (CalculatableMetaType)row["clmnTotal"].MetaType;
            // Price 4 and count 3: tax 4 / 10 = 0.4 and total 4 * 3 + 0.4 = 12.4, compared to 10
            // decimal places.
            Assert.Equal(12.4, total.GetValue(row["clmnTotal"]).CalculatedValue.GetValueAs<double>(new ExpressionCalculationContext()), 10);
            Assert.Equal(0.4, row.GetExpressionValue("calcTax").CalculatedValue.GetValueAs<double>(new ExpressionCalculationContext()), 10);

            FieldDescriptor field;
            // An image calculation gives a descriptor of the referenced cell, with table, column,
            // row and picture type, not the picture bytes.
            Assert.True(((CalculatableMetaType)row["clmnImage"].MetaType).GetValue(row["clmnImage"]).CalculatedValue.TryGetValue(out field));
            Assert.Equal(new FieldDescriptor { TableName = table.Scheme.UniqueName, ColumnName = "clmnCover", RowId = "row0", ValueType = DelayedValueType.Picture }, field);

            // A calculation that uses itself or cannot be read gives no value instead of failing.
            Assert.True(row["clmnLoop"].IsNull);
            Assert.True(row["clmnBad"].IsNull);
            // Reading a column the table does not have gives a null value too.
            Assert.True(row["clmnNone"].IsNull);
        }

        /// <summary>
        /// Prices 4, null and 9; the null is skipped by each function: sum 13, average (4 + 9) / 2
        /// = 6.5, minimum 4, maximum 9, count 2.
        /// </summary>
        [Theory]
        [InlineData(AggregateFunctionType.Sum, "13")]
        [InlineData(AggregateFunctionType.Average, "6.5")]
        [InlineData(AggregateFunctionType.Minimum, "4")]
        [InlineData(AggregateFunctionType.Maximum, "9")]
        [InlineData(AggregateFunctionType.Count, "2")]
        public void AggregateFunctionOverColumn(AggregateFunctionType type, string expected)
        {
            var table = CreateTable();
            AddRow(table, 4, 1);
            AddRow(table, null, 1);
            AddRow(table, 9, 1);
            var column = table.Columns["clmnPrice"];

            var result = new AggregateFunction { FunctionType = type }.Aggregate(column.MetaType, table.Rows.Select(row => row[column.UniqueName]));

            // The invariant culture keeps "6.5" from turning into "6,5".
            Assert.Equal(expected, Convert.ToString(result.SaveToElementaryType(), System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
