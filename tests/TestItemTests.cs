/*
 * xUnit tests for TestItem check that Generate returns the requested number of unselected items,
 * and that setting SelectProperty raises PropertyChanged once the new value is stored.
 */
using System.Collections.Generic;
using Xunit;

namespace SilverlightApplication24
{
    public class TestItemTests
    {
        [Fact]
        public void Generate_GivesUnselectedItemsWithTheGroupKeys()
        {
            var items = TestItem.Generate(10);

            Assert.Equal(10, items.Count);
            foreach (var item in items)
            {
                Assert.Equal("Const", item.MainProperty);
                Assert.Contains(item.SubProperty1, new[] { "Val_1", "Val_2" });
                Assert.Contains(item.SubProperty2, new[] { "Val_1", "Val_2" });
                Assert.False(item.SelectProperty);
            }
        }

        [Fact]
        public void SelectProperty_RaisesPropertyChangedWithTheNewValue()
        {
            var item = new TestItem(1, 2);
            var seen = new List<string>();
            // The handler reads SelectProperty from the sender, so the recorded "=True" proves the
            // value was assigned before the event fired.
            item.PropertyChanged += (sender, e) => seen.Add(e.PropertyName + "=" + (sender as TestItem).SelectProperty);

            item.SelectProperty = true;

            // A sequence with exactly one entry also fails if the event is raised twice.
            Assert.Equal(new[] { "SelectProperty=True" }, seen);
        }
    }
}
