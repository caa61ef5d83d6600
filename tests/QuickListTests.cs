/*
 * Checks QuickList's growth, removal and ToArray, reading its buffer field directly.
 */
using Xunit;

public class QuickListTests
{
    [Fact]
    public void GrowsFromEightToThirtyTwoAndDoublesAfter()
    {
        QuickList<int> list = new QuickList<int>();
        for (int i = 0; i < 33; i++)
        {
            list.Add(i);
            // Capacity is 8 up to eight items, 32 from the ninth (i = 8) and 64 from the
            // thirty-third (i = 32).
            Assert.Equal(i < 8 ? 8 : i < 32 ? 32 : 64, list.buffer.Length);
        }
        Assert.Equal(33, list.Count);
        Assert.Equal(32, list[32]);
    }

    [Fact]
    public void RemoveShiftsTheRestAndRemoveAtPastCountIsIgnored()
    {
        QuickList<string> list = new QuickList<string>();
        list.Add("a");
        list.Add("b");
        list.Add("c");
        // Removing a missing value, or an index past Count, changes nothing.
        list.Remove("b");
        list.Remove("x");
        list.RemoveAt(5);
        Assert.Equal(new[] { "a", "c" }, list.ToArray());
        list.RemoveAt(0);
        Assert.Equal(new[] { "c" }, list.ToArray());
    }

    [Fact]
    public void ToArrayHandsBackItsOwnTrimmedBufferOrNullWhenEmpty()
    {
        QuickList<int> list = new QuickList<int>();
        list.Add(1);
        int[] array = list.ToArray();
        // ToArray trims the buffer to Count and hands back that same array; an empty list gives
        // null.
        Assert.Same(list.buffer, array);
        Assert.Single(array);
        list.Clear();
        Assert.Null(list.ToArray());
    }
}
