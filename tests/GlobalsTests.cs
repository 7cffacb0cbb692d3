/*
 * Tests that ShuffleIntArray reorders an array in place without losing values, and throws
 * UnityException for an empty array.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GlobalsTests
{
	[Fact]
	public void ShuffleKeepsTheValuesAndRefusesAnEmptyArray()
	{
		int[] values = Enumerable.Range(0, 50).ToArray();
		Globals.ShuffleIntArray(values);
		// Sorting must give back exactly 0 through 49, so any dropped or duplicated value fails
		// the test.
		Assert.Equal(Enumerable.Range(0, 50), values.OrderBy(v => v));
		Assert.Throws<UnityException>(() => Globals.ShuffleIntArray(new int[0]));
	}
}
