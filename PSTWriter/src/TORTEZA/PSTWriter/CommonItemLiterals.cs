/*
 * Defines the item names shared by the calendar, contact, journal, mail and task literal classes,
 * each of which derives from this class. The static constructor sets every field once, before its
 * first use.
 */
using System;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;

namespace TORTEZA.PSTWriter
{
    internal class CommonItemLiterals
    {
        internal static string Subject;

        internal static string Body;

        internal static string From;

        internal static string Form;

        internal static string Type;

        internal static string Categories;

        internal static string CalendarDateTime;

        internal static string STARTDATETIME;

        internal static string EndDateTime;

        internal static string STARTDATE;

        internal static string EndDate;

        internal static string StartTime;

        internal static string EndTime;

        internal static string Attachment;

        static CommonItemLiterals()
        {
            Subject = "Subject";
            Body = "Body";
            From = "From";
            Form = "Form";
            Type = "Type";
            Categories = "Categories";
            CalendarDateTime = "CalendarDateTime";
            // STARTDATETIME and STARTDATE are stored in upper case, while EndDateTime and EndDate
            // are mixed case; each value matches its field name exactly.
            STARTDATETIME = "STARTDATETIME";
            EndDateTime = "EndDateTime";
            STARTDATE = "STARTDATE";
            EndDate = "EndDate";
            StartTime = "StartTime";
            EndTime = "EndTime";
            Attachment = "Attachment";
        }
    }
}
