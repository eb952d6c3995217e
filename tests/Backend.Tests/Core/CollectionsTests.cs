/*
 * Checks one rule each: removing from a part of a flattened collection drops that very item, a
 * tree node is a leaf only while it has no children, and an over-heavy value is not cached.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GarteTo.Core.Caching;
using GarteTo.Core.Collections;
using GarteTo.Core.Interfaces;
using Xunit;

namespace Backend.Tests.Core
{
    /// <summary>
    /// Rules of the flattened collection, the tree interfaces and the object cache.
    /// </summary>
    public class CollectionsTests
    {
        private class Tree : IParent<Tree>
        {
            public IList<Tree> Children { get; } = new List<Tree>();
        }

        [Fact]
        public void RemovalFromAPartRemovesThatItem()
        {
            var first = new ObservableCollection<int> { 1 };
            var second = new ObservableCollection<int> { 2, 1, 3 };
            var flat = new ObservableCollectionFlattener<int>(new[] { first, second });

            // The flat view starts as 1, 2, 1, 3; removing index 1 of the second part must drop
            // the 1 at flat index 2, not the first part's 1.
            second.RemoveAt(1);

            Assert.Equal(new[] { 1, 2, 3 }, flat);
        }

        [Fact]
        public void LeafHasNoChildren()
        {
            var tree = new Tree();
            Assert.True(tree.IsLeaf());
            tree.Children.Add(new Tree());
            Assert.False(tree.IsLeaf());
        }

        [Fact]
        public void EvictedValueIsNotReturned()
        {
            var cache = new ObjectCache<string>("rules", s => s.Length) { MaxRecords = 3 };
            string value;

            // Weight is string length, so "too long" weighs 8, past the limit of 3.
            cache.CacheValue("k", "too long");

            Assert.False(cache.TryGetValue("k", out value));
        }
    }
}
