/*
 * Turns an appointment's recurrence settings into an Aspose MAPI recurrence and stores it on the
 * MapiCalendar passed in. SetReccurance picks a builder from the recurrence pattern. The weekly,
 * monthly and yearly builders each fill a pattern object with end rule, start date, period and day
 * fields, then wrap it in a MapiCalendarEventRecurrence clipped to the appointment's start and
 * end. Helper methods read the weekday and position in two ways: the yearly helper reads enums,
 * while the monthly and weekly helpers parse numeric codes from strings, where 0 is Sunday and 6
 * is Saturday. No state is kept between calls; everything is written into the objects passed in.
 */
using System;
using System.Collections.Generic;
using Aspose.Email.Mapi;
using TORTEZA.SysMessagingItems;

namespace PSTWriter
{
    internal partial class ASPOSEWriter : PSTWriter
    {
        /// <summary>
        /// Entry point for recurrence. A pattern other than the four handled cases leaves the
        /// calendar's Recurrence unchanged.
        /// </summary>
        private void SetReccurance(ref MapiCalendar f_MapiCalendarObj, AppointmentItem p_AppointmentObj)
        {
            // An appointment without a recurrence object is written as a single event, so nothing
            // is set.
            if (p_AppointmentObj.RecurrenceObject == null) return;
            switch (p_AppointmentObj.RecurrenceObject.RecurrencePattern)
            {
                case RecType.Daily:
                    SetReccurance_Daily(ref f_MapiCalendarObj, p_AppointmentObj);
                    break;
                case RecType.Weekly:
                    SetReccurance_Weekly(ref f_MapiCalendarObj, p_AppointmentObj);
                    break;
                case RecType.Monthly:
                    SetReccurance_Monthly(ref f_MapiCalendarObj, p_AppointmentObj);
                    break;
                case RecType.Yearly:
                    SetReccurance_Yearly(ref f_MapiCalendarObj, p_AppointmentObj);
                    break;
            }
        }
        /// <summary>
        /// Builds a yearly recurrence as a month-based pattern whose period is a multiple of 12
        /// months. A Day subtype gives a fixed day of the month, and a Week subtype gives an
        /// nth-weekday rule.
        /// </summary>
        private void SetReccurance_Yearly(ref MapiCalendar f_MapiCalendarObj, AppointmentItem p_AppointmentObj)
        {
            Yearly objYearly = p_AppointmentObj.RecurrenceObject.YearlyRecurrence;
            // Only one of these two is created, depending on the subtype. The null check further
            // down uses that to choose which pattern to attach.
            MapiCalendarMonthlyNthRecurrencePattern mapiCalenderYearlyNthRecPat = null;
            MapiCalendarMonthlyRecurrencePattern mapiCalenderYearlyRecPat = null;

            // Day subtype, as in "every year on day 15 of the month".
            if (objYearly.RecSubType == RecSubType.Day)
            {
                mapiCalenderYearlyRecPat = new MapiCalendarMonthlyRecurrencePattern();
                mapiCalenderYearlyRecPat.PatternType = MapiCalendarRecurrencePatternType.Month;
                try
                {
                    // If DayOfMonth cannot be converted, the exception is swallowed and Day keeps
                    // its default. The end rule, start date and period below are still set.
                    mapiCalenderYearlyRecPat.Day = Convert.ToUInt32(objYearly.DayOfMonth);
                }
                catch (Exception ex)
                {
                    //cannot convert YearlyRecurrence.DayOfMonth to MapiCalendarYearlyAndMonthlyRecurrencePattern.Day
                }

                //EndByDate, RecurForever, EndAfterOccurrences

                if (objYearly.NoEndDate)
                    mapiCalenderYearlyRecPat.EndType = MapiCalendarRecurrenceEndType.NeverEnd;
                else if (objYearly.EndAfter)
                {
                    // The end flags are checked in order: NoEndDate first, then EndAfter, then
                    // EndBy. If none is set, EndType keeps the pattern's default.
                    mapiCalenderYearlyRecPat.EndType = MapiCalendarRecurrenceEndType.EndAfterNOccurrences;
                    mapiCalenderYearlyRecPat.OccurrenceCount = (uint)objYearly.Occurrence;

                }
                else if (objYearly.EndBy)
                {
                    mapiCalenderYearlyRecPat.EndType = MapiCalendarRecurrenceEndType.EndAfterDate;
                    // The end-by date is taken from the appointment's End value, not from a
                    // separate recurrence end field.
                    mapiCalenderYearlyRecPat.EndDate = p_AppointmentObj.End;
                }

                mapiCalenderYearlyRecPat.StartDate = p_AppointmentObj.Start; 
                // The period is in months, so yearly intervals are scaled by 12. For example,
                // Interval 1 gives 12 and Interval 3 gives 36. The Interval == 1 branch gives the
                // same result as the formula.
                if (objYearly.Interval == 1)
                {
                    mapiCalenderYearlyRecPat.Period = 12;
                }
                else
                {
                    mapiCalenderYearlyRecPat.Period = (uint)(objYearly.Interval * 12);
                }
            }
            else if (objYearly.RecSubType == RecSubType.Week)
            {
                // Week subtype, as in "the second Tuesday every N years". Its weekday and position
                // come from the Yearly enums.
                mapiCalenderYearlyNthRecPat = new MapiCalendarMonthlyNthRecurrencePattern();
                mapiCalenderYearlyNthRecPat.PatternType = MapiCalendarRecurrencePatternType.MonthNth;

                //Set Properties..


                SetYearlyRelativeValue(ref mapiCalenderYearlyNthRecPat, objYearly);

                //EndByDate, RecurForever, EndAfterOccurrences

                if (objYearly.NoEndDate)
                    mapiCalenderYearlyNthRecPat.EndType = MapiCalendarRecurrenceEndType.NeverEnd;
                else if (objYearly.EndAfter)
                {
                    mapiCalenderYearlyNthRecPat.EndType = MapiCalendarRecurrenceEndType.EndAfterNOccurrences;
                    mapiCalenderYearlyNthRecPat.OccurrenceCount = (uint)objYearly.Occurrence;

                }
                else if (objYearly.EndBy)
                {
                    mapiCalenderYearlyNthRecPat.EndType = MapiCalendarRecurrenceEndType.EndAfterDate;
                    mapiCalenderYearlyNthRecPat.EndDate = p_AppointmentObj.End;
                }

                mapiCalenderYearlyNthRecPat.StartDate = p_AppointmentObj.Start;
                if (objYearly.Interval == 1)
                {
                    mapiCalenderYearlyNthRecPat.Period = 12;
                }
                else
                {
                    // Same month scaling as the Day branch: Interval 2 gives a Period of 24.
                    mapiCalenderYearlyNthRecPat.Period = (uint)(objYearly.Interval * 12);
                }

                
            }
            // If RecSubType is neither Day nor Week, both patterns are still null, and the else
            // branch assigns a null pattern.
            MapiCalendarEventRecurrence evt = new MapiCalendarEventRecurrence();

            if (mapiCalenderYearlyNthRecPat != null)
            {
                evt.RecurrencePattern = mapiCalenderYearlyNthRecPat;
            }
            else
                evt.RecurrencePattern = mapiCalenderYearlyRecPat;

            // The clip range is the appointment's own Start and End, the same values used for
            // StartDate and the end-by EndDate.
            evt.ClipEnd = p_AppointmentObj.End;
            evt.ClipStart = p_AppointmentObj.Start;

            f_MapiCalendarObj.Recurrence = evt;
        }

        /// <summary>
        /// Maps the yearly enums onto an nth-weekday pattern. Enum values not listed leave
        /// DayOfWeek or Position as they were.
        /// </summary>
        private void SetYearlyRelativeValue(ref MapiCalendarMonthlyNthRecurrencePattern f_mapiCalenderYearlyNthRecPat, Yearly f_objYearly)
        {
            switch (f_objYearly.WeekDaysEnum)
            {
                case WeekDays.AnyDay:
                    // AnyDay sets all seven day flags.
                    f_mapiCalenderYearlyNthRecPat.DayOfWeek = MapiCalendarDayOfWeek.Sunday | MapiCalendarDayOfWeek.Monday | MapiCalendarDayOfWeek.Tuesday | MapiCalendarDayOfWeek.Wednesday | MapiCalendarDayOfWeek.Thursday | MapiCalendarDayOfWeek.Friday | MapiCalendarDayOfWeek.Saturday;
                    break;
                case WeekDays.Friday:
                    f_mapiCalenderYearlyNthRecPat.DayOfWeek = MapiCalendarDayOfWeek.Friday;
                    break;
                case WeekDays.Monday:
                    f_mapiCalenderYearlyNthRecPat.DayOfWeek = MapiCalendarDayOfWeek.Monday;
                    break;
                case WeekDays.Saturday:
                    f_mapiCalenderYearlyNthRecPat.DayOfWeek = MapiCalendarDayOfWeek.Saturday;
                    break;
                case WeekDays.Sunday:
                    f_mapiCalenderYearlyNthRecPat.DayOfWeek = MapiCalendarDayOfWeek.Sunday;
                    break;
                case WeekDays.Thursday:
                    f_mapiCalenderYearlyNthRecPat.DayOfWeek = MapiCalendarDayOfWeek.Thursday;
                    break;
                case WeekDays.Tuesday:
                    f_mapiCalenderYearlyNthRecPat.DayOfWeek = MapiCalendarDayOfWeek.Tuesday;
                    break;
                case WeekDays.Wednesday:
                    f_mapiCalenderYearlyNthRecPat.DayOfWeek = MapiCalendarDayOfWeek.Wednesday;
                    break;
                case WeekDays.DayofWeek:
                    // DayofWeek sets the weekday flags, Monday through Friday.
                    f_mapiCalenderYearlyNthRecPat.DayOfWeek = MapiCalendarDayOfWeek.Monday | MapiCalendarDayOfWeek.Tuesday | MapiCalendarDayOfWeek.Wednesday | MapiCalendarDayOfWeek.Thursday | MapiCalendarDayOfWeek.Friday;
                    break;
                case WeekDays.weekend_day:
                    // weekend_day sets Saturday and Sunday.
                    f_mapiCalenderYearlyNthRecPat.DayOfWeek = MapiCalendarDayOfWeek.Sunday | MapiCalendarDayOfWeek.Saturday;
                    break;
            }

            switch (f_objYearly.WeekEnum)
            {
                case Weeks.LAST:
                    // WeekEnum picks which occurrence in the month to use. LAST maps to the
                    // library's Last position, not to a fifth position.
                    f_mapiCalenderYearlyNthRecPat.Position = Aspose.Email.Calendar.Recurrences.DayPosition.Last;
                    break;
                case Weeks.FIRST:
                    f_mapiCalenderYearlyNthRecPat.Position = Aspose.Email.Calendar.Recurrences.DayPosition.First;
                    break;
                case Weeks.FOURTH:
                    f_mapiCalenderYearlyNthRecPat.Position = Aspose.Email.Calendar.Recurrences.DayPosition.Fourth;
                    break;
                case Weeks.SCOND:
                    f_mapiCalenderYearlyNthRecPat.Position = Aspose.Email.Calendar.Recurrences.DayPosition.Second;
                    break;
                case Weeks.THIRD:
                    f_mapiCalenderYearlyNthRecPat.Position = Aspose.Email.Calendar.Recurrences.DayPosition.Third;
                    break;
            }
        }

        /// <summary>
        /// Builds a monthly recurrence with the same structure as the yearly builder, except that
        /// Period is the raw interval in months. For example, Interval 2 means every other month.
        /// </summary>
        private void SetReccurance_Monthly(ref MapiCalendar f_MapiCalendarObj, AppointmentItem p_AppointmentObj)
        {
            Monthly objMonthly = p_AppointmentObj.RecurrenceObject.MonthlyRecurrence;
            MapiCalendarMonthlyNthRecurrencePattern mapiCalenderMonthlyNthRecPat = null;
            MapiCalendarMonthlyRecurrencePattern mapiCalenderMonthlyRecPat = null;
            if (objMonthly.RecSubType == RecSubType.Day)
            {
                try
                {
                    // The pattern is created before the day conversion, so if Convert throws, the
                    // object is still non-null for the end-rule code below. Day then keeps its
                    // default.
                    mapiCalenderMonthlyRecPat = new MapiCalendarMonthlyRecurrencePattern();
                    mapiCalenderMonthlyRecPat.PatternType = MapiCalendarRecurrencePatternType.Month;
                    mapiCalenderMonthlyRecPat.Day = Convert.ToUInt32(objMonthly.DayOfMonth);
                }
                catch (Exception ex)
                {
                    //cannot convert MonthlyRecurrence.DayOfMonth to MapiCalendarYearlyAndMonthlyRecurrencePattern.Day
                }

                //EndByDate, RecurForever, EndAfterOccurrences

                if (objMonthly.NoEndDate)
                    mapiCalenderMonthlyRecPat.EndType = MapiCalendarRecurrenceEndType.NeverEnd;
                else if (objMonthly.EndAfter)
                {
                    // Same end-flag order as elsewhere: NoEndDate, then EndAfter, then EndBy. If
                    // none is set, EndType keeps its default.
                    mapiCalenderMonthlyRecPat.EndType = MapiCalendarRecurrenceEndType.EndAfterNOccurrences;
                    mapiCalenderMonthlyRecPat.OccurrenceCount = (uint)objMonthly.Occurrence;

                }
                else if (objMonthly.EndBy)
                {
                    mapiCalenderMonthlyRecPat.EndType = MapiCalendarRecurrenceEndType.EndAfterDate;
                    mapiCalenderMonthlyRecPat.EndDate = p_AppointmentObj.End;
                }
                mapiCalenderMonthlyRecPat.StartDate = p_AppointmentObj.Start;
                // No scaling here, because the monthly interval is already in months.
                mapiCalenderMonthlyRecPat.Period = (uint)objMonthly.Interval;
            }
            else if (objMonthly.RecSubType == RecSubType.Week)
            {
                mapiCalenderMonthlyNthRecPat = new MapiCalendarMonthlyNthRecurrencePattern();
                mapiCalenderMonthlyNthRecPat.PatternType = MapiCalendarRecurrencePatternType.MonthNth;

                //Set Properties...
                SetMonthlyRelativeValue(ref mapiCalenderMonthlyNthRecPat, objMonthly);

                //EndByDate, RecurForever, EndAfterOccurrences

                if (objMonthly.NoEndDate)
                    mapiCalenderMonthlyNthRecPat.EndType = MapiCalendarRecurrenceEndType.NeverEnd;
                else if (objMonthly.EndAfter)
                {
                    mapiCalenderMonthlyNthRecPat.EndType = MapiCalendarRecurrenceEndType.EndAfterNOccurrences;
                    mapiCalenderMonthlyNthRecPat.OccurrenceCount = (uint)objMonthly.Occurrence;

                }
                else if (objMonthly.EndBy)
                {
                    mapiCalenderMonthlyNthRecPat.EndType = MapiCalendarRecurrenceEndType.EndAfterDate;
                    mapiCalenderMonthlyNthRecPat.EndDate = p_AppointmentObj.End;
                }
                mapiCalenderMonthlyNthRecPat.StartDate = p_AppointmentObj.Start;
                mapiCalenderMonthlyNthRecPat.Period = (uint)objMonthly.Interval;

            }
            MapiCalendarEventRecurrence evt = new MapiCalendarEventRecurrence();

            // If RecSubType is neither Day nor Week, both patterns are still null, so the attached
            // pattern is null.
            if (mapiCalenderMonthlyNthRecPat != null)
            {
                evt.RecurrencePattern = mapiCalenderMonthlyNthRecPat;
            }
            else
                evt.RecurrencePattern = mapiCalenderMonthlyRecPat;

            evt.ClipEnd = p_AppointmentObj.End;
            evt.ClipStart = p_AppointmentObj.Start;

            f_MapiCalendarObj.Recurrence = evt;
        }

        /// <summary>
        /// Parses Week_Day as "position.day" pairs, with several pairs joined by semicolons after
        /// all spaces are removed. For example, "2.1; 2.3" becomes "2.1;2.3", giving Position
        /// Second and DayOfWeek Monday | Wednesday. A string with no period adds no pairs, so
        /// nothing is changed.
        /// </summary>
        private void SetMonthlyRelativeValue(ref MapiCalendarMonthlyNthRecurrencePattern f_mapiCalenderMonthlyRecPat, Monthly f_objMonthlyRec)
        {
            List<string[]> objList = new List<string[]>();
            string multipleWeekDayValue = f_objMonthlyRec.Week_Day.Trim().Replace(" ", "");
            if (!string.IsNullOrEmpty(multipleWeekDayValue))
            {
                // Semicolons are only treated as separators when a period is also present. A list
                // such as "1;3" with no periods matches neither branch.
                if (multipleWeekDayValue.Contains(".") && multipleWeekDayValue.Contains(";"))
                {
                    string[] objDayValue = multipleWeekDayValue.Split(';');
                    foreach (string s1 in objDayValue)
                    {
                        string[] objPosnDay = s1.Split('.');
                        objList.Add(objPosnDay);
                    }
                }
                else if (multipleWeekDayValue.Contains("."))
                {
                    // A single pair such as "4.5" means the fourth Friday.
                    string[] objPosnDay = multipleWeekDayValue.Split('.');
                    objList.Add(objPosnDay);
                }
                foreach (string[] arrValue in objList)
                {
                    string strPosn = string.Empty;
                    string strDay  = string.Empty;
                    // Only pieces that split into exactly two parts are used. For example, a
                    // trailing semicolon produces an empty piece that splits into one part, so its
                    // position and day stay empty and it is skipped.
                    if (arrValue.Length == 2)
                    {
                        strPosn = arrValue[0];
                        strDay = arrValue[1];
                    }
                    if (!string.IsNullOrEmpty(strPosn))
                    {
                        try
                        {
                            // Position is only written while it is still 0, so the first valid
                            // pair's position wins and later positions are ignored. For "1.1;3.2",
                            // Position stays First while both Monday and Tuesday are added.
                            if (f_mapiCalenderMonthlyRecPat.Position == 0)
                            {
                                switch (strPosn)
                                {
                                    case "1":
                                        f_mapiCalenderMonthlyRecPat.Position = Aspose.Email.Calendar.Recurrences.DayPosition.First;
                                        break;
                                    case "2":
                                        f_mapiCalenderMonthlyRecPat.Position = Aspose.Email.Calendar.Recurrences.DayPosition.Second;
                                        break;
                                    case "3":
                                        f_mapiCalenderMonthlyRecPat.Position = Aspose.Email.Calendar.Recurrences.DayPosition.Third;
                                        break;
                                    case "4":
                                        f_mapiCalenderMonthlyRecPat.Position = Aspose.Email.Calendar.Recurrences.DayPosition.Fourth;
                                        break;
                                    case "5":
                                        // Code 5 maps to Last, not to a separate fifth position.
                                        f_mapiCalenderMonthlyRecPat.Position = Aspose.Email.Calendar.Recurrences.DayPosition.Last;
                                        break;
                                }
                            }
                        }catch(Exception ex)
                        {

                        }
                    }
                    // Day codes are OR-ed into DayOfWeek, so each pair adds to the days already
                    // set instead of replacing them. Codes outside 0 to 6 are ignored.
                    if (!string.IsNullOrEmpty(strDay))
                    {
                        switch (strDay.Trim())
                        {
                            case "0":
                                f_mapiCalenderMonthlyRecPat.DayOfWeek = f_mapiCalenderMonthlyRecPat.DayOfWeek | (MapiCalendarDayOfWeek.Sunday);
                                break;
                            case "1":
                                f_mapiCalenderMonthlyRecPat.DayOfWeek = f_mapiCalenderMonthlyRecPat.DayOfWeek | (MapiCalendarDayOfWeek.Monday);
                                break;
                            case "2":
                                f_mapiCalenderMonthlyRecPat.DayOfWeek = f_mapiCalenderMonthlyRecPat.DayOfWeek | (MapiCalendarDayOfWeek.Tuesday);
                                break;
                            case "3":
                                f_mapiCalenderMonthlyRecPat.DayOfWeek = f_mapiCalenderMonthlyRecPat.DayOfWeek | (MapiCalendarDayOfWeek.Wednesday);
                                break;
                            case "4":
                                f_mapiCalenderMonthlyRecPat.DayOfWeek = f_mapiCalenderMonthlyRecPat.DayOfWeek | (MapiCalendarDayOfWeek.Thursday);
                                break;
                            case "5":
                                f_mapiCalenderMonthlyRecPat.DayOfWeek = f_mapiCalenderMonthlyRecPat.DayOfWeek | (MapiCalendarDayOfWeek.Friday);
                                break;
                            case "6":
                                f_mapiCalenderMonthlyRecPat.DayOfWeek = f_mapiCalenderMonthlyRecPat.DayOfWeek | (MapiCalendarDayOfWeek.Saturday);
                                break;
                        }
                    }

                }
            }
        }
        /// <summary>
        /// Builds a weekly recurrence. Period is the interval in weeks without scaling, and the
        /// days are decoded from the WeekDays string afterwards.
        /// </summary>
        private void SetReccurance_Weekly(ref MapiCalendar f_MapiCalendarObj, AppointmentItem p_AppointmentObj)
        {
            Weekly objWeekly = p_AppointmentObj.RecurrenceObject.WeeklyRecurrence;

            // A weekly pattern is always created here, unlike the monthly and yearly builders,
            // which depend on a subtype.
            MapiCalendarWeeklyRecurrencePattern mapiCalenderWeeklyRecPat = new MapiCalendarWeeklyRecurrencePattern();
            mapiCalenderWeeklyRecPat.PatternType = MapiCalendarRecurrencePatternType.Week;

            //EndByDate, RecurForever, EndAfterOccurrences

            if (objWeekly.NoEndDate)
                mapiCalenderWeeklyRecPat.EndType = MapiCalendarRecurrenceEndType.NeverEnd;
            else if (objWeekly.EndAfter)
            {
                mapiCalenderWeeklyRecPat.EndType = MapiCalendarRecurrenceEndType.EndAfterNOccurrences;
                mapiCalenderWeeklyRecPat.OccurrenceCount = (uint)objWeekly.Occurrence;
                
            }
            else if (objWeekly.EndBy)
            {
                mapiCalenderWeeklyRecPat.EndType = MapiCalendarRecurrenceEndType.EndAfterDate;
                mapiCalenderWeeklyRecPat.EndDate = p_AppointmentObj.End;
            }

            mapiCalenderWeeklyRecPat.StartDate = p_AppointmentObj.Start;

            mapiCalenderWeeklyRecPat.Period = (uint)objWeekly.Interval;

            // Day flags are set after Period and the end rule. The helper writes only DayOfWeek,
            // so this order does not affect those earlier values.
            GetMultipleWeekDetails(objWeekly, ref mapiCalenderWeeklyRecPat);

            MapiCalendarEventRecurrence evt = new MapiCalendarEventRecurrence();
            evt.RecurrencePattern = mapiCalenderWeeklyRecPat;
            evt.ClipEnd = p_AppointmentObj.End;
            evt.ClipStart = p_AppointmentObj.Start;

            f_MapiCalendarObj.Recurrence = evt;
        }

        /// <summary>
        /// Decodes WeekDays into day flags. A semicolon list is OR-ed together; for example,
        /// "1;3;5" gives Monday | Wednesday | Friday. A single code replaces DayOfWeek outright.
        /// </summary>
        private void GetMultipleWeekDetails(Weekly f_objWeeklyRec, ref MapiCalendarWeeklyRecurrencePattern f_mapiCalenderWeeklyRecPat)
        {
            if (!string.IsNullOrEmpty(f_objWeeklyRec.WeekDays))
            {
                // The semicolon check uses the untrimmed string, but each piece is trimmed before
                // it is matched.
                if (f_objWeeklyRec.WeekDays.Contains(";"))
                {
                    string[] multipleWeekDay = f_objWeeklyRec.WeekDays.Split(';');
                    foreach (string s1 in multipleWeekDay)
                    {
                        // Empty pieces, such as those from "1;;3" or a trailing semicolon, are
                        // skipped. Codes outside 0 to 6 fall through the switch and add nothing.
                        if (!string.IsNullOrEmpty(s1.Trim()))
                        {
                            switch (s1.Trim())
                            {
                                case "0":
                                    f_mapiCalenderWeeklyRecPat.DayOfWeek = f_mapiCalenderWeeklyRecPat.DayOfWeek | (MapiCalendarDayOfWeek.Sunday);
                                    break;
                                case "1":
                                    f_mapiCalenderWeeklyRecPat.DayOfWeek = f_mapiCalenderWeeklyRecPat.DayOfWeek | (MapiCalendarDayOfWeek.Monday);
                                    break;
                                case "2":
                                    f_mapiCalenderWeeklyRecPat.DayOfWeek = f_mapiCalenderWeeklyRecPat.DayOfWeek | (MapiCalendarDayOfWeek.Tuesday);
                                    break;
                                case "3":
                                    f_mapiCalenderWeeklyRecPat.DayOfWeek = f_mapiCalenderWeeklyRecPat.DayOfWeek | (MapiCalendarDayOfWeek.Wednesday);
                                    break;
                                case "4":
                                    f_mapiCalenderWeeklyRecPat.DayOfWeek = f_mapiCalenderWeeklyRecPat.DayOfWeek | (MapiCalendarDayOfWeek.Thursday);
                                    break;
                                case "5":
                                    f_mapiCalenderWeeklyRecPat.DayOfWeek = f_mapiCalenderWeeklyRecPat.DayOfWeek | (MapiCalendarDayOfWeek.Friday);
                                    break;
                                case "6":
                                    f_mapiCalenderWeeklyRecPat.DayOfWeek = f_mapiCalenderWeeklyRecPat.DayOfWeek | (MapiCalendarDayOfWeek.Saturday);
                                    break;

                            }
                        }
                    }
                }
                else
                {
                    // Without a semicolon, the whole trimmed string must be one code. A value such
                    // as "1,3" matches no case and leaves DayOfWeek unchanged.
                    if (!string.IsNullOrEmpty(f_objWeeklyRec.WeekDays.Trim()))
                    {
                        switch (f_objWeeklyRec.WeekDays.Trim())
                        {
                            case "0":
                                // This is assignment, not OR, so any earlier DayOfWeek value is
                                // replaced by the one day.
                                f_mapiCalenderWeeklyRecPat.DayOfWeek = MapiCalendarDayOfWeek.Sunday;
                                break;
                            case "1":
                                f_mapiCalenderWeeklyRecPat.DayOfWeek = MapiCalendarDayOfWeek.Monday;
                                break;
                            case "2":
                                f_mapiCalenderWeeklyRecPat.DayOfWeek = MapiCalendarDayOfWeek.Tuesday;
                                break;
                            case "3":
                                f_mapiCalenderWeeklyRecPat.DayOfWeek = MapiCalendarDayOfWeek.Wednesday;
                                break;
                            case "4":
                                f_mapiCalenderWeeklyRecPat.DayOfWeek = MapiCalendarDayOfWeek.Thursday;
                                break;
                            case "5":
                                f_mapiCalenderWeeklyRecPat.DayOfWeek = MapiCalendarDayOfWeek.Friday;
                                break;
                            case "6":
                                f_mapiCalenderWeeklyRecPat.DayOfWeek = MapiCalendarDayOfWeek.Saturday;
                                break;

                        }
                    }
                }
            }
        }


    }
}
