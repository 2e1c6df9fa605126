/*
 * Holds two shared static arrays of pattern names; every repair pattern also appears in the
 * general list.
 */
using RendaDex.Media.Model;

namespace RendaDex.Media.CommonLibrary
{
    public class Variable
    {
        public Variable()
        { }

        public static string[] patternArr = new string[] { "quick", "fast", "medium", "extended", "changed" };
        public static string[] repairPatternArr = new string[] { "quick", "extended" };
    }
}
