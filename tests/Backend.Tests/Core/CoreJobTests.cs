/*
 * Runs one short fact per Core job: parsing dates and times, a serializer round trip of a nested
 * stored class, weight-limited caching, a flattened collection following edits to its parts and to
 * its list of parts, and a plain text log beside a localizable name whose provider is swapped and
 * then restored.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using GarteTo.Core.Caching;
using GarteTo.Core.Collections;
using GarteTo.Core.Data;
using GarteTo.Core.Localization;
using GarteTo.Core.Logging;
using GarteTo.Core.Serialization;
using Xunit;

namespace Backend.Tests.Core
{
    /// <summary>
    /// One short test per Core job outside the expressions.
    /// </summary>
    [Collection("LocalizationManager")]
    public class CoreJobTests
    {
        [StoredClass("JobItem")]
        public class Item
        {
            [StoredProperty]
            public string Name { get; set; }
            [StoredProperty]
            public byte[] Data { get; set; }
            [StoredProperty]
            public Item Child { get; set; }
        }

        [Fact]
        public void ParsesDateAndTimeFromText()
        {
            // Each DatePart list gives the order of the fields in the text: 25.12.2024 is day,
            // month, four-digit year, and 3/4/29 is month, day, two-digit year, which the test
            // expects to fall in 2029.
            Assert.Equal(new DateTime(2024, 12, 25),
                new DateParser().Parse("25.12.2024", DatePart.Day, DatePart.Month, DatePart.YearLong));
            Assert.Equal(new DateTime(2029, 3, 4),
                new DateParser().Parse("3/4/29", DatePart.Month, DatePart.Day, DatePart.YearShort));
            Assert.Equal(new TimeSpan(19, 30, 15), new TimeParser().Parse("07:30:15 PM"));
        }

        [Fact]
        public void StoredClassWithChildAndBytesRoundTrips()
        {
            var root = new Item { Name = "root", Data = new byte[] { 1, 2, 255 }, Child = new Item { Name = "child" } };
            var serializer = new Serializer();
            var stream = new MemoryStream();
            serializer.Serialize(root, stream);
            // Writing moves the stream's position forward; setting it back to 0 lets Deserialize
            // read from the first byte.
            stream.Position = 0;

            var read = serializer.Deserialize<Item>(stream);

            Assert.Equal("root", read.Name);
            Assert.Equal(new byte[] { 1, 2, 255 }, read.Data);
            Assert.Equal("child", read.Child.Name);
        }

        [Fact]
        public void CacheDropsValuesPastTheWeightLimit()
        {
            var cache = new ObjectCache<string>("jobs", s => s.Length) { MaxRecords = 5 };
            cache.CacheValue("a", "aa");
            cache.CacheValue("b", "bb");
            string value;
            Assert.True(cache.TryGetValue("a", out value));

            // Each value weighs 2 against a limit of 5; after c and d arrive the test expects a
            // and b gone, though a was read just before, and c kept, so GetValue returns cc
            // without its factory.
            cache.CacheValue("c", "cc");
            cache.CacheValue("d", "dd");

            Assert.False(cache.TryGetValue("a", out value));
            Assert.False(cache.TryGetValue("b", out value));
            Assert.True(cache.TryGetValue("d", out value));
            Assert.Equal("cc", cache.GetValue("c", () => "new"));
        }

        [Fact]
        public void FlattenedCollectionFollowsItsParts()
        {
            var first = new ObservableCollection<int> { 1, 2 };
            var second = new ObservableCollection<int> { 3 };
            var parts = new ObservableCollection<ObservableCollection<int>> { first, second };
            var flat = new ObservableCollectionFlattener<int>(parts);

            // Traced: 1,2,3 becomes 1,2,3,4, then 2,3,4, then 2,5,3,4, then 0,2,5,3,4 once a part
            // goes in front, 0,2,5 once second leaves, 0,5,2 after the move and 0,6,2 after the
            // replacement.
            second.Add(4);
            first.RemoveAt(0);
            first.Insert(1, 5);
            parts.Insert(0, new ObservableCollection<int> { 0 });
            parts.Remove(second);
            first.Move(0, 1);
            first[0] = 6;

            Assert.Equal(new[] { 0, 6, 2 }, flat);
            Assert.Equal(new[] { 7 }, ObservableCompositeCollection.FromSingleItem(7));
        }

        private class Provider : ILocalizationProvider
        {
            public string GetLocalizedString(string section, string key, string defaultValue)
            {
                return section == "Jobs" ? key + "!" : defaultValue;
            }
        }

        [Fact]
        public void PlainLogAndLocalizableName()
        {
            PlainLogger log = new TextPlainLogger();
            log.WriteMessage("first");
            log.WriteMessage("second");
            // Only the first line must start with a date and time stamp; the second needs just
            // some non-space text before its message.
            Assert.Matches(@"^\d{4}-\d\d-\d\dT\d\d:\d\d:\d\d first\r?\n\S+ second\r?\n$", log.GetLogText());

            var name = new LocalizableNameAttribute("Jobs", "Greeting", "Hello");
            Assert.Equal("Hello", name.GetLocalizedName());
            // LocalizationManager is process-wide, so the default provider is put back in finally
            // even when the assertion fails.
            LocalizationManager.LocalizationProvider = new Provider();
            try
            {
                Assert.Equal("Greeting!", name.GetLocalizedName());
            }
            finally
            {
                LocalizationManager.LocalizationProvider = new DefaultLocalizationProvider();
            }
        }
    }
}
