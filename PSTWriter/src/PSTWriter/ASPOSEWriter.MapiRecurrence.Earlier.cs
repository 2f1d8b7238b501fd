/*
 * Translates an appointment's recurrence settings into Aspose MAPI calendar recurrence objects for
 * a PST writer. SetReccurance is the entry point: it returns early when the appointment has no
 * recurrence object and otherwise dispatches on the pattern to a daily, weekly, monthly or yearly
 * builder. The weekly, monthly and yearly builders each create a pattern, fill in its end rule,
 * start date and period, and let a helper fill in the day details. Each then wraps the pattern in
 * a MapiCalendarEventRecurrence clipped to the appointment's start and end, and assigns that to
 * the calendar's Recurrence. Yearly rules are expressed as monthly patterns whose period counts
 * months. A separate helper packs a DateTime into the eight bytes of its Windows file time, lowest
 * byte first.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using PSTWriter;
using MailExaminerCommon;
using TORTEZA;
using TORTEZA.SysWriterCommon;
using COMMON.MessagingHelper;
using TORTEZA.SysMessagingItems;
using System.Collections.Generic;
using Aspose;
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;

namespace PSTWriter
{
    internal partial class ASPOSEWriter : PSTWriter
    {
        /// <summary>
        /// Gets the Windows file time through ToFileTime, which converts to UTC first and treats an
        /// unspecified Kind as local time, then returns its eight bytes lowest first. For example,
        /// a file time of 0x0102030405060708 yields {0x08, 0x07, 0x06, 0x05, 0x04, 0x03, 0x02,
        /// 0x01}. ToFileTime throws for times earlier than the file time range can hold.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Byte[] convertDateTime(DateTime t )
        {
            Int64 l = t.ToFileTime();

            Byte b0, b1, b2, b3, b4, b5, b6, b7;

            // Each mask keeps one byte, and the shift moves that byte down into the low eight
            // bits, so b0 is the least significant byte and b7 the most significant.
            b0 = (byte)(l & 0x00000000000000FFL);
            b1 = (byte)((l & 0x000000000000FF00L) >> 8);
            b2 = (byte)((l & 0x0000000000FF0000L) >> 16);
            b3 = (byte)((l & 0x00000000FF000000L) >> 24);

            b4 = (byte)((l & 0x000000FF00000000L) >> 32);
            b5 = (byte)((l & 0x0000FF0000000000L) >> 40);
            b6 = (byte)((l & 0x00FF000000000000L) >> 48);
            // The top-byte mask 0xFF00000000000000 can only be written as an unsigned literal, so
            // l is reinterpreted as UInt64 for this step; after the byte cast the result is the
            // same top byte either way.
            b7 = (byte)(((UInt64)l & 0xFF00000000000000UL) >> 56);
            // The byte order is fixed by the shifts, so the layout is the same whatever the byte
            // order of the machine.
            return new Byte[] { b0, b1, b2, b3, b4, b5, b6, b7 };
        }

        /// <summary>
        /// FORM RECURRANCE FOR ASPOSE
        /// </summary>
        /// <param name="f_MapiCalendarObj"></param>
        /// <param name="p_AppointmentObj"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetReccurance(ref Aspose.Email.Mapi.MapiCalendar f_MapiCalendarObj, AppointmentItem p_AppointmentObj)
        {
            // Appointments without a recurrence object leave the calendar untouched. The calendar
            // is passed by ref, but the builders only set its Recurrence property and never
            // replace the reference itself.
            if (p_AppointmentObj.RecurrenceObject == null)
                return;


            // A pattern value outside the four cases falls through, so the calendar keeps whatever
            // Recurrence it already had.
            switch (p_AppointmentObj.RecurrenceObject.RecurrencePattern)
            {

                case RecType.RecDaily:
                    SetReccurance_Daily(ref f_MapiCalendarObj, p_AppointmentObj);
                    break;

                case RecType.RecWeekly:
                    SetReccurance_Weekly(ref f_MapiCalendarObj, p_AppointmentObj);
                    break;

                case RecType.RecMonthly:
                    SetReccurance_Monthly(ref f_MapiCalendarObj, p_AppointmentObj);
                    break;

                // Yearly rules are encoded further down as monthly patterns whose period is
                // counted in months.
                case RecType.RecYearly:
                    SetReccurance_Yearly(ref f_MapiCalendarObj, p_AppointmentObj);
                    break;
            }//DAILY,WEEKLY,MONTHLY,YEARLY
        }


        /// <summary>
        /// YEARLY RECURRANCE CLASS WILBE HADLED HERE
        /// </summary>
        /// <param name="f_MapiCalendarObj"></param>
        /// <param name="p_AppointmentObj"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetReccurance_Yearly(ref Aspose.Email.Mapi.MapiCalendar f_MapiCalendarObj, AppointmentItem p_AppointmentObj)
        {
            // Two pattern variables are declared and at most one is created, depending on the
            // subtype: a fixed day of the month, or a relative weekday position. The one that is
            // not null is chosen further down.
            Yearly ObjYearlyRec = p_AppointmentObj.RecurrenceObject.YearlyRecurrence;
            MapiCalendarMonthlyNthRecurrencePattern mapiCalenderYearlyNthRecPat = null;
            MapiCalendarMonthlyRecurrencePattern mapiCalenderYearlyRecPat = null;

            // YearlyDate uses a plain monthly pattern on a fixed day, because yearly rules here
            // are monthly rules that repeat every twelve months.
            if (ObjYearlyRec.RecSubType == RecSubType.YearlyDate)
            {
                mapiCalenderYearlyRecPat = new MapiCalendarMonthlyRecurrencePattern();
                mapiCalenderYearlyRecPat.PatternType = MapiCalendarRecurrencePatternType.Month;

                // Values that Convert can't turn into an unsigned integer, such as negative
                // numbers, throw. The catch swallows that, so Day keeps the value the new pattern
                // started with.
                try
                {
                    mapiCalenderYearlyRecPat.Day = Convert.ToUInt32(ObjYearlyRec.DayOfMonth); //Month Day
                }
                catch (Exception eX) { }


                // The end flags are tested in order, so NoEndDate wins when several are set. With
                // none set, EndType stays as the new pattern started.
                if (ObjYearlyRec.NoEndDate)
                    mapiCalenderYearlyRecPat.EndType = MapiCalendarRecurrenceEndType.NeverEnd;
                else if (ObjYearlyRec.EndAfter)
                {
                    mapiCalenderYearlyRecPat.EndType = MapiCalendarRecurrenceEndType.EndAfterNOccurrences;
                    // With EndAfter, the occurrence count alone ends the series, so no end date is
                    // set in this branch.
                    mapiCalenderYearlyRecPat.OccurrenceCount = (uint)ObjYearlyRec.Occurrence;
                }
                else if (ObjYearlyRec.EndBy)
                {
                    mapiCalenderYearlyRecPat.EndType = MapiCalendarRecurrenceEndType.EndAfterDate;
                    // The end-by date is the appointment's own End value, the same value used for
                    // ClipEnd further down.
                    mapiCalenderYearlyRecPat.EndDate = p_AppointmentObj.End;
                }
                

                mapiCalenderYearlyRecPat.StartDate = p_AppointmentObj.Start;

                // Period counts months: an interval of 1 year gives 12, and an interval of 3 years
                // gives 3 * 12 = 36.
                if (ObjYearlyRec.Interval == 1)
                    mapiCalenderYearlyRecPat.Period = 12;
                else
                    mapiCalenderYearlyRecPat.Period = (uint)(ObjYearlyRec.Interval * 12);
            }
            else if (ObjYearlyRec.RecSubType == RecSubType.YearlyDay)
            {
                // YearlyDay is encoded as a MonthNth pattern, meaning a set of weekdays plus a
                // position such as First or Last, which SetYearlyRelativeValue fills in from the
                // yearly rule's enums.
                mapiCalenderYearlyNthRecPat = new MapiCalendarMonthlyNthRecurrencePattern();
                mapiCalenderYearlyNthRecPat.PatternType = MapiCalendarRecurrencePatternType.MonthNth;

                SetYearlyRelativeValue(ref mapiCalenderYearlyNthRecPat, ObjYearlyRec);

                // The end rule uses the same precedence as the date branch: NoEndDate, then
                // EndAfter, then EndBy.
                if (ObjYearlyRec.NoEndDate)
                    mapiCalenderYearlyNthRecPat.EndType = MapiCalendarRecurrenceEndType.NeverEnd;
                else if (ObjYearlyRec.EndAfter)
                {
                    mapiCalenderYearlyNthRecPat.EndType = MapiCalendarRecurrenceEndType.EndAfterNOccurrences;
                    mapiCalenderYearlyNthRecPat.OccurrenceCount = (uint)ObjYearlyRec.Occurrence;
                }
                else if (ObjYearlyRec.EndBy)
                {
                    mapiCalenderYearlyNthRecPat.EndType = MapiCalendarRecurrenceEndType.EndAfterDate;
                    mapiCalenderYearlyNthRecPat.EndDate = p_AppointmentObj.End;
                }



                mapiCalenderYearlyNthRecPat.StartDate = p_AppointmentObj.Start;

                // Same conversion from years to months as above; for example, an interval of 2
                // years becomes a period of 24.
                if (ObjYearlyRec.Interval == 1)
                    mapiCalenderYearlyNthRecPat.Period = 12;
                else
                    mapiCalenderYearlyNthRecPat.Period = (uint)(ObjYearlyRec.Interval * 12);
            }

            // The relative pattern is used when it was built; otherwise the fixed-date pattern is
            // assigned.
            MapiCalendarEventRecurrence rec = new MapiCalendarEventRecurrence();

            if (mapiCalenderYearlyNthRecPat != null)
                rec.RecurrencePattern = mapiCalenderYearlyNthRecPat;
            else
                rec.RecurrencePattern = mapiCalenderYearlyRecPat;
           
            // The clip range is the appointment's own start and end.
            rec.ClipEnd = p_AppointmentObj.End;
            rec.ClipStart = p_AppointmentObj.Start;
                        
            // Assigning Recurrence replaces any recurrence object the calendar held before this
            // call.
            f_MapiCalendarObj.Recurrence = rec;
        }

        /// <summary>
        /// YEAR IS CHECKED IS HANDLE HERE
        /// </summary>
        /// <param name="f_mapiCalenderYearlyNthRecPat"></param>
        /// <param name="f_objYearly"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetYearlyRelativeValue(ref MapiCalendarMonthlyNthRecurrencePattern f_mapiCalenderYearlyNthRecPat, Yearly f_objYearly)
        {
            // Maps the weekday choice onto the pattern's DayOfWeek flags. Day means all seven
            // days, Weekend means Sunday and Saturday, Weekday means Monday through Friday, and
            // each named value means that single day. A value outside these cases leaves DayOfWeek
            // as it was.
            WeekDays ObjWeekDays = f_objYearly.WeekDaysEnum;

            switch (ObjWeekDays)
            {
                case WeekDays.Day:
                    f_mapiCalenderYearlyNthRecPat.DayOfWeek = MapiCalendarDayOfWeek.Sunday | MapiCalendarDayOfWeek.Monday | MapiCalendarDayOfWeek.Tuesday | MapiCalendarDayOfWeek.Wednesday | MapiCalendarDayOfWeek.Thursday | MapiCalendarDayOfWeek.Friday | MapiCalendarDayOfWeek.Saturday;
                    break;

                case WeekDays.Weekend:
                    f_mapiCalenderYearlyNthRecPat.DayOfWeek = MapiCalendarDayOfWeek.Sunday | MapiCalendarDayOfWeek.Saturday;
                    break;

                case WeekDays.Weekday:
                    f_mapiCalenderYearlyNthRecPat.DayOfWeek = MapiCalendarDayOfWeek.Monday | MapiCalendarDayOfWeek.Tuesday | MapiCalendarDayOfWeek.Wednesday | MapiCalendarDayOfWeek.Thursday | MapiCalendarDayOfWeek.Friday;
                    break;

                case WeekDays.SundayFirst:
                    f_mapiCalenderYearlyNthRecPat.DayOfWeek = MapiCalendarDayOfWeek.Sunday;
                    break;

                case WeekDays.MondayFirst:
                    f_mapiCalenderYearlyNthRecPat.DayOfWeek = MapiCalendarDayOfWeek.Monday;
                    break;

                case WeekDays.WednesdayFirst:
                    f_mapiCalenderYearlyNthRecPat.DayOfWeek = MapiCalendarDayOfWeek.Wednesday;
                    break;

                case WeekDays.TuesdayFirst:
                    f_mapiCalenderYearlyNthRecPat.DayOfWeek = MapiCalendarDayOfWeek.Tuesday;
                    break;

                case WeekDays.ThursdayFirst:
                    f_mapiCalenderYearlyNthRecPat.DayOfWeek = MapiCalendarDayOfWeek.Thursday;
                    break;

                case WeekDays.FridayFirst:
                    f_mapiCalenderYearlyNthRecPat.DayOfWeek = MapiCalendarDayOfWeek.Friday;
                    break;

                case WeekDays.SaturdayFirst:
                    f_mapiCalenderYearlyNthRecPat.DayOfWeek = MapiCalendarDayOfWeek.Saturday;
                    break;
            }

            // The week ordinal maps directly onto the pattern's Position; an unmatched value
            // leaves Position unchanged.
            Weeks ObjWeeks = f_objYearly.WeekEnum;

            switch (ObjWeeks)
            {
                case Weeks.Last:
                    f_mapiCalenderYearlyNthRecPat.Position = Aspose.Email.Calendar.Recurrences.DayPosition.Last; //Day of month
                    break;
                
                case Weeks.First:
                    f_mapiCalenderYearlyNthRecPat.Position = Aspose.Email.Calendar.Recurrences.DayPosition.First;
                    break;

                case Weeks.Fourth:
                    f_mapiCalenderYearlyNthRecPat.Position = Aspose.Email.Calendar.Recurrences.DayPosition.Fourth;
                    break;

                case Weeks.Second:
                    f_mapiCalenderYearlyNthRecPat.Position = Aspose.Email.Calendar.Recurrences.DayPosition.Second;
                    break;

                case Weeks.Third:
                    f_mapiCalenderYearlyNthRecPat.Position = Aspose.Email.Calendar.Recurrences.DayPosition.Third;
                    break;
            } 
        }

        /// <summary>
        /// MONTHLY RECURRANCE WILL BE HANDLED HERE
        /// </summary>
        /// <param name="f_MapiCalendarObj"></param>
        /// <param name="p_AppointmentObj"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetReccurance_Monthly(ref Aspose.Email.Mapi.MapiCalendar f_MapiCalendarObj, AppointmentItem p_AppointmentObj)
        {

            // Mirrors the yearly builder, except that Interval is used as the period in months as
            // it stands, with no multiplication by 12.
            Monthly ObjMonthlyRec = p_AppointmentObj.RecurrenceObject.MonthlyRecurrence;
            MapiCalendarMonthlyNthRecurrencePattern mapiCalenderMonthlyNthRecPat = null;
            MapiCalendarMonthlyRecurrencePattern mapiCalenderMonthlyRecPat = null;

            if (ObjMonthlyRec.RecSubType == RecSubType.MonthlyDate)
            {
                // Unlike the yearly branch, the pattern's creation also sits inside the try, so a
                // failed DayOfMonth conversion is swallowed after the pattern and its type have
                // already been set.
                try
                {
                    mapiCalenderMonthlyRecPat = new MapiCalendarMonthlyRecurrencePattern();

                    mapiCalenderMonthlyRecPat.PatternType = MapiCalendarRecurrencePatternType.Month;
                   
                    mapiCalenderMonthlyRecPat.Day = Convert.ToUInt32(ObjMonthlyRec.DayOfMonth); //Month Day
                }
                catch (Exception eX) { }

                if (ObjMonthlyRec.NoEndDate)
                    mapiCalenderMonthlyRecPat.EndType = MapiCalendarRecurrenceEndType.NeverEnd;
                else if (ObjMonthlyRec.EndAfter)
                {
                    mapiCalenderMonthlyRecPat.EndType = MapiCalendarRecurrenceEndType.EndAfterNOccurrences;
                    mapiCalenderMonthlyRecPat.OccurrenceCount = (uint)ObjMonthlyRec.Occurrence;
                }
                else if (ObjMonthlyRec.EndBy)
                {
                    mapiCalenderMonthlyRecPat.EndType = MapiCalendarRecurrenceEndType.EndAfterDate;
                    mapiCalenderMonthlyRecPat.EndDate = p_AppointmentObj.End;
                }



                mapiCalenderMonthlyRecPat.StartDate = p_AppointmentObj.Start;

                // An interval of 2 gives a pattern that repeats every second month.
                mapiCalenderMonthlyRecPat.Period = (uint)ObjMonthlyRec.Interval;
                
            }
            else if (ObjMonthlyRec.RecSubType == RecSubType.MonthlyDay)
            {
                mapiCalenderMonthlyNthRecPat = new MapiCalendarMonthlyNthRecurrencePattern();
                mapiCalenderMonthlyNthRecPat.PatternType = MapiCalendarRecurrencePatternType.MonthNth;


                // Here the weekday and position come from the Week_Day text rather than from
                // enums, and SetMonthlyRelativeValue parses that text.
                SetMonthlyRelativeValue(ref mapiCalenderMonthlyNthRecPat, ObjMonthlyRec);

                if (ObjMonthlyRec.NoEndDate)
                    mapiCalenderMonthlyNthRecPat.EndType = MapiCalendarRecurrenceEndType.NeverEnd;
                else if (ObjMonthlyRec.EndAfter)
                {
                    mapiCalenderMonthlyNthRecPat.EndType = MapiCalendarRecurrenceEndType.EndAfterNOccurrences;
                    mapiCalenderMonthlyNthRecPat.OccurrenceCount = (uint)ObjMonthlyRec.Occurrence;
                }
                else if (ObjMonthlyRec.EndBy)
                {
                    mapiCalenderMonthlyNthRecPat.EndType = MapiCalendarRecurrenceEndType.EndAfterDate;
                    mapiCalenderMonthlyNthRecPat.EndDate = p_AppointmentObj.End;
                }



                mapiCalenderMonthlyNthRecPat.StartDate = p_AppointmentObj.Start;

                mapiCalenderMonthlyNthRecPat.Period = (uint)ObjMonthlyRec.Interval;
            }

            MapiCalendarEventRecurrence rec = new MapiCalendarEventRecurrence();
            // As in the yearly builder, the relative pattern takes priority over the fixed-date
            // one.
            if (mapiCalenderMonthlyNthRecPat != null)
                rec.RecurrencePattern = mapiCalenderMonthlyNthRecPat;
            else
                rec.RecurrencePattern = mapiCalenderMonthlyRecPat;

            rec.ClipEnd = p_AppointmentObj.End;
            rec.ClipStart = p_AppointmentObj.Start;

            f_MapiCalendarObj.Recurrence = rec;

        }

        /// <summary>
        /// MONTHLY RECURRANCE VALUE HANDLED HERE
        /// </summary>
        /// <param name="f_mapiCalenderMonthlyRecPat"></param>
        /// <param name="f_objMonthlyRec"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetMonthlyRelativeValue(ref MapiCalendarMonthlyNthRecurrencePattern f_mapiCalenderMonthlyRecPat, Monthly f_objMonthlyRec)
        {
            // Each list entry holds the pieces of one week.day pair after it is split on the dot.
            List<String[]> ObjWeekDayList = new List<string[]>();

            // Removing spaces turns "1.5; 3.4" into "1.5;3.4". The part before each dot is a week
            // ordinal, and the part after it is a day digit from 0 (Sunday) to 6 (Saturday), as
            // the switches further down read them.
            String WeekDay = f_objMonthlyRec.Week_Day.Trim().Replace(" ", "");  // "1.5; 3.4; 5.1"

            if (!string.IsNullOrEmpty(WeekDay))
            {
                // Only text containing a dot is parsed. A value with no dot, such as "3", adds
                // nothing to the list, so the pattern is left unchanged.
                if (WeekDay.Contains(".") && WeekDay.Contains(";")) //multiple
                {
                    // A trailing semicolon gives an empty item, which splits into a single piece
                    // and is then skipped by the length check.
                    string[] strWeekArr = WeekDay.Split(';'); // array of strings containing weeks ["1.5","3.4","5.1]

                    foreach (string str in strWeekArr)
                    {
                        String[] Tempstr = str.Split('.'); // "1.5" split to 1 | 5
                        ObjWeekDayList.Add(Tempstr);
                    }
                }
                else if (WeekDay.Contains("."))
                {
                    String[] Tempstr = WeekDay.Split('.'); // "1.5" split to 1 | 5
                    ObjWeekDayList.Add(Tempstr);
                }

                
                // Worked example: "1.5;3.4;5.1" yields [1,5], [3,4] and [5,1]. Position becomes
                // First from the first pair, and DayOfWeek collects Friday, Thursday and Monday.
                foreach (String[] OBject in ObjWeekDayList)
                {
                    String strWeek = String.Empty, strDay = String.Empty;

                    // Only exact week.day pairs are used; an item like "1.5.2" splits into three
                    // pieces and is ignored.
                    if (OBject.Length == 2)
                    {
                        strWeek = OBject[0];
                        strDay = OBject[1];
                    }

                    if (!String.IsNullOrEmpty(strWeek))
                    {
                        try
                        {
                            // Position is set only while it still holds 0, so the first pair with
                            // a recognised week decides it and the weeks in later pairs are
                            // ignored.
                            if (f_mapiCalenderMonthlyRecPat.Position == 0)
                            {
                                switch (strWeek)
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

                                    // Week 5 is treated as the last occurrence of the weekday in
                                    // the month.
                                    case "5":
                                        f_mapiCalenderMonthlyRecPat.Position = Aspose.Email.Calendar.Recurrences.DayPosition.Last;
                                        break;
                                }
                            }
                        }
                        catch (Exception eX) { }
                    }

                    // Days are OR-ed into DayOfWeek, so every pair adds its weekday whichever pair
                    // set the position. Unknown digits add nothing.
                    if (!String.IsNullOrEmpty(strDay))
                    {
                        switch (strDay.Trim())
                        {
                            case "0":
                                f_mapiCalenderMonthlyRecPat.DayOfWeek = f_mapiCalenderMonthlyRecPat.DayOfWeek | MapiCalendarDayOfWeek.Sunday;
                                break;

                            case "1":
                                f_mapiCalenderMonthlyRecPat.DayOfWeek = f_mapiCalenderMonthlyRecPat.DayOfWeek | MapiCalendarDayOfWeek.Monday;
                                break;

                            case "2":
                                f_mapiCalenderMonthlyRecPat.DayOfWeek = f_mapiCalenderMonthlyRecPat.DayOfWeek | MapiCalendarDayOfWeek.Tuesday;
                                break;

                            case "3":
                                f_mapiCalenderMonthlyRecPat.DayOfWeek = f_mapiCalenderMonthlyRecPat.DayOfWeek | MapiCalendarDayOfWeek.Wednesday;
                                break;

                            case "4":
                                f_mapiCalenderMonthlyRecPat.DayOfWeek = f_mapiCalenderMonthlyRecPat.DayOfWeek | MapiCalendarDayOfWeek.Thursday;
                                break;

                            case "5":
                                f_mapiCalenderMonthlyRecPat.DayOfWeek = f_mapiCalenderMonthlyRecPat.DayOfWeek | MapiCalendarDayOfWeek.Friday;
                                break;

                            case "6":
                                f_mapiCalenderMonthlyRecPat.DayOfWeek = f_mapiCalenderMonthlyRecPat.DayOfWeek | MapiCalendarDayOfWeek.Saturday;
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// WEEKLY RECURRANCE WILL BE HANDLED HERE
        /// </summary>
        /// <param name="f_MapiCalendarObj"></param>
        /// <param name="p_AppointmentObj"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetReccurance_Weekly(ref Aspose.Email.Mapi.MapiCalendar f_MapiCalendarObj, AppointmentItem p_AppointmentObj)
        {
            
            // Weekly rules use a single Week pattern whose period is the interval in weeks and
            // whose days come from the WeekDays text.
            Weekly ObjWeeklyRec = p_AppointmentObj.RecurrenceObject.WeeklyRecurrence;
            MapiCalendarWeeklyRecurrencePattern mapiCalenderWeeklyRecPat = new MapiCalendarWeeklyRecurrencePattern();
            mapiCalenderWeeklyRecPat.PatternType = MapiCalendarRecurrencePatternType.Week;

            // The end rule follows the same precedence as the other builders: NoEndDate, then
            // EndAfter, then EndBy.
            if (ObjWeeklyRec.NoEndDate)
                mapiCalenderWeeklyRecPat.EndType = MapiCalendarRecurrenceEndType.NeverEnd;
            else if (ObjWeeklyRec.EndAfter)
            {
                mapiCalenderWeeklyRecPat.EndType = MapiCalendarRecurrenceEndType.EndAfterNOccurrences;
                mapiCalenderWeeklyRecPat.OccurrenceCount = (uint)ObjWeeklyRec.Occurrence;
            }
            else if (ObjWeeklyRec.EndBy)
            {
                mapiCalenderWeeklyRecPat.EndType = MapiCalendarRecurrenceEndType.EndAfterDate;
                mapiCalenderWeeklyRecPat.EndDate = p_AppointmentObj.End;
            }

            mapiCalenderWeeklyRecPat.StartDate = p_AppointmentObj.Start;
            mapiCalenderWeeklyRecPat.Period = (uint)ObjWeeklyRec.Interval; //Recur every no. of week
            // DayOfWeek is filled last, from the day digits in WeekDays.
            GetMultipleWeekDetails(ObjWeeklyRec, ref mapiCalenderWeeklyRecPat);

            // The pattern is wrapped and clipped to the appointment's start and end, as in the
            // monthly and yearly builders.
            MapiCalendarEventRecurrence rec = new MapiCalendarEventRecurrence();
            rec.RecurrencePattern = mapiCalenderWeeklyRecPat;
            rec.ClipEnd = p_AppointmentObj.End;
            rec.ClipStart = p_AppointmentObj.Start;

            f_MapiCalendarObj.Recurrence = rec;
        }

        /// <summary>
        /// GET THE ARRAY OF WEEKDAYS TO BE REALIZED
        /// </summary>
        /// <param name="f_objWeeklyRec"></param>
        /// <param name="f_mapiCalenderWeeklyRecPat"></param>
        [MethodImpl(MethodImplOptions.NoInlining)] 
        private void GetMultipleWeekDetails(Weekly f_objWeeklyRec, ref MapiCalendarWeeklyRecurrencePattern f_mapiCalenderWeeklyRecPat)
        {
            // A null or empty WeekDays leaves DayOfWeek untouched. Digits 0 to 6 stand for Sunday
            // through Saturday.
            if (!string.IsNullOrEmpty(f_objWeeklyRec.WeekDays))
            {
                // With semicolons present, each day is OR-ed into the flags, so "1;3;5" gives
                // Monday, Wednesday and Friday. Blank items and unknown digits are skipped.
                if (f_objWeeklyRec.WeekDays.Contains(";"))
                {
                    String[] WeekDayList = f_objWeeklyRec.WeekDays.Split(';');

                    foreach (String WeekDay in WeekDayList)
                    {
                        if(!String.IsNullOrEmpty(WeekDay.Trim()))
                        switch (WeekDay.Trim())
                        {
                            case "0":
                                f_mapiCalenderWeeklyRecPat.DayOfWeek = f_mapiCalenderWeeklyRecPat.DayOfWeek | MapiCalendarDayOfWeek.Sunday;
                                break;

                            case "1":
                                f_mapiCalenderWeeklyRecPat.DayOfWeek = f_mapiCalenderWeeklyRecPat.DayOfWeek | MapiCalendarDayOfWeek.Monday;
                                break;

                            case "2":
                                f_mapiCalenderWeeklyRecPat.DayOfWeek = f_mapiCalenderWeeklyRecPat.DayOfWeek | MapiCalendarDayOfWeek.Tuesday;
                                break;

                            case "3":
                                f_mapiCalenderWeeklyRecPat.DayOfWeek = f_mapiCalenderWeeklyRecPat.DayOfWeek | MapiCalendarDayOfWeek.Wednesday;
                                break;

                            case "4":
                                f_mapiCalenderWeeklyRecPat.DayOfWeek = f_mapiCalenderWeeklyRecPat.DayOfWeek | MapiCalendarDayOfWeek.Thursday;
                                break;

                            case "5":
                                f_mapiCalenderWeeklyRecPat.DayOfWeek = f_mapiCalenderWeeklyRecPat.DayOfWeek | MapiCalendarDayOfWeek.Friday;
                                break;

                            case "6":
                                f_mapiCalenderWeeklyRecPat.DayOfWeek = f_mapiCalenderWeeklyRecPat.DayOfWeek | MapiCalendarDayOfWeek.Saturday;
                                break;
                        }
                    }
                }
                else
                {
                    // A single day assigns DayOfWeek outright instead of OR-ing it in, which
                    // replaces any flags already present; for example, "4" gives Thursday alone.
                    if (!String.IsNullOrEmpty(f_objWeeklyRec.WeekDays.Trim()))
                        switch (f_objWeeklyRec.WeekDays.Trim())
                        {
                            case "0":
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
