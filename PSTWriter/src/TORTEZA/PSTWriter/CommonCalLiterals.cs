/*
 * Holds the names a calendar entry is read and written through as static strings, which the static
 * constructor sets once before any of them is first read. The class derives from
 * CommonItemLiterals, so shared names such as Subject can also be reached through
 * CommonCalLiterals. The calendar-specific names live here. The fields are not readonly, so an
 * assignment anywhere in the assembly changes the value for every later reader.
 */
using System.Reflection.Emit;
using System.Runtime.CompilerServices;

namespace TORTEZA.PSTWriter
{
    /// <summary>
    /// Deriving only shares the base class's static names by lookup. Reading an inherited field
    /// such as CommonCalLiterals.Subject runs the base class's static constructor, not this one.
    /// </summary>
    internal class CommonCalLiterals : CommonItemLiterals
    {
        internal static string AltChair;

        internal static string Chair;

        internal static string Owner;

        internal static string CopyTo;

        internal static string BlindCopyTo;

        internal static string OrgConfidential;

        internal static string PublicAccess;

        internal static string BusyPriority;

        internal static string AltFYINames;

        internal static string FYIAttendees;

        internal static string INetFYINames;

        internal static string tmpFYIAttendees;

        internal static string RequiredAttendees;

        internal static string AltRequiredNames;

        internal static string INetRequiredNames;

        internal static string tmpRequiredAttendees;

        internal static string AltOptionalNames;

        internal static string INetOptionalNames;

        internal static string tmpOptionalAttendees;

        internal static string Location;

        internal static string Alarm;

        internal static string AlarmOffset;

        internal static string AlarmUnit;

        internal static string Repeats;

        internal static string OrgRepeats;

        internal static string RepeatForUnit;

        internal static string RepeatUnit;

        internal static string RepeatInterval;

        internal static string RepeatHow;

        internal static string RepeatHow_U;

        internal static string RepeatsType_W;

        internal static string RepeatStartDate;

        internal static string RepeatEndDates;

        internal static string RepeatUntil;

        internal static string RepeatFor;

        internal static string RepeatAdjust;

        static CommonCalLiterals()
        {
            AltChair = "AltChair";
            Chair = "Chair";
            Owner = "Owner";
            CopyTo = "CopyTo";
            BlindCopyTo = "BlindCopyTo";
            OrgConfidential = "OrgConfidential";
            // Several values here carry a leading "$" that is part of the stored string, so
            // comparisons must keep it: PublicAccess, BusyPriority, Alarm, AlarmOffset and
            // AlarmUnit all do.
            PublicAccess = "$PublicAccess";
            BusyPriority = "$BusyPriority";
            // The FYI and required attendee groups each come as four names, a plain one plus Alt,
            // INet and tmp variants. The optional group has only the Alt, INet and tmp variants.
            AltFYINames = "AltFYINames";
            FYIAttendees = "FYIAttendees";
            INetFYINames = "INetFYINames";
            tmpFYIAttendees = "tmpFYIAttendees";
            RequiredAttendees = "RequiredAttendees";
            AltRequiredNames = "AltRequiredNames";
            INetRequiredNames = "INetRequiredNames";
            tmpRequiredAttendees = "tmpRequiredAttendees";
            AltOptionalNames = "AltOptionalNames";
            INetOptionalNames = "INetOptionalNames";
            tmpOptionalAttendees = "tmpOptionalAttendees";
            Location = "Location";
            Alarm = "$Alarm";
            AlarmOffset = "$AlarmOffset";
            AlarmUnit = "$AlarmUnit";
            Repeats = "Repeats";
            OrgRepeats = "OrgRepeats";
            RepeatForUnit = "RepeatForUnit";
            RepeatUnit = "RepeatUnit";
            RepeatInterval = "RepeatInterval";
            RepeatHow = "RepeatHow";
            // RepeatHow_U and RepeatsType_W hold the single letters "U" and "W" rather than
            // strings that match their field names.
            RepeatHow_U = "U";
            RepeatsType_W = "W";
            RepeatStartDate = "RepeatStartDate";
            RepeatEndDates = "RepeatEndDates";
            RepeatUntil = "RepeatUntil";
            RepeatFor = "RepeatFor";
            RepeatAdjust = "RepeatAdjust";
        }
    }
}
