/*
 * Adds four task item names to the inherited ones. CopyTo and Importance hold the same values as
 * the mail class's fields of those names.
 */
using System.Reflection.Emit;
using System.Runtime.CompilerServices;

namespace TORTEZA.PSTWriter
{
    internal class CommonTaskLiterals : CommonItemLiterals
    {
        internal static string CopyTo;

        internal static string Task;

        internal static string DueDate;

        internal static string Importance;

        static CommonTaskLiterals()
        {
            CopyTo = "CopyTo";
            Task = "Task";
            DueDate = "DueDate";
            Importance = "Importance";
        }
    }
}
