/*
 * Builds a 300-name trial order from fifteen separately shuffled blocks of the twenty base names.
 * Each block keeps the "an" and "t1" parts unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RandHindi : MonoBehaviour
{

    /// <summary>
    /// Ten names with "_r_" and ten with "_d_", each with indices 0–9.
    /// </summary>
    public List<string> tmp = new List<string>(new string[] {"an_t1_r_ii0",
              "an_t1_r_ii1",
              "an_t1_r_ii2",
              "an_t1_r_ii3",
              "an_t1_r_ii4",
              "an_t1_r_ii5",
              "an_t1_r_ii6",
              "an_t1_r_ii7",
              "an_t1_r_ii8",
              "an_t1_r_ii9",
              "an_t1_d_ii0",
              "an_t1_d_ii1",
              "an_t1_d_ii2",
              "an_t1_d_ii3",
              "an_t1_d_ii4",
              "an_t1_d_ii5",
              "an_t1_d_ii6",
              "an_t1_d_ii7",
              "an_t1_d_ii8",
              "an_t1_d_ii9" });
    public List<int> HindiOrd = new List<int> { };
	public List<string> AllGameTrials = new List<string> { };

	void Start()
    {
        List<int> test = new List<int>();
		// All fifteen codes are 1, so shuffling them changes nothing, and each entry adds one
		// block.
		test.AddRange(new[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 });

        List<int> a = RandomRoomOrder(test);

        for (int i = 0; i < a.Count; i++)
        {
			if (a[i] == 1)
            {
				List<string> my_block = MyBlock(tmp, "an", "t1");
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

	List<string> MyBlock(List<string> a, string rm, string sp)
    {
        List<string> my_block = new List<string>();

        for (int i = 0; i < a.Count; i++)
        {
            string item = a[i];
            // With rm "an" and sp "t1", every name comes back as it was.
            item = item.Replace("an", rm);
            item = item.Replace("t1", sp);
            my_block.Add(item);
        }
        return my_block;
    }

    List<string> RandomBlock(List<string> a)
    {
        List<string> my_block = new List<string>();
        List<int> c = new List<int>();

        for (int i = 0; i < a.Count; i ++)
        {
            c.Add(i);
        }

        System.Random rnd = new System.Random();
        // Shuffled indices 0 to Count−1, so each block holds all twenty names in a new order.
        List<int> orandomized = c.OrderBy(item => rnd.Next()).ToList();

        // Each pick takes position j of one shuffle, so the block holds every name once.
        for (int j = 0; j < a.Count; j++)
        {
            int arandom = orandomized[j];
            my_block.Add(a[arandom]);
        }
        return my_block;
    }

}
