/*
 * Holds the error texts that PSTWriterException uses, along with the default template names and a
 * size limit, as static fields set by the static constructor. It does not derive from
 * CommonItemLiterals, so no item names are reachable through it.
 */
using System;
using System.Runtime.CompilerServices;

namespace TORTEZA.PSTWriter
{
    internal class CommonMessageLiterals
    {
        internal static double PSTMaxFileSizeLimit;

        internal static string DBNull;

        internal static string SessionNull;

        internal static string PathNull;

        internal static string ObjectNull;

        internal static string MailTemplate;

        internal static string ContactsTemplate;

        internal static string JournalTemplate;

        static CommonMessageLiterals()
        {
            PSTMaxFileSizeLimit = 0;
            DBNull = "Lotus Notes Database Null";
            SessionNull = "PST Session Null";
            PathNull = "Path Null or Empty";
            ObjectNull = "Object Null";
            MailTemplate = "DefaultMailTemplate";
            ContactsTemplate = "Names";
            JournalTemplate = "JOURNAL";
        }
    }
}
