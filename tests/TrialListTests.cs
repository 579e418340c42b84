using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's state is static: no two tests may run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TrialListTests
{
    [Fact]
    public void RandDemoGivesThreeBlocksOfTenOnePerPrefix()
    {
        RandDemo demo = new GameObject("Trials").AddComponent<RandDemo>();
        Engine.Frame();

        Assert.Equal(30, demo.AllGameTrials.Count);
        List<string> prefixes = new List<string>();
        for (int block = 0; block < 3; block++)
        {
            string prefix = demo.AllGameTrials[block * 10].Substring(0, 2);
            List<string> names = demo.tmp.Select(name => prefix + name.Substring(2)).ToList();
            Assert.All(demo.AllGameTrials.GetRange(block * 10, 10), trial => Assert.Contains(trial, names));
            prefixes.Add(prefix);
        }
        Assert.Equal(new[] { "an", "ba", "pg" }, prefixes.OrderBy(prefix => prefix));
    }

    [Fact]
    public void RandHindiGivesThreeHundredTrialsOfItsNames()
    {
        RandHindi hindi = new GameObject("Trials").AddComponent<RandHindi>();
        Engine.Frame();

        Assert.Equal(300, hindi.AllGameTrials.Count);
        Assert.All(hindi.AllGameTrials, trial => Assert.Contains(trial, hindi.tmp));
    }
}
