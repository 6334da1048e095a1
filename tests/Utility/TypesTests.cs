using System;
using System.Collections.Generic;
using System.Data;
using global::Utility;
using global::Utility.Types;
using Xunit;

namespace Tests.UtilityParts
{
    public class TypesTests
    {
        [Fact]
        public void NestedQueueReportsEachDrainedSubQueue()
        {
            var queue = new NestedQueue<string, int>();
            var drained = new List<string>();
            queue.SubQueueBecameEmpty += (s, e) => drained.Add(e.SubQueueTag);
            queue.EnqueueSubQueue("read", new List<int> { 1, 2 });
            queue.EnqueueSingle("write", 3);
            queue.EnqueueSingleToExistingSubQueue("read", 4);

            Assert.Equal(new[] { 1, 2, 4, 3 }, new[] { queue.Dequeue(), queue.Dequeue(), queue.Dequeue(), queue.Dequeue() });
            Assert.Equal(new[] { "read", "write" }, drained);
            Assert.True(queue.IsEmpty);
            Assert.Throws<KeyNotFoundException>(() => queue.EnqueueSingleToExistingSubQueue("read", 5));
            Assert.Throws<ArgumentException>(() => queue.EnqueueSubQueue("empty", new List<int>()));
        }

        [Fact]
        public void ObservableCollectionsReportChanges()
        {
            var changes = 0;
            var list = new ObservableList<int>();
            list.ListChanged += (s, e) => changes++;
            list.Add(1);
            list[0] = 2;
            Assert.False(list.Remove(5));
            Assert.True(list.Remove(2));

            var dictionary = new ObservableDictionary<string, int>();
            dictionary.DictionaryChanged += (s, e) => changes++;
            dictionary.Add("a", 1);
            Assert.False(dictionary.Remove("b"));
            dictionary.Clear();

            Assert.Equal(5, changes);
        }

        [Fact]
        public void WaitPulseKeepsAPulseGivenBeforeTheWait()
        {
            var pulse = new WaitPulse();
            pulse.Pulse();
            Assert.True(pulse.Wait(1000));
            Assert.False(pulse.Wait(50));
        }

        [Fact]
        public void ClipAndTableComparison()
        {
            Assert.Equal(10, Validation.Clip(15, 0, 10));
            Assert.Equal(0m, Validation.Clip(-3m, 0m, 10m));
            Assert.Throws<ArgumentOutOfRangeException>(() => Validation.Clip(1.0, 2.0, 1.0));

            DataTable Table(params object[] cells)
            {
                var table = new DataTable();
                table.Columns.Add("v", typeof(int));
                foreach (var cell in cells) table.Rows.Add(cell);
                return table;
            }
            Assert.True(Validation.DataTablesEqual(Table(1, 2), Table(1, 2)));
            Assert.False(Validation.DataTablesEqual(Table(1, 2), Table(2, 1)));
            Assert.False(Validation.DataTablesEqual(Table(1), Table(1, 2)));
        }
    }
}
