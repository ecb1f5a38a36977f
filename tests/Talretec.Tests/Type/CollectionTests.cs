/*
 * These tests pin down the collection behaviour that callers rely on. Map's indexer returns null
 * for a missing key. Map iterates in insertion order, and that order survives a replacement and a
 * removal. List's Clear leaves its items untouched, while List's Dispose disposes every item and
 * empties the list.
 */
namespace Talretec.Tests.TypeUtil {
    using System;
    using Talretec.Type;
    using Xunit;

    /// <summary>
    /// Map・Listの呼び出し側が前提とする振る舞い
    /// </summary>
    public class CollectionTests {
        /// <summary>
        /// Records whether Dispose ran, so the List test can tell which operations dispose their
        /// items.
        /// </summary>
        private sealed class Item : IDisposable {
            public bool Disposed;
            public void Dispose() { this.Disposed = true; }
        }

        [Fact]
        public void MapReturnsNullForMissingKeyAndKeepsInsertionOrder() {
            Map<string, string> map = Map<string, string>.Create();
            map["p"] = "urn:p";
            map["a"] = "urn:a";
            map["r"] = "urn:r";
            map["p"] = "urn:p2";   // replaces in place, keeping the first position
            map.Remove("a");

            // Reading an absent key yields null instead of throwing, so callers can test the
            // result for null.
            Assert.Null(map["missing"]);
            Assert.False(map.ContainsKey("a"));
            string order = "";
            foreach (MapPair<string, string> pair in map) {
                order += pair.Key + "=" + pair.Value + ";";
            }
            // "p" keeps the first slot despite its later replacement, "a" is gone after Remove,
            // and "r" follows, which gives two pairs.
            Assert.Equal("p=urn:p2;r=urn:r;", order);
            Assert.Equal(2, map.Count);
        }

        [Fact]
        public void ListDisposeDisposesItemsButClearDoesNot() {
            Item kept = new Item(), owned = new Item();
            List<Item> list = List<Item>.Create();
            list.Add(kept);
            list.Clear();
            // Clear only drops the reference, so an item removed this way still belongs to the
            // caller.
            Assert.False(kept.Disposed);

            list.Add(owned);
            List<Item> copy = list.Clone();
            // Dispose reaches the item still in the list, and it also empties that list.
            list.Dispose();
            Assert.True(owned.Disposed);
            Assert.Equal(0, list.Count);
            Assert.Equal(1, copy.Count);   // the shallow copy is a separate list
        }
    }
}
