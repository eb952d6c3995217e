/*
 * Round-trips object graphs through Serializer into an in-memory XML stream and reads them back.
 * Node carries one stored property of each kind under test: a byte array, child nodes stored by
 * value and by reference, an enum, a TimeSpan, text, and a get-only list of Point. Point has no
 * setters, so PointSerializer rebuilds it from its stored property values. The tests check that
 * shared objects and cycles keep their identity, that values and awkward texts survive, and how
 * some XML forms are written and read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using GarteTo.Core.Serialization;
using Xunit;

namespace Backend.Tests.Core
{
    /// <summary>
    /// Round trips through Serializer: object identity, value kinds and immutable classes.
    /// </summary>
    public class SerializationTests
    {
        public enum Color { Red, Green }

        /// <summary>
        /// The stored class name, not the CLR name, becomes the type attribute in the XML, as the
        /// hand-written document below shows.
        /// </summary>
        [StoredClass("SerNode")]
        public class Node
        {
            [StoredProperty]
            public byte[] Data { get; set; }
            [StoredProperty]
            public Node First { get; set; }
            /// <summary>
            /// Other is stored under the name Second.
            /// </summary>
            [StoredProperty("Second")]
            public Node Other { get; set; }
            [StoredProperty(PropertyStoreMode.Reference)]
            public Node Link { get; set; }
            [StoredProperty]
            public Color Kind { get; set; }
            [StoredProperty]
            public TimeSpan Span { get; set; }
            [StoredProperty]
            public string Text { get; set; }
            /// <summary>
            /// The list has no setter, yet the round trip reads back its three points.
            /// </summary>
            [StoredProperty]
            public List<Point> Points { get; } = new List<Point>();
        }

        [StoredClass("SerPoint")]
        [Serializer(typeof(PointSerializer))]
        public class Point
        {
            public Point(int x, int y) { X = x; Y = y; }
            [StoredProperty]
            public int X { get; }
            [StoredProperty]
            public int Y { get; }
        }

        public class PointSerializer : ImmutableClassSerializer
        {
            public PointSerializer(Type type, StoredClassAttribute storedAttribute) : base(type, storedAttribute) { }

            protected override object CreateInstance(IDictionary<string, object> propertyValues)
            {
                // Missing values default to 0 for X and -1 for Y. A stored Y of 0 must come back
                // as 0, not -1, as the Point(5, 0) check asserts.
                return new Point(GetValue(propertyValues, "X", 0), GetValue(propertyValues, "Y", -1));
            }
        }

        private static T RoundTrip<T>(T graph, out string xml)
        {
            var serializer = new Serializer();
            var stream = new MemoryStream();
            serializer.Serialize(graph, stream);
            xml = Encoding.UTF8.GetString(stream.ToArray());
            // Writing leaves the position at the end of the stream, so it must be rewound before
            // reading.
            stream.Position = 0;
            return serializer.Deserialize<T>(stream);
        }

        [Fact]
        public void SharedReferenceAndCycleKeepIdentity()
        {
            var root = new Node();
            // First and Other share one node whose First points back to root, which forms a cycle.
            root.First = root.Other = new Node { First = root };
            // Link is stored by reference and shares its node with First.Other.
            root.Link = root.First.Other = new Node();
            string xml;

            var read = RoundTrip(root, out xml);

            Assert.Same(read.First, read.Other);
            Assert.Same(read, read.First.First);
            Assert.NotNull(read.Link);
            Assert.Same(read.Link, read.First.Other);
        }

        [Fact]
        public void ValueKindsRoundTrip()
        {
            // The text holds a control character and a non-ASCII letter, and the assertions below
            // expect it to be written with a HEX prefix.
            var root = new Node { Kind = Color.Green, Span = new TimeSpan(1, 2, 3, 4), Text = "a\u0001b\u00e9" };
            root.First = new Node { Text = "HEXabc" };
            string xml;

            var read = RoundTrip(root, out xml);

            Assert.Equal(Color.Green, read.Kind);
            Assert.Equal(new TimeSpan(1, 2, 3, 4), read.Span);
            Assert.Equal("a\u0001b\u00e9", read.Text);
            Assert.Contains("Text=\"HEX", xml);
            Assert.Equal("HEXabc", read.First.Text);
            // A plain text that itself begins with HEX gets a further prefix, so reading it back
            // gives the original text.
            Assert.Contains("Text=\"PLNHEXabc\"", xml);
        }

        [Fact]
        public void NullStringIsWrittenAsEmptyText()
        {
            var context = new SerializationContext(new Serializer());
            Assert.Equal("", new StringSerializer().ToAttribute(null, context));
        }

        [Fact]
        public void EmptyByteArrayKeepsTheNextElement()
        {
            var root = new Node { Data = new byte[0], First = new Node { Text = "next" } };
            string xml;

            var read = RoundTrip(root, out xml);

            Assert.Empty(read.Data);
            Assert.Equal("next", read.First.Text);

            // The same element stored without text content, as <Data/>.
            xml = "<Storage version=\"2\"><Object type=\"SerNode\" id=\"0\"><Data type=\"Byte[]\" lenght=\"0\"/>"
                + "<First type=\"SerNode\" id=\"1\" Text=\"next\"/></Object></Storage>";
            // The element has no text content and still reads as an empty array, with the
            // following sibling intact.
            read = new Serializer().Deserialize<Node>(new MemoryStream(Encoding.UTF8.GetBytes(xml)));

            Assert.Empty(read.Data);
            Assert.Equal("next", read.First.Text);
        }

        [Fact]
        public void ImmutableClassIsBuiltFromItsValues()
        {
            var shared = new Point(3, 4);
            var root = new Node();
            root.Points.Add(shared);
            root.Points.Add(new Point(5, 0));
            root.Points.Add(shared);
            string xml;

            var read = RoundTrip(root, out xml);

            Assert.Equal(3, read.Points.Count);
            Assert.Equal(4, read.Points[0].Y);
            Assert.Equal(0, read.Points[1].Y);
            // The point added twice comes back as one instance.
            Assert.Same(read.Points[0], read.Points[2]);
        }
    }
}
