/*
 * Converts the recurrence rules and recipient lists of source appointment and task items into
 * Aspose.Email calendar and MAPI objects. Each Assign*Rec method reads one kind of recurrence from
 * the item's recurrence object, builds the matching Aspose pattern and stores it on the object
 * passed by ref. Every exception in those methods is swallowed, so on failure the target keeps
 * whatever recurrence it had before. The recipient helpers split a semicolon-separated string,
 * skip entries by case-sensitive substring tests and add the rest to a collection passed by ref.
 * Three of them create that collection when it is null; the task helper adds straight to the
 * task's attendees.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using System.Runtime.CompilerServices;
using System.Security.Permissions;
using Microsoft.Win32;

using Aspose.Email;
using Aspose.Email.Calendar.ToDos;
using Aspose.Email.Mapi;
using Aspose.Email.Calendar;
using Aspose.Email.Calendar.Recurrences;
using System.Globalization;
using System.Security.Cryptography;

using IWriter;
using Logger;
using TORTEZA.SysMessagingItems;
using TORTEZA.MessagingHelper;

namespace PSTWriter
{
    partial class ASPOSEWriter : PSTWriter
    {
        /// <summary>
        /// Builds a yearly pattern from the item's recurrence object. End date, interval and
        /// occurrence count are copied. Start day and start month are numeric casts of the
        /// recurrence start date, so a start on 15 March gives (CalendarDay)15 and
        /// (CalendarMonth)3. The position comes from WeekEnum. The pattern is assigned only at the
        /// end, so any exception leaves the appointment's recurrence unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AssignYearlyRec(AppointmentItem p_AppointmentObj, ref Aspose.Email.Calendar.Appointment p_objAppointment)
        {
            try
            {
                TORTEZA.SysMessagingItems.Yearly p_objRecur = p_AppointmentObj.RecurrenceObject.YearlyRecurrence;

                YearlyRecurrencePattern p_objYear = new YearlyRecurrencePattern();
                p_objYear.EndDate = p_AppointmentObj.RecurrenceObject.RecurrenceEndDate;
                p_objYear.Interval = p_objRecur.Interval;
                p_objYear.Occurs = p_objRecur.Occurrence;
                p_objYear.StartDay = (CalendarDay)p_AppointmentObj.RecurrenceObject.RecurrenceStartDate.Day;
                p_objYear.StartMonth = (CalendarMonth)p_AppointmentObj.RecurrenceObject.RecurrenceStartDate.Month;
                p_objYear.StartOffset = (int)p_objRecur.WeekDaysInNumber;

                // Each named week value maps to the DayPosition of the same name, and anything
                // else gives DayPosition.None.
                switch (p_objRecur.WeekEnum)
                {
                    case (TORTEZA.SysMessagingItems.Weeks.First):
                        p_objYear.StartPosition = DayPosition.First;
                        break;
                    case (TORTEZA.SysMessagingItems.Weeks.Second):
                        p_objYear.StartPosition = DayPosition.Second;
                        break;
                    case (TORTEZA.SysMessagingItems.Weeks.Third):
                        p_objYear.StartPosition = DayPosition.Third;
                        break;
                    case (TORTEZA.SysMessagingItems.Weeks.Fourth):
                        p_objYear.StartPosition = DayPosition.Fourth;
                        break;
                    case (TORTEZA.SysMessagingItems.Weeks.Last):
                        p_objYear.StartPosition = DayPosition.Last;
                        break;
                    default:
                        p_objYear.StartPosition = DayPosition.None;
                        break;
                }

                // DayOfWeek is cast by number, and .NET counts Sunday as 0, so a Sunday start
                // gives (CalendarDay)0 and a Monday start gives (CalendarDay)1.
                p_objYear.WeekStart = (CalendarDay)p_AppointmentObj.RecurrenceObject.RecurrenceStartDate.DayOfWeek;
                p_objAppointment.Recurrence = p_objYear;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds a monthly pattern; end date, interval and occurrence count are copied as in the
        /// yearly case, and the start day is the day-of-month number cast to CalendarDay.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AssignMonthlyRec(AppointmentItem p_AppointmentObj, ref Aspose.Email.Calendar.Appointment p_objAppointment)
        {
            try
            {
                TORTEZA.SysMessagingItems.Monthly p_objRecur = p_AppointmentObj.RecurrenceObject.MonthlyRecurrence;

                MonthlyRecurrencePattern p_objMonthly = new MonthlyRecurrencePattern();

                p_objMonthly.EndDate = p_AppointmentObj.RecurrenceObject.RecurrenceEndDate;
                p_objMonthly.Interval = p_objRecur.Interval;
                p_objMonthly.Occurs = p_objRecur.Occurrence;

                p_objMonthly.StartDay = (CalendarDay)p_AppointmentObj.RecurrenceObject.RecurrenceStartDate.Day;
                // Week feeds both StartOffset and the StartPosition chosen below, so Week 3 gives
                // offset 3 and position Third.
                p_objMonthly.StartOffset = p_objRecur.Week;

                // Week is the weekday's position in the month (5 the last); any other value gives
                // DayPosition.None.
                switch (p_objRecur.Week)
                {
                    case 1:
                        p_objMonthly.StartPosition = DayPosition.First;
                        break;
                    case 2:
                        p_objMonthly.StartPosition = DayPosition.Second;
                        break;
                    case 3:
                        p_objMonthly.StartPosition = DayPosition.Third;
                        break;
                    case 4:
                        p_objMonthly.StartPosition = DayPosition.Fourth;
                        break;
                    case 5:
                        p_objMonthly.StartPosition = DayPosition.Last;
                        break;
                    default:
                        p_objMonthly.StartPosition = DayPosition.None;
                        break;
                }

                // Unlike the yearly and weekly methods, WeekStart here comes from the recurrence's
                // WeekDaysInNumber rather than from the start date.
                p_objMonthly.WeekStart = (CalendarDay)p_objRecur.WeekDaysInNumber;
                p_objAppointment.Recurrence = p_objMonthly;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds a weekly pattern whose end date and interval go through the constructor. The days
        /// it recurs on come from a comma-separated list of English day names.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AssignWeeklyRec(AppointmentItem p_AppointmentObj, ref Aspose.Email.Calendar.Appointment p_objAppointment)
        {
            try
            {
                TORTEZA.SysMessagingItems.Weekly p_objRecur = p_AppointmentObj.RecurrenceObject.WeeklyRecurrence;

                WeeklyRecurrencePattern p_objWeekly = new WeeklyRecurrencePattern(p_AppointmentObj.RecurrenceObject.RecurrenceEndDate,
                    p_objRecur.Interval);
                p_objWeekly.Occurs = p_objRecur.Occurrence;
                // The split does no trimming, so in "Monday, Friday" the second entry is "
                // Friday", which matches no case below.
                string[] p_objWeekDays = p_objRecur.WeekDays.Split(',');
                Aspose.Email.Calendar.Recurrences.CalendarDay[] p_Sterting = new Aspose.Email.Calendar.Recurrences.CalendarDay[p_objWeekDays.Length];
                for (int i = 0; i < p_objWeekDays.Length; i++)
                {
                    string p_strWeekDay = p_objWeekDays[i];
                    // Monday maps to Day1 through Sunday to Day7, so "Monday,Friday" gives [Day1,
                    // Day5]. An unmatched name leaves its slot at the enum's default value.
                    switch (p_strWeekDay)
                    {
                        case "Monday":
                            p_Sterting[i] = CalendarDay.Day1;
                            break;
                        case "Tuesday":
                            p_Sterting[i] = CalendarDay.Day2;
                            break;
                        case "Wednesday":
                            p_Sterting[i] = CalendarDay.Day3;
                            break;
                        case "Thursday":
                            p_Sterting[i] = CalendarDay.Day4;
                            break;
                        case "Friday":
                            p_Sterting[i] = CalendarDay.Day5;
                            break;
                        case "Saturday":
                            p_Sterting[i] = CalendarDay.Day6;
                            break;
                        case "Sunday":
                            p_Sterting[i] = CalendarDay.Day7;
                            break;
                    }
                }
                p_objWeekly.StartDays = p_Sterting;
                // Same numeric DayOfWeek cast as in the yearly method, where Sunday becomes
                // (CalendarDay)0.
                p_objWeekly.WeekStart = (CalendarDay)p_AppointmentObj.RecurrenceObject.RecurrenceStartDate.DayOfWeek;
                p_objAppointment.Recurrence = p_objWeekly;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Fills a MAPI weekly pattern that the caller supplies by ref. Only the end date, period,
        /// occurrence count and week start day are set here. Any exception is swallowed, which
        /// leaves the fields set before it in place.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AssignWeeklyRec_task(TaskItem p_TaskObj, ref MapiCalendarWeeklyRecurrencePattern f_objWeekly)
        {
            try
            {

                TORTEZA.SysMessagingItems.Weekly p_objRecur = p_TaskObj.ObjectRecurrence.WeeklyRecurrence;

                f_objWeekly.EndDate = p_TaskObj.ObjectRecurrence.RecurrenceEndDate;
                // Interval and Occurrence are signed in the source and converted to the UInt32
                // fields of the MAPI pattern.
                f_objWeekly.Period = (UInt32)p_objRecur.Interval;

                f_objWeekly.OccurrenceCount = (UInt32)p_objRecur.Occurrence;
                // The MAPI pattern takes DayOfWeek directly, so no cast or mapping is needed here.
                f_objWeekly.WeekStartDay = p_TaskObj.ObjectRecurrence.RecurrenceStartDate.DayOfWeek;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds a daily pattern with the end date and interval passed to its constructor.
        /// Occurrence count and week start are set afterwards, and the result is assigned to the
        /// appointment only once both are set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AssignDailyRec(AppointmentItem p_AppointmentObj, ref Aspose.Email.Calendar.Appointment p_objAppointment)
        {
            try
            {
                TORTEZA.SysMessagingItems.Daily p_objRecur = p_AppointmentObj.RecurrenceObject.DailyRecurrence;

                DailyRecurrencePattern p_objDaily = new DailyRecurrencePattern
                    (p_AppointmentObj.RecurrenceObject.RecurrenceEndDate, p_objRecur.Interval);
                p_objDaily.Occurs = p_objRecur.Occurrence;
                // Maps DayOfWeek by name, so Monday gives Day1 and Sunday gives Day7. The default
                // arm is reached only by values outside DayOfWeek's seven named members.
                switch (p_AppointmentObj.RecurrenceObject.RecurrenceStartDate.DayOfWeek)
                {
                    case DayOfWeek.Friday:
                        p_objDaily.WeekStart = CalendarDay.Day5;
                        break;
                    case DayOfWeek.Monday:
                        p_objDaily.WeekStart = CalendarDay.Day1;
                        break;
                    case DayOfWeek.Saturday:
                        p_objDaily.WeekStart = CalendarDay.Day6;
                        break;
                    case DayOfWeek.Sunday:
                        p_objDaily.WeekStart = CalendarDay.Day7;
                        break;
                    case DayOfWeek.Thursday:
                        p_objDaily.WeekStart = CalendarDay.Day4;
                        break;
                    case DayOfWeek.Tuesday:
                        p_objDaily.WeekStart = CalendarDay.Day2;
                        break;
                    case DayOfWeek.Wednesday:
                        p_objDaily.WeekStart = CalendarDay.Day3;
                        break;
                    default:
                        p_objDaily.WeekStart = CalendarDay.Day8;
                        break;
                }
                p_objAppointment.Recurrence = p_objDaily;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Splits p_Recipent on ";" and adds each remaining entry as an address with an empty
        /// display name. Entries that contain "Required", "required", "optional" or "resource"
        /// anywhere are dropped. Because Contains is case-sensitive, "Optional" or "Resource" would
        /// pass. StringSplitOptions.None keeps empty entries, such as the one after a trailing ";".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void getRecipeintCollection(string p_Recipent, string p_RecName, MapiRecipientType p_RecipentType,
            ref Aspose.Email.Mapi.MapiRecipientCollection p_RecList)
        {
            string[] p_objArray = null;
            int p_iArrayLen = 0;
            try
            {
                string[] p_strSplit = null;
                // Because the list is passed by ref, a list created here becomes visible to the
                // caller.
                if (p_RecList == null)
                {
                    p_RecList = new MapiRecipientCollection();
                }
                p_objArray = new string[] { ";" };
                p_strSplit = p_Recipent.Split(p_objArray, StringSplitOptions.None);
                p_iArrayLen = p_strSplit.Length;
                for (int i = 0; i < p_iArrayLen; i++)
                {
                    if (!p_strSplit[i].Contains("Required") && !p_strSplit[i].Contains("optional") &&
                        !p_strSplit[i].Contains("resource") && !p_strSplit[i].Contains("required"))
                    {
                        // For example, "a@x;Required;b@y" adds a@x and b@y in that order.
                        p_RecList.Add(p_strSplit[i] ?? "", "", p_RecipentType);
                    }
                }
            }
            catch (Exception ex)
            {
                // There is no per-entry try here, so one failing Add ends the loop, and the
                // entries already added stay in the list.
                m_objLogFile.LogError("ASPOSEWriter", "getRecipeintCollection", ex);
            }
        }

        /// <summary>
        /// Same split as getRecipeintCollection, but only entries containing "optional" are
        /// skipped. Each remaining entry must parse as a MailAddress. An entry whose constructor
        /// throws is skipped silently by the inner catch, so one bad address does not stop the
        /// rest.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void getMailAddressCollection(string p_Recipent, string p_RecName, MapiRecipientType p_RecipentType,
            ref Aspose.Email.MailAddressCollection p_MailAddressList)
        {
            string[] p_objArray = null;
            int p_iArrayLen = 0;
            try
            {
                string[] p_strSplit = null;
                if (p_MailAddressList == null)
                {
                    p_MailAddressList = new MailAddressCollection();
                }
                p_objArray = new string[] { ";" };
                p_strSplit = p_Recipent.Split(p_objArray, StringSplitOptions.None);
                p_iArrayLen = p_strSplit.Length;
                for (int i = 0; i < p_iArrayLen; i++)
                {
                    try
                    {
                        if (p_strSplit[i].Contains("optional"))
                        {
                            continue;
                        }
                        else
                        {
                            p_MailAddressList.Add(new MailAddress(p_strSplit[i]));
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                // Only failures outside the per-entry try reach this point, for example a null
                // p_Recipent failing in Split.
                m_objLogFile.LogError("ASPOSEWriter", "getRecipeintCollection", ex);
            }
        }

        /// <summary>
        /// Adds each semicolon-separated entry, except those containing "optional", to the
        /// attendees' AppointmentRecipients with an empty display name. A null attendees object is
        /// first replaced with a new one, which the caller sees through ref. Failures on single
        /// entries are ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void getCalendarAttendees(string p_Recipent, MapiRecipientType p_RecipentType,
            ref Aspose.Email.Mapi.MapiCalendarAttendees pCalendrAttendees)
        {
            string[] p_objArray = null;
            int p_iArrayLen = 0;
            try
            {
                string[] p_strSplit = null;
                if (pCalendrAttendees == null)
                {
                    pCalendrAttendees = new MapiCalendarAttendees();
                }
                p_objArray = new string[] { ";" };
                p_strSplit = p_Recipent.Split(p_objArray, StringSplitOptions.None);
                p_iArrayLen = p_strSplit.Length;
                for (int i = 0; i < p_iArrayLen; i++)
                {
                    try
                    {
                        if (p_strSplit[i].Contains("optional"))
                        {
                            continue;
                        }
                        else
                        {
                            pCalendrAttendees.AppointmentRecipients.Add(p_strSplit[i], "", p_RecipentType);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("ASPOSEWriter", "getRecipeintCollection", ex);
            }
        }

        #region "Add Task Recipient"
        /// <summary>
        /// Adds only entries that contain "@" as task attendees, using the text before the first
        /// "@" as the display name, so an entry of the form name@domain is shown as "name". Entries
        /// keep any spaces around the ";". Unlike the other helpers, this one creates no container.
        /// A null task or attendee list throws inside the per-entry try and is ignored, so nothing
        /// is logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddTaskRecipeints(string p_Recipent, MapiRecipientType p_RecipentType,
            ref Aspose.Email.Mapi.MapiTask p_objTask)
        {
            string[] p_objArray = null;
            int p_iArrayLen = 0;

            try
            {
                p_objArray = new string[] { ";" };

                string[] p_strSplit = p_Recipent.Split(p_objArray, StringSplitOptions.None);

                p_iArrayLen = p_strSplit.Length;

                for (int i = 0; i < p_iArrayLen; i++)
                {
                    try
                    {
                        if (p_strSplit[i].Contains("@"))
                        {
                            p_objTask.Users.Attendees.Add(p_strSplit[i], p_strSplit[i].Substring(0, p_strSplit[i].IndexOf('@')), p_RecipentType);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached only when the split itself fails, for example when p_Recipent is null.
                m_objLogFile.LogError("ASPOSEWriter", "AddTaskRecipeints", ex);
            }
        }

        #endregion "Add Task Recipient"
    }
}
