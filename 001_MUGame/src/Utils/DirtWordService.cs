using System.Collections.Generic;

namespace Utils
{
    /// <summary>
    /// The list of words chat and names may not contain.
    /// </summary>
    public static class DirtWordService
    {
        private static HashSet<string> mWords = new HashSet<string>();

        /// <summary>
        /// Takes the list one word a line; surrounding blanks and empty lines are dropped.
        /// </summary>
        public static void Initialize(string[] lines)
        {
            mWords.Clear();
            foreach (string line in lines)
            {
                string word = line.Trim();
                if (word.Length > 0)
                {
                    mWords.Add(word);
                }
            }
        }
    }
}
