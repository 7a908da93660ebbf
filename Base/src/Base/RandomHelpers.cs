/*
 * Picks one list element with a seeded Random, so the same seed and list repeat the pick; an empty
 * list throws.
 */
using System;
using System.Collections.Generic;
namespace Base
{
    public static class RandomHelpers
    {
        public static string PickFromStringList(List<string> a_stringlist, int a_seed)
        {
            Random rand = new Random(a_seed);
            int pickedNum = rand.Next(0, a_stringlist.Count);
            return a_stringlist[pickedNum];
        }
    }
}
