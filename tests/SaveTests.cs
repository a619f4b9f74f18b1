/*
 * Checks that UberManager.CaughtToInt and DefineCaughtSpecies round-trip the five caught columns.
 * Each bug is built from a three-digit code, then packed, the columns cleared, stats zeroed with
 * placedTutorialBugs set, and the columns rebuilt with row and column restored. caughtSpecies must
 * end with seven entries.
 */
using System;
using System.Collections.Generic;
using Xunit;

public class SaveTests
{
	[Fact]
	public void PackedColumnsReadBackAsTheSameSpecies()
	{
		List<BugSpecies>[] columns = { UberManager.caughtColumn_1, UberManager.caughtColumn_2, UberManager.caughtColumn_3, UberManager.caughtColumn_4, UberManager.caughtColumn_5 };
		int[][] packed = { new[] { 123, 4 }, new int[0], new[] { 212 }, new[] { 311, 420, 1 }, new[] { 210 } };
		for (int c = 0; c < 5; c++) {
			columns[c].Clear();
			// p / 100 is eyes, p / 10 % 10 nose and p % 10 colour, so 123 gives 1, 2, 3 and 4
			// gives 0, 0, 4.
			foreach (int p in packed[c]) columns[c].Add(new BugSpecies(p / 100, p / 10 % 10, p % 10, 0, c, 0, false));
		}
		UberManager.CaughtToInt();
		foreach (List<BugSpecies> column in columns) column.Clear();
		UberManager.stats.Clear();
		foreach (Stat s in Enum.GetValues(typeof(Stat))) UberManager.stats.Add(0f);
		UberManager.stats[(int)Stat.placedTutorialBugs] = 1f;
		UberManager.DefineCaughtSpecies();
		for (int c = 0; c < 5; c++) {
			Assert.Equal(packed[c].Length, columns[c].Count);
			for (int r = 0; r < packed[c].Length; r++) {
				BugSpecies b = columns[c][r];
				Assert.Equal(packed[c][r], b.eyes * 100 + b.nose * 10 + b.color);
				Assert.Equal(c, b.column);
				Assert.Equal(r, b.row);
			}
		}
		Assert.Equal(7, UberManager.caughtSpecies.Count);
	}
}
