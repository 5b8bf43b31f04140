// Stand-in for the Audience Network ads SDK: the record of every ad shown, for the host to print.
using System.Collections.Generic;

namespace AudienceNetwork
{
    public static class AdRecords
    {
        /// <summary>
        /// One line per ad shown (banner or video), oldest first.
        /// </summary>
        public static readonly List<string> Shown = new List<string>();

        /// <summary>
        /// For tests: forgets the ads shown so far.
        /// </summary>
        public static void Clear()
        {
            Shown.Clear();
        }
    }
}
