/*
 * Adds three journal item names to the inherited shared names, and the static constructor sets
 * each to a string equal to its field name.
 */
using System.Reflection.Emit;
using System.Runtime.CompilerServices;

namespace TORTEZA.PSTWriter
{
    internal class CommonJournalLiterals : CommonItemLiterals
    {
        internal static string DairyDate;

        internal static string TimeCreated;

        internal static string JournalEntry;

        static CommonJournalLiterals()
        {
            DairyDate = "DairyDate";
            TimeCreated = "TimeCreated";
            JournalEntry = "JournalEntry";
        }
    }
}
