/*
 * Converts the source items' recurrence settings into Aspose.Email recurrence patterns, and turns
 * semicolon-separated recipient strings into Aspose recipient, address and attendee collections.
 * Each appointment converter reads the item's RecurrenceObject, copies the end date, interval and
 * occurrence count, maps the day and week-position fields, and assigns the finished pattern to the
 * appointment passed by ref as its last step, so a thrown exception leaves Recurrence untouched.
 * The recipient helpers split on ";" and keep empty entries. They filter entries by substring and
 * add the rest. Per-entry failures are swallowed, and a failure of the whole call is written
 * through ErrorLog.
 */
using System;
using Logger;
using Aspose.Email.Mapi;
using Aspose.Email.Calendar.Recurrences;
using Aspose.Email.Calendar;
using Aspose.Email;
using System.Collections.Generic;
using System.Linq;

namespace App.PstExport
{
    using TORTEZA = global::TORTEZA.SysMessagingItems;

    partial class AppointmentPstWriter : PSTWriter.PSTWriter
    {
        /// <summary>
        /// Builds a yearly pattern in which StartDay and WeekStart both come from the weekday of
        /// RecurrenceStartDate, and StartMonth comes from that date's month number, cast directly
        /// to CalendarMonth. Any exception, including a failed Enum.Parse, means no recurrence is
        /// set.
        /// </summary>
        private static void ConvertYearlyRecurrence(TORTEZA.AppointmentItem p_AppItem, ref Appointment p_objAppointment)
        {
            try
            {
                TORTEZA.Yearly l_Calendar_YearlyRecurrencePattern = p_AppItem.RecurrenceObject.YearlyRecurrence;
                YearlyRecurrencePattern l_eml_YearlyRecurrencePattern = new YearlyRecurrencePattern();
                l_eml_YearlyRecurrencePattern.EndDate = p_AppItem.RecurrenceObject.RecurrenceEndDate;
                l_eml_YearlyRecurrencePattern.Interval = l_Calendar_YearlyRecurrencePattern.Interval;
                l_eml_YearlyRecurrencePattern.Occurs = l_Calendar_YearlyRecurrencePattern.Occurrence;
                // DayOfWeek.ToString gives a name such as "Tuesday", which is parsed as the
                // CalendarDay member with the same name. A name that CalendarDay lacks makes
                // Enum.Parse throw, and the catch then drops the whole pattern.
                l_eml_YearlyRecurrencePattern.StartDay = (CalendarDay)Enum.Parse(typeof(CalendarDay), p_AppItem.RecurrenceObject.RecurrenceStartDate.DayOfWeek.ToString());
                l_eml_YearlyRecurrencePattern.StartMonth = (CalendarMonth)p_AppItem.RecurrenceObject.RecurrenceStartDate.Month;
                l_eml_YearlyRecurrencePattern.StartOffset = l_Calendar_YearlyRecurrencePattern.WeekDaysInNumber;
                // WeekEnum maps one-to-one onto DayPosition, First through Last, and any other
                // value falls to DayPosition.None.
                switch (l_Calendar_YearlyRecurrencePattern.WeekEnum)
                {
                    case TORTEZA.Weeks.First:
                        l_eml_YearlyRecurrencePattern.StartPosition = DayPosition.First;
                        break;
                    case TORTEZA.Weeks.Second:
                        l_eml_YearlyRecurrencePattern.StartPosition = DayPosition.Second;
                        break;
                    case TORTEZA.Weeks.Third:
                        l_eml_YearlyRecurrencePattern.StartPosition = DayPosition.Third;
                        break;
                    case TORTEZA.Weeks.Fourth:
                        l_eml_YearlyRecurrencePattern.StartPosition = DayPosition.Fourth;
                        break;
                    case TORTEZA.Weeks.Last:
                        l_eml_YearlyRecurrencePattern.StartPosition = DayPosition.Last;
                        break;
                    default:
                        l_eml_YearlyRecurrencePattern.StartPosition = DayPosition.None;
                        break;
                }
                l_eml_YearlyRecurrencePattern.WeekStart = (CalendarDay)Enum.Parse(typeof(CalendarDay), p_AppItem.RecurrenceObject.RecurrenceStartDate.DayOfWeek.ToString());
                p_objAppointment.Recurrence = l_eml_YearlyRecurrencePattern;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds a monthly pattern. Unlike the yearly converter, it takes WeekStart from the
        /// numeric WeekDaysInNumber rather than from the start date, and uses Week both as the raw
        /// StartOffset and to choose StartPosition.
        /// </summary>
        private static void ConvertMonthlyRecurrence(TORTEZA.AppointmentItem p_AppItem, ref Appointment p_objAppointment)
        {
            try
            {
                TORTEZA.Monthly l_Calendar_MonthlyRecurrencePattern = p_AppItem.RecurrenceObject.MonthlyRecurrence;
                MonthlyRecurrencePattern l_eml_MonthlyRecurrencePatter = new MonthlyRecurrencePattern();
                l_eml_MonthlyRecurrencePatter.EndDate = p_AppItem.RecurrenceObject.RecurrenceEndDate;
                l_eml_MonthlyRecurrencePatter.Interval = l_Calendar_MonthlyRecurrencePattern.Interval;
                l_eml_MonthlyRecurrencePatter.Occurs = l_Calendar_MonthlyRecurrencePattern.Occurrence;
                l_eml_MonthlyRecurrencePatter.StartDay = (CalendarDay)Enum.Parse(typeof(CalendarDay), p_AppItem.RecurrenceObject.RecurrenceStartDate.DayOfWeek.ToString());
                // The same Week number also drives the switch below, so StartOffset and
                // StartPosition always come from one value.
                l_eml_MonthlyRecurrencePatter.StartOffset = l_Calendar_MonthlyRecurrencePattern.Week;
                // Week is the weekday's position in the month (5 the last); any other value gives
                // DayPosition.None.
                switch (l_Calendar_MonthlyRecurrencePattern.Week)
                {
                    case 1:
                        l_eml_MonthlyRecurrencePatter.StartPosition = DayPosition.First;
                        break;
                    case 2:
                        l_eml_MonthlyRecurrencePatter.StartPosition = DayPosition.Second;
                        break;
                    case 3:
                        l_eml_MonthlyRecurrencePatter.StartPosition = DayPosition.Third;
                        break;
                    case 4:
                        l_eml_MonthlyRecurrencePatter.StartPosition = DayPosition.Fourth;
                        break;
                    case 5:
                        l_eml_MonthlyRecurrencePatter.StartPosition = DayPosition.Last;
                        break;
                    default:
                        l_eml_MonthlyRecurrencePatter.StartPosition = DayPosition.None;
                        break;
                }
                // This is a plain numeric cast, so it relies on WeekDaysInNumber using
                // CalendarDay's numbering. Nothing is parsed here, so no exception comes from this
                // line.
                l_eml_MonthlyRecurrencePatter.WeekStart = (CalendarDay)l_Calendar_MonthlyRecurrencePattern.WeekDaysInNumber;
                p_objAppointment.Recurrence = l_eml_MonthlyRecurrencePatter;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds a weekly pattern from the end date and interval, then turns the comma-separated
        /// WeekDays text into the StartDays array.
        /// </summary>
        private static void ConvertWeeklyRecurrence(TORTEZA.AppointmentItem p_AppItem, ref Appointment p_objAppointment)
        {
            try
            {
                TORTEZA.Weekly l_Calendar_WeeklyRecurrencePattern = p_AppItem.RecurrenceObject.WeeklyRecurrence;
                WeeklyRecurrencePattern l_eml_WeeklyRecurrencePatte = new WeeklyRecurrencePattern(p_AppItem.RecurrenceObject.RecurrenceEndDate, l_Calendar_WeeklyRecurrencePattern.Interval);
                l_eml_WeeklyRecurrencePatte.Occurs = l_Calendar_WeeklyRecurrencePattern.Occurrence;
                // For example, "Monday,Friday" splits into two entries and gives a two-element
                // array. An entry that matches none of the exact, case-sensitive names below, such
                // as " Friday" with a leading space, leaves its slot at the array's default
                // CalendarDay value. The array length therefore always equals the number of
                // entries.
                string[] l_Day = l_Calendar_WeeklyRecurrencePattern.WeekDays.Split(',');
                CalendarDay[] l_day = new CalendarDay[l_Day.Length];
                for (int i = 0; i < l_Day.Length; i++)
                {
                    switch (l_Day[i])
                    {
                        case "Monday":
                            l_day[i] = CalendarDay.Monday;
                            break;
                        case "Tuesday":
                            l_day[i] = CalendarDay.Tuesday;
                            break;
                        case "Wednesday":
                            l_day[i] = CalendarDay.Wednesday;
                            break;
                        case "Thursday":
                            l_day[i] = CalendarDay.Thursday;
                            break;
                        case "Friday":
                            l_day[i] = CalendarDay.Friday;
                            break;
                        case "Saturday":
                            l_day[i] = CalendarDay.Saturday;
                            break;
                        case "Sunday":
                            l_day[i] = CalendarDay.Sunday;
                            break;
                        default:
                            break;
                    }
                }
                l_eml_WeeklyRecurrencePatte.StartDays = l_day;
                // WeekStart is taken from the recurrence start date's weekday by name, in the same
                // way as the yearly converter.
                l_eml_WeeklyRecurrencePatte.WeekStart = (CalendarDay)Enum.Parse(typeof(CalendarDay), p_AppItem.RecurrenceObject.RecurrenceStartDate.DayOfWeek.ToString());
                p_objAppointment.Recurrence = l_eml_WeeklyRecurrencePatte;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Fills an existing task weekly pattern in place from ObjectRecurrence, rather than
        /// creating a new one. The fields are set one after another, so an exception part-way
        /// leaves the earlier assignments in place and the catch hides the failure.
        /// </summary>
        private void ConvertTaskWeeklyRecurrence(TORTEZA.TaskItem p_TaskItem, ref MapiCalendarWeeklyRecurrencePattern p_objAppointment)
        {
            try
            {
                TORTEZA.Weekly l_Calendar_WeeklyRecurrencePattern = p_TaskItem.ObjectRecurrence.WeeklyRecurrence;

                p_objAppointment.EndDate = p_TaskItem.ObjectRecurrence.RecurrenceEndDate;
                // Interval and Occurrence are ints in the source and are cast to the uint
                // properties of the MAPI pattern.
                p_objAppointment.Period = (uint)l_Calendar_WeeklyRecurrencePattern.Interval;
                p_objAppointment.OccurrenceCount = (uint)l_Calendar_WeeklyRecurrencePattern.Occurrence;
                // WeekStartDay takes System.DayOfWeek directly, so no name conversion is needed,
                // unlike the appointment converters. The weekdays themselves are not copied here.
                p_objAppointment.WeekStartDay = p_TaskItem.ObjectRecurrence.RecurrenceStartDate.DayOfWeek;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds a daily pattern from the end date and interval, then maps the start date's
        /// weekday onto WeekStart with an explicit switch instead of Enum.Parse.
        /// </summary>
        private static void ConvertDailyRecurrence(TORTEZA.AppointmentItem p_AppItem, ref Appointment p_objAppointment)
        {
            try
            {
                TORTEZA.Daily l_Calendar_DailyRecurrencePattern = p_AppItem.RecurrenceObject.DailyRecurrence;
                DailyRecurrencePattern l_eml_DailyRecurrencePattern = new DailyRecurrencePattern(p_AppItem.RecurrenceObject.RecurrenceEndDate, l_Calendar_DailyRecurrencePattern.Interval);
                l_eml_DailyRecurrencePattern.Occurs = l_Calendar_DailyRecurrencePattern.Occurrence;
                // Each of the seven DayOfWeek values has its own case, so the default branch is
                // reached only for a value outside those seven.
                switch (p_AppItem.RecurrenceObject.RecurrenceStartDate.DayOfWeek)
                {
                    case System.DayOfWeek.Friday:
                        l_eml_DailyRecurrencePattern.WeekStart = CalendarDay.Friday;
                        break;
                    case System.DayOfWeek.Monday:
                        l_eml_DailyRecurrencePattern.WeekStart = CalendarDay.Monday;
                        break;
                    case System.DayOfWeek.Saturday:
                        l_eml_DailyRecurrencePattern.WeekStart = CalendarDay.Saturday;
                        break;
                    case System.DayOfWeek.Sunday:
                        l_eml_DailyRecurrencePattern.WeekStart = CalendarDay.Sunday;
                        break;
                    case System.DayOfWeek.Thursday:
                        l_eml_DailyRecurrencePattern.WeekStart = CalendarDay.Thursday;
                        break;
                    case System.DayOfWeek.Tuesday:
                        l_eml_DailyRecurrencePattern.WeekStart = CalendarDay.Tuesday;
                        break;
                    case System.DayOfWeek.Wednesday:
                        l_eml_DailyRecurrencePattern.WeekStart = CalendarDay.Wednesday;
                        break;
                    default:
                        l_eml_DailyRecurrencePattern.WeekStart = (CalendarDay)8;
                        break;
                }
                p_objAppointment.Recurrence = l_eml_DailyRecurrencePattern;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Adds each semicolon-separated entry as a MAPI recipient of the given type, with an empty
        /// display name. p_RecName is not read.
        /// </summary>
        private void getRecipeintCollection(string p_Recipent, string p_RecName, MapiRecipientType p_RecipentType, ref MapiRecipientCollection p_RecList)
        {
            string[] words = null;
            string[] l_Words = null;
            int l_WordCount = 0;
            try
            {
                // Because the list is passed by ref, a collection created here is handed back to
                // the caller.
                if (p_RecList == null)
                    p_RecList = new MapiRecipientCollection();

                words = new string[] { ";" };
                l_Words = p_Recipent.Split(words, StringSplitOptions.None);
                l_WordCount = l_Words.Length;
                for (int p_Add = 0; p_Add < l_WordCount; p_Add++)
                {
                    // Entries whose text contains "Required", "required", "optional" or "resource"
                    // are skipped. The match is case-sensitive, so an entry containing "Optional"
                    // or "Resource" is still added.
                    if ((l_Words[p_Add].Contains("Required") || (l_Words[p_Add].Contains("optional")) || (l_Words[p_Add].Contains("resource"))) || (l_Words[p_Add].Contains("required")))
                        continue;
                    else
                        p_RecList.Add(l_Words[p_Add], "", p_RecipentType);
                }
            }
            catch (Exception e)
            {
                ErrorLog.LogError("ASPOSEWriter", "getRecipeintCollection", e);
            }
        }

        /// <summary>
        /// Adds each entry as a MailAddress, skipping those that contain "optional". p_RecName and
        /// p_RecipentType are not read.
        /// </summary>
        private void AddMailAddressRecipients(string p_Recipent, string p_RecName, MapiRecipientType p_RecipentType, ref MailAddressCollection p_RecList)
        {
            string[] words = null;
            string[] l_Words = null;
            int l_WordCount = 0;
            try
            {
                if (p_RecList == null)
                    p_RecList = new MailAddressCollection();
                words = new string[] { ";" };
                l_Words = p_Recipent.Split(words, StringSplitOptions.None);
                l_WordCount = l_Words.Length;
                for (int p_Add = 0; p_Add < l_WordCount; p_Add++)
                {
                    // The try around each entry means an entry whose MailAddress construction
                    // throws is skipped, and the remaining entries are still processed.
                    try
                    {
                        if (l_Words[p_Add].Contains("optional"))
                            continue;
                        p_RecList.Add(new MailAddress(l_Words[p_Add]));
                    }
                    catch
                    { }
                }
            }
            catch (Exception e)
            {
                ErrorLog.LogError("ASPOSEWriter", "getRecipeintCollection", e);
            }
        }

        /// <summary>
        /// Adds attendees from the string and, when email_list is supplied, uses it to avoid
        /// duplicates across entries and across calls that share the list. Each newly added address
        /// is recorded in the list.
        /// </summary>
        private void AddCalendarAttendees(string p_Recipent, MapiRecipientType p_RecipentType, ref MapiCalendarAttendees p_RecList, List<string> email_list = null)
        {
            string[] words = null;
            string[] l_Words = null;
            int l_WordCount = 0;
            try
            {
                if (p_RecList == null)
                    p_RecList = new MapiCalendarAttendees();
                words = new string[] { ";" };
                l_Words = p_Recipent.Split(words, StringSplitOptions.None);
                l_WordCount = l_Words.Length;
                for (int p_Add = 0; p_Add < l_WordCount; p_Add++)
                {
                    try
                    {
                        if (l_Words[p_Add].Contains("optional"))
                            continue;
                        if (l_Words[p_Add].Contains(" "))
                            l_Words[p_Add] = l_Words[p_Add].TrimStart(' ');
                        if (email_list == null || !email_list.Contains(l_Words[p_Add]))
                        {
                            // Unlike the other helpers, this one skips empty entries, such as the
                            // one produced by a trailing semicolon.
                            if (!string.IsNullOrEmpty(l_Words[p_Add]))
                            {
                                p_RecList.AppointmentRecipients.Add(l_Words[p_Add], "", p_RecipentType);
                                if (email_list != null)
                                    email_list.Add(l_Words[p_Add]);
                            }
                        }
                    }
                    catch
                    { }
                }
            }
            catch (Exception e)
            {
                ErrorLog.LogError("ASPOSEWriter", "getRecipeintCollection", e);
            }
        }

        /// <summary>
        /// Works like AddCalendarAttendees but with no trimming, no duplicate tracking and no empty
        /// check. Every entry without "optional" is passed to AppointmentRecipients.Add, and a
        /// failure on one entry is swallowed.
        /// </summary>
        private void AddCalendarRecipients(string p_Recipent, MapiRecipientType p_RecipentType, ref MapiCalendarAttendees p_RecList)
        {
            string[] words = null;
            string[] l_Words = null;
            int l_WordCount = 0;
            try
            {
                if (p_RecList == null)
                    p_RecList = new MapiCalendarAttendees();
                words = new string[] { ";" };
                l_Words = p_Recipent.Split(words, StringSplitOptions.None);
                l_WordCount = l_Words.Length;
                for (int p_Add = 0; p_Add < l_WordCount; p_Add++)
                {
                    try
                    {
                        if (l_Words[p_Add].Contains("optional"))
                            continue;
                        p_RecList.AppointmentRecipients.Add(l_Words[p_Add], "", p_RecipentType);
                    }
                    catch
                    { }
                }
            }
            catch (Exception e)
            {
                ErrorLog.LogError("ASPOSEWriter", "getRecipeintCollection", e);
            }
        }

        /// <summary>
        /// Adds only entries that contain "@" to the task's attendees. It does not create a
        /// collection, so it expects p_objTask.Users.Attendees to be reachable; otherwise the inner
        /// catch hides each failure.
        /// </summary>
        private void AddTaskRecipeints(string p_Recipent, MapiRecipientType p_RecipentType, ref MapiTask p_objTask)
        {
            string[] words = null;
            string[] l_Words = null;
            int l_WordCount = 0;
            try
            {
                words = new string[] { ";" };
                l_Words = p_Recipent.Split(words, StringSplitOptions.None);
                l_WordCount = l_Words.Length;
                for (int p_Add = 0; p_Add < l_WordCount; p_Add++)
                {
                    try
                    {
                        if (l_Words[p_Add].Contains("@"))
                            p_objTask.Users.Attendees.Add(l_Words[p_Add], l_Words[p_Add].Substring(0, l_Words[p_Add].IndexOf('@')), p_RecipentType);
                    }
                    catch
                    { }
                }
            }
            catch (Exception e)
            {
                ErrorLog.LogError("ASPOSEWriter", "AddTaskRecipeints", e);
            }
        }
    }
}
