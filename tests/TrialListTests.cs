/*
 * Tests that two trial-list components, once added to a GameObject and given one engine frame,
 * fill AllGameTrials with consecutive blocks, each a reordering of the component's tmp names.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's state is static: no two tests may run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TrialListTests
{
    [Fact]
    public void RandDemoGivesThreeShuffledBlocksOfTenOnePerPrefix()
    {
        RandDemo demo = new GameObject("Trials").AddComponent<RandDemo>();
        Engine.Frame();

        Assert.Equal(30, demo.AllGameTrials.Count);
        List<string> prefixes = new List<string>();
        for (int block = 0; block < 3; block++)
        {
            // A block's prefix is the first two characters of its first trial; each tmp name keeps
            // its remainder under that prefix, so "xx7" becomes "pg7".
            string prefix = demo.AllGameTrials[block * 10].Substring(0, 2);
            List<string> names = demo.tmp.Select(name => prefix + name.Substring(2)).ToList();
            // Sorting both sides ignores shuffle order, so the block must hold exactly the rebuilt
            // names.
            Assert.Equal(names.OrderBy(name => name), demo.AllGameTrials.GetRange(block * 10, 10).OrderBy(trial => trial));
            prefixes.Add(prefix);
        }
        // Blocks may appear in any order but must use each prefix once.
        Assert.Equal(new[] { "an", "ba", "pg" }, prefixes.OrderBy(prefix => prefix));
    }

    [Fact]
    public void RandHindiGivesFifteenShuffledBlocksOfItsNames()
    {
        RandHindi hindi = new GameObject("Trials").AddComponent<RandHindi>();
        Engine.Frame();

        Assert.Equal(300, hindi.AllGameTrials.Count);
        // Each 20-trial slice must match tmp when sorted, which needs tmp to hold 20 names.
        for (int block = 0; block < 15; block++)
            Assert.Equal(hindi.tmp.OrderBy(name => name), hindi.AllGameTrials.GetRange(block * 20, 20).OrderBy(trial => trial));
    }
}
