/*
 * Converts an appointment's recurrence rule (daily, weekly, monthly or yearly) from the source
 * item's recurrence object into an Aspose.Email MAPI event recurrence and attaches it to the
 * calendar passed in. Each Convert method builds one pattern object and sets its end type by
 * testing NoEndDate, EndAfter and EndBy in that order. It then sets StartDate and Period and wraps
 * the pattern in a MapiCalendarEventRecurrence, whose ClipStart and ClipEnd come from the
 * appointment's Start and End. Helper methods fill the day-of-week mask and the week position on a
 * pattern that already exists and before it is wrapped. SetNthWeekDayPattern works from enum
 * fields, ParseMonthlyWeekDays from "week.day" text pairs and ParseWeeklyDays from
 * semicolon-separated day digits.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using TORTEZA.SysMessagingItems;
using Aspose.Email.Mapi;           // Aspose.Email
using PSTWriter;
using Logger;

namespace App.PstExport
{
    /// <summary>
    /// This class is for migrating the data to PST.
    /// </summary>
    partial class AppointmentPstWriter : PSTWriter.PSTWriter
    {
        #region Recurrences
        /// <summary>
        /// Builds a yearly rule as a monthly or monthly-nth pattern whose Period is counted in
        /// months. Only the day-of-month and nth-of-each-month subtypes create a pattern; for any
        /// other subtype both locals stay null, and the event recurrence is given a null pattern.
        /// </summary>
        private void ConvertYearlyRecurrence(ref MapiCalendar calendar, AppointmentItem appointment)
        {
            // Only the yearly section of the recurrence object is read; the daily, weekly and
            // monthly sections are ignored here.
            Yearly yearlyRecurrence = appointment.RecurrenceObject.YearlyRecurrence;

            // At most one of these two is created below, and the null check before wrapping
            // decides which one becomes the recurrence pattern.
            MapiCalendarMonthlyNthRecurrencePattern monthlyPatternNTh = null;
            MapiCalendarMonthlyRecurrencePattern monthlyPattern = null;

            if (yearlyRecurrence.RecSubType == RecSubType.rsDayOfMonth)
            {
                monthlyPattern = new MapiCalendarMonthlyRecurrencePattern();

                monthlyPattern.PatternType = MapiCalendarRecurrencePatternType.Month;

                // If converting DayOfMonth throws, the exception is swallowed and Day keeps
                // whatever value the new pattern started with, so conversion continues with the
                // end type and period.
                try
                {
                    monthlyPattern.Day = Convert.ToUInt32(yearlyRecurrence.DayOfMonth);
                }
                catch (Exception)
                {
                }

                // Set End Type.
                if (yearlyRecurrence.NoEndDate == true)
                {
                    // The flags are tested in a fixed order, so NoEndDate wins over EndAfter, and
                    // EndAfter wins over EndBy; if none is true, EndType is left as the pattern's
                    // default.
                    monthlyPattern.EndType = MapiCalendarRecurrenceEndType.NeverEnd;
                }
                else if (yearlyRecurrence.EndAfter == true)
                {
                    monthlyPattern.EndType = MapiCalendarRecurrenceEndType.EndAfterNOccurrences;
                    // OccurrenceCount is set only for the count-based end type; the other end
                    // types leave it untouched.
                    monthlyPattern.OccurrenceCount = (uint)(yearlyRecurrence.Occurrence);
                }
                else if (yearlyRecurrence.EndBy == true)
                {
                    monthlyPattern.EndType = MapiCalendarRecurrenceEndType.EndAfterDate;
                    // The end date is taken from appointment.End, which is the same value used
                    // later for ClipEnd.
                    monthlyPattern.EndDate = appointment.End;
                }

                // Set other properties
                monthlyPattern.StartDate = appointment.Start;

                // Period is expressed in months: Interval 1 gives 12, Interval 2 gives 24 and
                // Interval 3 gives 36. The special case for 1 gives the same result as the general
                // formula.
                if (yearlyRecurrence.Interval == 1)
                    monthlyPattern.Period = 12;
                else
                    monthlyPattern.Period = (uint)(yearlyRecurrence.Interval * 12);
            }
            else if (yearlyRecurrence.RecSubType == RecSubType.rsNthOfEachMonth)
            {
                // Create the Monthly Nth Recurrence.
                monthlyPatternNTh = new MapiCalendarMonthlyNthRecurrencePattern();

                // MonthNth describes rules such as "the second Tuesday" rather than a fixed day
                // number, so DayOfWeek and Position must be filled in next.
                monthlyPatternNTh.PatternType = MapiCalendarRecurrencePatternType.MonthNth;

                // Sets DayOfWeek and Position from the yearly rule's enum fields. The helper only
                // sets properties on the object, so the ref is not needed for the caller to see
                // the changes.
                SetNthWeekDayPattern(ref monthlyPatternNTh, yearlyRecurrence);

                // Set End Type.
                if (yearlyRecurrence.NoEndDate == true)
                {
                    monthlyPatternNTh.EndType = MapiCalendarRecurrenceEndType.NeverEnd;
                }
                else if (yearlyRecurrence.EndAfter == true)
                {
                    monthlyPatternNTh.EndType = MapiCalendarRecurrenceEndType.EndAfterNOccurrences;
                    monthlyPatternNTh.OccurrenceCount = (uint)(yearlyRecurrence.Occurrence);
                }
                else if (yearlyRecurrence.EndBy == true)
                {
                    monthlyPatternNTh.EndType = MapiCalendarRecurrenceEndType.EndAfterDate;
                    monthlyPatternNTh.EndDate = appointment.End;
                }

                // Set other properties
                monthlyPatternNTh.StartDate = appointment.Start;

                // Uses the same month-based Period as the day-of-month branch; for example,
                // Interval 3 becomes 36.
                if (yearlyRecurrence.Interval == 1)
                    monthlyPatternNTh.Period = 12;
                else
                    monthlyPatternNTh.Period = (uint)(yearlyRecurrence.Interval * 12);
            }

            // Set Main patter
            MapiCalendarEventRecurrence eventRecurrence = new MapiCalendarEventRecurrence();

            // The nth pattern is preferred whenever it was created. Otherwise monthlyPattern is
            // used, and it is null when neither subtype branch ran.
            if (monthlyPatternNTh != null)
                eventRecurrence.RecurrencePattern = monthlyPatternNTh;
            else
                eventRecurrence.RecurrencePattern = monthlyPattern;

            // The clip range is bounded by the appointment's own Start and End, the same values
            // used for StartDate and EndDate above.
            eventRecurrence.ClipEnd = appointment.End;
            eventRecurrence.ClipStart = appointment.Start;

            // Assigning the property changes the object the caller holds; the ref parameter would
            // matter only if calendar itself were reassigned.
            calendar.Recurrence = eventRecurrence;
        }

        /// <summary>
        /// Maps the yearly rule's WeekDays and Weeks enum values onto the MAPI day mask and day
        /// position. An enum value not listed in either switch leaves the matching property
        /// unchanged.
        /// </summary>
        private void SetNthWeekDayPattern(ref MapiCalendarMonthlyNthRecurrencePattern monthlyPatternNTh, Yearly yearlyRecurrence)
        {
            switch (yearlyRecurrence.WeekDaysEnum)
            {
                case WeekDays.wdAnyDay:
                    // All seven day flags are combined bitwise, so the mask matches any day of the
                    // week rather than one named weekday.
                    monthlyPatternNTh.DayOfWeek = MapiCalendarDayOfWeek.Sunday | MapiCalendarDayOfWeek.Monday | MapiCalendarDayOfWeek.Tuesday | MapiCalendarDayOfWeek.Wednesday | MapiCalendarDayOfWeek.Thursday | MapiCalendarDayOfWeek.Friday | MapiCalendarDayOfWeek.Saturday;
                    break;
                case WeekDays.wdFriday:
                    monthlyPatternNTh.DayOfWeek = MapiCalendarDayOfWeek.Friday;
                    break;
                case WeekDays.wdMonday:
                    monthlyPatternNTh.DayOfWeek = MapiCalendarDayOfWeek.Monday;
                    break;
                case WeekDays.wdSaturday:
                    monthlyPatternNTh.DayOfWeek = MapiCalendarDayOfWeek.Saturday;
                    break;
                case WeekDays.wdSunday:
                    monthlyPatternNTh.DayOfWeek = MapiCalendarDayOfWeek.Sunday;
                    break;
                case WeekDays.wdThursday:
                    monthlyPatternNTh.DayOfWeek = MapiCalendarDayOfWeek.Thursday;
                    break;
                case WeekDays.wdTuesday:
                    monthlyPatternNTh.DayOfWeek = MapiCalendarDayOfWeek.Tuesday;
                    break;
                case WeekDays.wdWednesday:
                    monthlyPatternNTh.DayOfWeek = MapiCalendarDayOfWeek.Wednesday;
                    break;
                case WeekDays.wdWeekDay:
                    // Weekday means the five flags from Monday to Friday, combined bitwise.
                    monthlyPatternNTh.DayOfWeek = MapiCalendarDayOfWeek.Monday | MapiCalendarDayOfWeek.Tuesday | MapiCalendarDayOfWeek.Wednesday | MapiCalendarDayOfWeek.Thursday | MapiCalendarDayOfWeek.Friday;
                    break;
                case WeekDays.wdWeekEnd:
                    // Weekend means the Saturday and Sunday flags together.
                    monthlyPatternNTh.DayOfWeek = MapiCalendarDayOfWeek.Sunday | MapiCalendarDayOfWeek.Saturday;
                    break;
            }

            switch (yearlyRecurrence.WeekEnum)
            {
                case Weeks.wLast:
                    // Last is expressed as the fifth position.
                    monthlyPatternNTh.Position = Aspose.Email.Calendar.Recurrences.DayPosition.Fifth;
                    break;
                case Weeks.wFirst:
                    monthlyPatternNTh.Position = Aspose.Email.Calendar.Recurrences.DayPosition.First;
                    break;
                case Weeks.wFourth:
                    monthlyPatternNTh.Position = Aspose.Email.Calendar.Recurrences.DayPosition.Fourth;
                    break;
                case Weeks.wSecond:
                    monthlyPatternNTh.Position = Aspose.Email.Calendar.Recurrences.DayPosition.Second;
                    break;
                case Weeks.wThird:
                    monthlyPatternNTh.Position = Aspose.Email.Calendar.Recurrences.DayPosition.Third;
                    break;
            }
        }

        /// <summary>
        /// Builds a monthly rule from the source's monthly section. Unlike the yearly conversion,
        /// Period is the Interval itself, so every 2 months gives Period 2, not 24.
        /// </summary>
        private void ConvertMonthlyRecurrence(ref MapiCalendar calendar, AppointmentItem appointment)
        {
            Monthly monthlyRecurrence = appointment.RecurrenceObject.MonthlyRecurrence;

            MapiCalendarMonthlyNthRecurrencePattern monthlyPatternNTh = null;
            MapiCalendarMonthlyRecurrencePattern monthlyPattern = null;

            // If Monthly Recurrence Type is Day of Month.
            if (monthlyRecurrence.RecSubType == RecSubType.rsDayOfMonth)
            {
                // The pattern is created before DayOfMonth is converted. If the conversion throws,
                // a pattern with Day unset still reaches the end-type code below.
                try
                {
                    monthlyPattern = new MapiCalendarMonthlyRecurrencePattern();

                    monthlyPattern.PatternType = MapiCalendarRecurrencePatternType.Month;

                    monthlyPattern.Day = Convert.ToUInt32(monthlyRecurrence.DayOfMonth);
                }
                catch (Exception)
                {
                }

                // Set End Type.
                if (monthlyRecurrence.NoEndDate == true)
                {
                    monthlyPattern.EndType = MapiCalendarRecurrenceEndType.NeverEnd;
                }
                else if (monthlyRecurrence.EndAfter == true)
                {
                    monthlyPattern.EndType = MapiCalendarRecurrenceEndType.EndAfterNOccurrences;
                    monthlyPattern.OccurrenceCount = (uint)(monthlyRecurrence.Occurrence);
                }
                else if (monthlyRecurrence.EndBy == true)
                {
                    monthlyPattern.EndType = MapiCalendarRecurrenceEndType.EndAfterDate;
                    monthlyPattern.EndDate = appointment.End;
                }

                // Set other properties
                monthlyPattern.StartDate = appointment.Start;
                // Interval maps straight to months: 1 means every month and 3 means every quarter.
                monthlyPattern.Period = (uint)monthlyRecurrence.Interval;
            }
            // If Monthly Recurrence Type is Nth of Month.
            else if (monthlyRecurrence.RecSubType == RecSubType.rsNthOfEachMonth)
            {
                // Create the Monthly Nth Recurrence.
                monthlyPatternNTh = new MapiCalendarMonthlyNthRecurrencePattern();

                monthlyPatternNTh.PatternType = MapiCalendarRecurrencePatternType.MonthNth;

                // Here the day mask and position are parsed from the Week_Day text, not read from
                // enum fields as in the yearly conversion.
                ParseMonthlyWeekDays(ref monthlyPatternNTh, monthlyRecurrence);

                // Set End Type.
                if (monthlyRecurrence.NoEndDate == true)
                {
                    monthlyPatternNTh.EndType = MapiCalendarRecurrenceEndType.NeverEnd;
                }
                else if (monthlyRecurrence.EndAfter == true)
                {
                    monthlyPatternNTh.EndType = MapiCalendarRecurrenceEndType.EndAfterNOccurrences;
                    monthlyPatternNTh.OccurrenceCount = (uint)(monthlyRecurrence.Occurrence);
                }
                else if (monthlyRecurrence.EndBy == true)
                {
                    monthlyPatternNTh.EndType = MapiCalendarRecurrenceEndType.EndAfterDate;
                    monthlyPatternNTh.EndDate = appointment.End;
                }

                // Set other properties
                monthlyPatternNTh.StartDate = appointment.Start;
                // Period is the interval in months, the same as in the day-of-month branch.
                monthlyPatternNTh.Period = (uint)monthlyRecurrence.Interval;
            }

            // Set Main pattern
            MapiCalendarEventRecurrence eventRecurrence = new MapiCalendarEventRecurrence();

            if (monthlyPatternNTh != null)
                eventRecurrence.RecurrencePattern = monthlyPatternNTh;
            else
                eventRecurrence.RecurrencePattern = monthlyPattern;

            eventRecurrence.ClipEnd = appointment.End;
            eventRecurrence.ClipStart = appointment.Start;

            calendar.Recurrence = eventRecurrence;
        }

        /// <summary>
        /// Parses Week_Day text made of "week.weekday" pairs separated by ';', after removing all
        /// spaces. For example, "2.1;2.3" splits into ["2","1"] and ["2","3"]. The first pair sets
        /// Position to Second and the mask to Monday; the second pair keeps Position and adds
        /// Wednesday. Text without any '.' adds nothing, so the pattern is left unchanged.
        /// </summary>
        private void ParseMonthlyWeekDays(ref MapiCalendarMonthlyNthRecurrencePattern monthlyPatternNTh, Monthly objMonthly)
        {
            // Each element holds the pieces of one pair after splitting on '.'.
            List<string[]> list = new List<string[]>();
            // Get Week & week day
            String week_weekday = objMonthly.Week_Day.Trim().Replace(" ", "");

            // if Week & week day is not empty
            if (!string.IsNullOrEmpty(week_weekday))
            {
                // When both separators are present the text holds several pairs; with only '.' it
                // is a single pair. Text with ';' but no '.' falls through both branches and adds
                // nothing.
                if (week_weekday.Contains(".") && week_weekday.Contains(";"))
                {
                    String[] weekArr = week_weekday.Split(';');

                    foreach (String get in weekArr)
                    {
                        string[] subArr = get.Split('.');

                        list.Add(subArr);
                    }
                }
                else if (week_weekday.Contains("."))
                {
                    string[] subArr = week_weekday.Split('.');

                    list.Add(subArr);
                }

                foreach (string[] arr in list)
                {
                    String week = string.Empty;
                    String weekDay = string.Empty;

                    // Entries that do not split into exactly two pieces are skipped, because week
                    // and weekDay stay empty. Examples are "2", "2.1.3" and the empty piece left
                    // by a trailing ';'.
                    if (arr.Length == 2)
                    {
                        week = arr[0];
                        weekDay = arr[1];
                    }

                    // Set Position for each Week.
                    if (!string.IsNullOrEmpty(week))
                    {
                        try
                        {
                            // Position can only be set while it still holds zero, so the first
                            // pair's week wins: "2.1;3.4" keeps Second. Week numbers other than 1
                            // to 5 are ignored.
                            if (monthlyPatternNTh.Position == 0)
                            {
                                switch (week)
                                {
                                    case "1":
                                        monthlyPatternNTh.Position = Aspose.Email.Calendar.Recurrences.DayPosition.First;
                                        break;
                                    case "2":
                                        monthlyPatternNTh.Position = Aspose.Email.Calendar.Recurrences.DayPosition.Second;
                                        break;
                                    case "3":
                                        monthlyPatternNTh.Position = Aspose.Email.Calendar.Recurrences.DayPosition.Third;
                                        break;
                                    case "4":
                                        monthlyPatternNTh.Position = Aspose.Email.Calendar.Recurrences.DayPosition.Fourth;
                                        break;
                                    case "5":
                                        monthlyPatternNTh.Position = Aspose.Email.Calendar.Recurrences.DayPosition.Fifth;
                                        break;
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }

                    // Set DayOfWeek property of Monthly NTh Recurrence based on Week day Field value.
                    if (!string.IsNullOrEmpty(weekDay))
                    {
                        // Day digits run from 0 (Sunday) to 6 (Saturday), and each one is OR'd
                        // into the existing mask so that several pairs add up. Any other value is
                        // ignored.
                        switch (weekDay.Trim())
                        {
                            case "0":
                                monthlyPatternNTh.DayOfWeek = monthlyPatternNTh.DayOfWeek | MapiCalendarDayOfWeek.Sunday;
                                break;
                            case "1":
                                monthlyPatternNTh.DayOfWeek = monthlyPatternNTh.DayOfWeek | MapiCalendarDayOfWeek.Monday;
                                break;
                            case "2":
                                monthlyPatternNTh.DayOfWeek = monthlyPatternNTh.DayOfWeek | MapiCalendarDayOfWeek.Tuesday;
                                break;
                            case "3":
                                monthlyPatternNTh.DayOfWeek = monthlyPatternNTh.DayOfWeek | MapiCalendarDayOfWeek.Wednesday;
                                break;
                            case "4":
                                monthlyPatternNTh.DayOfWeek = monthlyPatternNTh.DayOfWeek | MapiCalendarDayOfWeek.Thursday;
                                break;
                            case "5":
                                monthlyPatternNTh.DayOfWeek = monthlyPatternNTh.DayOfWeek | MapiCalendarDayOfWeek.Friday;
                                break;
                            case "6":
                                monthlyPatternNTh.DayOfWeek = monthlyPatternNTh.DayOfWeek | MapiCalendarDayOfWeek.Saturday;
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a weekly rule. Period is the Interval in weeks, and the day mask comes from
        /// ParseWeeklyDays once the end type, start and period are set.
        /// </summary>
        private void ConvertWeeklyRecurrence(ref MapiCalendar calendar, AppointmentItem appointment)
        {
            Weekly weeklyRecurrence = appointment.RecurrenceObject.WeeklyRecurrence;

            MapiCalendarWeeklyRecurrencePattern weeklyPattern = new MapiCalendarWeeklyRecurrencePattern();

            weeklyPattern.PatternType = MapiCalendarRecurrencePatternType.Week;

            // Set Recurrence End.
            if (weeklyRecurrence.NoEndDate == true)
            {
                weeklyPattern.EndType = MapiCalendarRecurrenceEndType.NeverEnd;
            }
            else if (weeklyRecurrence.EndAfter == true)
            {
                weeklyPattern.EndType = MapiCalendarRecurrenceEndType.EndAfterNOccurrences;
                weeklyPattern.OccurrenceCount = (uint)(weeklyRecurrence.Occurrence);
            }
            else if (weeklyRecurrence.EndBy == true)
            {
                weeklyPattern.EndType = MapiCalendarRecurrenceEndType.EndAfterDate;
                weeklyPattern.EndDate = appointment.End;
            }

            // Set Other properties
            weeklyPattern.StartDate = appointment.Start;
            // Interval 2 means every other week.
            weeklyPattern.Period = (uint)weeklyRecurrence.Interval;
            // Must run on the pattern created above; it fills only DayOfWeek and leaves the other
            // settings as they are.
            ParseWeeklyDays(weeklyRecurrence, ref weeklyPattern);

            MapiCalendarEventRecurrence eventRecurrence = new MapiCalendarEventRecurrence();

            eventRecurrence.RecurrencePattern = weeklyPattern;
            eventRecurrence.ClipEnd = appointment.End;
            eventRecurrence.ClipStart = appointment.Start;

            calendar.Recurrence = eventRecurrence;
        }

        /// <summary>
        /// Reads WeekDays as day digits, where 0 is Sunday and 6 is Saturday. With ';' each piece
        /// is OR'd in, so "1;3;5" gives Monday, Wednesday and Friday, and empty pieces from stray
        /// separators are skipped. Unknown tokens are ignored. Empty text leaves DayOfWeek
        /// unchanged.
        /// </summary>
        private void ParseWeeklyDays(Weekly weeklyRecurrence, ref MapiCalendarWeeklyRecurrencePattern weeklyPattern)
        {
            if (!string.IsNullOrEmpty(weeklyRecurrence.WeekDays))
            {
                if (weeklyRecurrence.WeekDays.Contains(";"))
                {
                    String[] dayArr = weeklyRecurrence.WeekDays.Split(';');

                    foreach (String get in dayArr)
                    {
                        if (!string.IsNullOrEmpty(get.Trim()))
                        {
                            switch (get.Trim())
                            {
                                case "0":
                                    weeklyPattern.DayOfWeek = weeklyPattern.DayOfWeek | MapiCalendarDayOfWeek.Sunday;
                                    break;
                                case "1":
                                    weeklyPattern.DayOfWeek = weeklyPattern.DayOfWeek | MapiCalendarDayOfWeek.Monday;
                                    break;
                                case "2":
                                    weeklyPattern.DayOfWeek = weeklyPattern.DayOfWeek | MapiCalendarDayOfWeek.Tuesday;
                                    break;
                                case "3":
                                    weeklyPattern.DayOfWeek = weeklyPattern.DayOfWeek | MapiCalendarDayOfWeek.Wednesday;
                                    break;
                                case "4":
                                    weeklyPattern.DayOfWeek = weeklyPattern.DayOfWeek | MapiCalendarDayOfWeek.Thursday;
                                    break;
                                case "5":
                                    weeklyPattern.DayOfWeek = weeklyPattern.DayOfWeek | MapiCalendarDayOfWeek.Friday;
                                    break;
                                case "6":
                                    weeklyPattern.DayOfWeek = weeklyPattern.DayOfWeek | MapiCalendarDayOfWeek.Saturday;
                                    break;
                            }
                        }
                    }
                }
                else
                {
                    // Without ';' the single digit is assigned directly, replacing the mask
                    // instead of adding to it; for example, "4" gives Thursday only.
                    if (!string.IsNullOrEmpty(weeklyRecurrence.WeekDays.Trim()))
                    {
                        switch (weeklyRecurrence.WeekDays.Trim())
                        {
                            case "0":
                                weeklyPattern.DayOfWeek = MapiCalendarDayOfWeek.Sunday;
                                break;
                            case "1":
                                weeklyPattern.DayOfWeek = MapiCalendarDayOfWeek.Monday;
                                break;
                            case "2":
                                weeklyPattern.DayOfWeek = MapiCalendarDayOfWeek.Tuesday;
                                break;
                            case "3":
                                weeklyPattern.DayOfWeek = MapiCalendarDayOfWeek.Wednesday;
                                break;
                            case "4":
                                weeklyPattern.DayOfWeek = MapiCalendarDayOfWeek.Thursday;
                                break;
                            case "5":
                                weeklyPattern.DayOfWeek = MapiCalendarDayOfWeek.Friday;
                                break;
                            case "6":
                                weeklyPattern.DayOfWeek = MapiCalendarDayOfWeek.Saturday;
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a daily rule. Unlike the other conversions, any case that is neither NoEndDate
        /// nor EndAfter ends by date, even when EndBy is false. An Interval of zero is turned into
        /// a Period of 1.
        /// </summary>
        private void ConvertDailyRecurrence(ref MapiCalendar calendar, AppointmentItem appointment)
        {
            Daily dailyRecurrence = appointment.RecurrenceObject.DailyRecurrence;

            // Daily Pattern createed by default as Every Type.
            MapiCalendarDailyRecurrencePattern dailyPattern = new MapiCalendarDailyRecurrencePattern();

            // Day is the default type; the EveryWeekDay branch below overrides it.
            dailyPattern.PatternType = MapiCalendarRecurrencePatternType.Day;

            // Set Type Based on Week Day.
            if (dailyRecurrence.EveryWeekDay == true)
            {
                // "Every weekday" is stored as the Week pattern type with a Monday-to-Friday mask,
                // while the object remains the daily pattern class.
                dailyPattern.PatternType = MapiCalendarRecurrencePatternType.Week;
                dailyPattern.DayOfWeek = MapiCalendarDayOfWeek.Monday | MapiCalendarDayOfWeek.Tuesday | MapiCalendarDayOfWeek.Wednesday | MapiCalendarDayOfWeek.Thursday | MapiCalendarDayOfWeek.Friday;
            }
            else
            {
                // The single day flag comes from the recurrence start date, not from
                // appointment.Start; a start on a Wednesday gives Wednesday.
                switch (appointment.RecurrenceObject.RecurrenceStartDate.DayOfWeek)
                {
                    case DayOfWeek.Friday:
                        dailyPattern.DayOfWeek = MapiCalendarDayOfWeek.Friday;
                        break;
                    case DayOfWeek.Monday:
                        dailyPattern.DayOfWeek = MapiCalendarDayOfWeek.Monday;
                        break;
                    case DayOfWeek.Saturday:
                        dailyPattern.DayOfWeek = MapiCalendarDayOfWeek.Saturday;
                        break;
                    case DayOfWeek.Sunday:
                        dailyPattern.DayOfWeek = MapiCalendarDayOfWeek.Sunday;
                        break;
                    case DayOfWeek.Thursday:
                        dailyPattern.DayOfWeek = MapiCalendarDayOfWeek.Thursday;
                        break;
                    case DayOfWeek.Tuesday:
                        dailyPattern.DayOfWeek = MapiCalendarDayOfWeek.Tuesday;
                        break;
                    case DayOfWeek.Wednesday:
                        dailyPattern.DayOfWeek = MapiCalendarDayOfWeek.Wednesday;
                        break;
                }
            }

            // Set End Type.
            if (dailyRecurrence.NoEndDate == true)
            {
                dailyPattern.EndType = MapiCalendarRecurrenceEndType.NeverEnd;
            }
            else if (dailyRecurrence.EndAfter == true)
            {
                dailyPattern.EndType = MapiCalendarRecurrenceEndType.EndAfterNOccurrences;
                dailyPattern.OccurrenceCount = (uint)(dailyRecurrence.Occurrence);
            }
            else
            {
                // This is the fallback end type for every remaining case, and it takes its date
                // from appointment.End.
                dailyPattern.EndType = MapiCalendarRecurrenceEndType.EndAfterDate;
                dailyPattern.EndDate = appointment.End;
            }

            // Set other properties
            dailyPattern.StartDate = appointment.Start;

            // Zero is treated as an interval of 1, meaning every day. Any other value is used as
            // is, so 3 means every third day, and this also applies when EveryWeekDay chose the
            // weekly type.
            if (dailyRecurrence.Interval == 0)
            {
                dailyPattern.Period = 1;
            }
            else
                dailyPattern.Period = (uint)(dailyRecurrence.Interval);

            // The pattern is wrapped with the same clip range as the other conversions and then
            // attached to the calendar.
            MapiCalendarEventRecurrence eventRecurrence = new MapiCalendarEventRecurrence();

            eventRecurrence.RecurrencePattern = dailyPattern;
            eventRecurrence.ClipEnd = appointment.End;
            eventRecurrence.ClipStart = appointment.Start;

            calendar.Recurrence = eventRecurrence;
        }
        #endregion
    } // class closed
} // namespace closed
