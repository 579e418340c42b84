/*
 * Builds a 30-name trial order: three blocks made from the ten base names, with prefixes "an",
 * "ba" and "pg", each shuffled and appended in a random block order. GameController copies
 * AllGameTrials at start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RandDemo : MonoBehaviour
{

    /// <summary>
    /// Five names with "_r_" and five with "_d_". The "an" and "t1" parts are what MyBlock
    /// replaces.
    /// </summary>
    public List<string> tmp = new List<string>(new string[] {"an_t1_r_ii0",
              "an_t1_r_ii1",
              "an_t1_r_ii2",
              "an_t1_r_ii3",
              "an_t1_r_ii4",
              "an_t1_d_ii0",
              "an_t1_d_ii1",
              "an_t1_d_ii2",
              "an_t1_d_ii3",
              "an_t1_d_ii9" });
    public List<int> HindiOrd = new List<int> { };
	public List<string> AllGameTrials = new List<string> { };

	void Start()
    {
        List<int> test = new List<int>();
		test.AddRange(new[] { 1, 2, 3});

        // Random order of the block codes 1, 2 and 3, so each block appears exactly once.
        List<int> a = RandomRoomOrder(test);

        for (int i = 0; i < a.Count; i++)
        {
			if (a[i] == 1)
            {
				List<string> my_block = MyBlock(tmp, "an", "t1");
                List<string> randomized = RandomBlock(my_block);
				AllGameTrials.AddRange(randomized);
            }

			else if (a[i] == 2)
            {
				List<string> my_block = MyBlock(tmp, "ba", "t1");
				List<string> randomized = RandomBlock(my_block);
				AllGameTrials.AddRange(randomized);
            }

			else if (a[i] == 3)
            {
				List<string> my_block = MyBlock(tmp, "pg", "t1");
				List<string> randomized = RandomBlock(my_block);
				AllGameTrials.AddRange(randomized);
            }
        }        
    }

    List<int> RandomRoomOrder(List<int> o)
    {
        System.Random rnd = new System.Random();

        List<int> olist = o.ToList();
        // Sorting by a fresh random key per item shuffles the list and leaves the input list
        // untouched.
        List<int> orandomized = olist.OrderBy(item => rnd.Next()).ToList();

		return orandomized;
    }

	/// <summary>
	/// Replace changes every occurrence, so "an_t1_r_ii0" with rm "ba" becomes "ba_t1_r_ii0". Here
	/// sp is always "t1", which leaves that part as it was.
	/// </summary>
	List<string> MyBlock(List<string> a, string rm, string sp)
    {
        List<string> my_block = new List<string>();

        for (int i = 0; i < a.Count; i++)
        {
            string item = a[i];
            item = item.Replace("an", rm);
            item = item.Replace("t1", sp);
            my_block.Add(item);
        }
        return my_block;
    }

    /// <summary>
    /// Each pick takes position j of one shuffle, so the block holds every name once.
    /// </summary>
    List<string> RandomBlock(List<string> a)
    {
        List<string> my_block = new List<string>();
        List<int> c = new List<int>();

        for (int i = 0; i < a.Count; i ++)
        {
            c.Add(i);
        }

        System.Random rnd = new System.Random();
        // Shuffled indices 0 to Count−1, each used once below.
        List<int> orandomized = c.OrderBy(item => rnd.Next()).ToList();

        for (int j = 0; j < a.Count; j++)
        {
            int arandom = orandomized[j];
            my_block.Add(a[arandom]);
        }
        return my_block;
    }

}
