/*
 * Converts a source appointment's daily recurrence settings into an Aspose MAPI calendar
 * recurrence and attaches it to the calendar object passed by reference. The pattern is built in
 * three steps: which days repeat, how the series ends, then the start date and period. It is then
 * wrapped in an event recurrence whose clip range is set from the appointment. Only the calendar's
 * Recurrence property is assigned; the reference itself is not replaced.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using TORTEZA.Writer;
using TORTEZA.MessagingHelper;
using Logger;
using messaging = TORTEZA.SysMessagingItems;

using Aspose.Email;
using Aspose.Email.Mapi;

namespace PSTWriter
{
    partial class ASPOSEWriter : PSTWriter
    {
        private void SetReccurance_Daily(ref MapiCalendar f_MapiCalendarObj,messaging.AppointmentItem p_AppointmentObj)
        {
            messaging.Daily objDaily = p_AppointmentObj.RecurrenceObject.DailyRecurrence;
            MapiCalendarDailyRecurrencePattern objDailyPattern = new MapiCalendarDailyRecurrencePattern();
            objDailyPattern.PatternType = MapiCalendarRecurrencePatternType.Day;
            // An every-weekday series cannot be expressed as a plain day pattern, so it becomes a
            // weekly pattern over Monday to Friday.
            if (objDaily.EveryWeekDay)
            {
                objDailyPattern.PatternType = MapiCalendarRecurrencePatternType.Week;
                objDailyPattern.DayOfWeek = MapiCalendarDayOfWeek.Monday | MapiCalendarDayOfWeek.Tuesday | MapiCalendarDayOfWeek.Wednesday | MapiCalendarDayOfWeek.Thursday | MapiCalendarDayOfWeek.Friday;
            }
            else
            {
                // Otherwise the day pattern carries the single weekday of the recurrence start
                // date; each of the seven System.DayOfWeek values maps to the MAPI flag of the
                // same name.
                switch (p_AppointmentObj.RecurrenceObject.RecurrenceStartDate.DayOfWeek)
                {
                    case System.DayOfWeek.Friday:
                        objDailyPattern.DayOfWeek = MapiCalendarDayOfWeek.Friday;
                        break;
                    case System.DayOfWeek.Monday:
                        objDailyPattern.DayOfWeek = MapiCalendarDayOfWeek.Monday;
                        break;
                    case System.DayOfWeek.Saturday:
                        objDailyPattern.DayOfWeek = MapiCalendarDayOfWeek.Saturday;
                        break;
                    case System.DayOfWeek.Sunday:
                        objDailyPattern.DayOfWeek = MapiCalendarDayOfWeek.Sunday;
                        break;
                    case System.DayOfWeek.Thursday:
                        objDailyPattern.DayOfWeek = MapiCalendarDayOfWeek.Thursday;
                        break;
                    case System.DayOfWeek.Tuesday:
                        objDailyPattern.DayOfWeek = MapiCalendarDayOfWeek.Tuesday;
                        break;
                    case System.DayOfWeek.Wednesday:
                        objDailyPattern.DayOfWeek = MapiCalendarDayOfWeek.Wednesday;
                        break;
                }
            }

            // NoEndDate is checked first, so it wins if EndAfter is also set; when neither is set
            // the series ends on a date.
            if (objDaily.NoEndDate)
            {
                objDailyPattern.EndType = MapiCalendarRecurrenceEndType.NeverEnd;
            }
            else
            if (objDaily.EndAfter)
            {
                objDailyPattern.EndType = MapiCalendarRecurrenceEndType.EndAfterNOccurrences;
                objDailyPattern.OccurrenceCount = (uint)objDaily.Occurrence;
            }
            else
            {
                objDailyPattern.EndType = MapiCalendarRecurrenceEndType.EndAfterDate;
                // The end date is the recurrence's own end date, not the appointment's End.
                objDailyPattern.EndDate = p_AppointmentObj.RecurrenceObject.RecurrenceEndDate;
            }
            
            // The start comes from the appointment's Start, while the weekday chosen above came
            // from RecurrenceStartDate.
            objDailyPattern.StartDate = p_AppointmentObj.Start;
            // A zero interval becomes a period of 1, so the pattern never has period 0; an
            // interval of 3 gives every 3 days, or every 3 weeks for the weekday form.
            if (objDaily.Interval == 0)
            {
                objDailyPattern.Period = 1;
            }
            else
                objDailyPattern.Period = (uint)objDaily.Interval;
            MapiCalendarEventRecurrence objRecurrence = new MapiCalendarEventRecurrence();
            objRecurrence.RecurrencePattern = objDailyPattern;
            // The clip range uses the same start and end dates as the pattern.
            objRecurrence.ClipEnd = p_AppointmentObj.RecurrenceObject.RecurrenceEndDate;
            objRecurrence.ClipStart = p_AppointmentObj.Start;
            f_MapiCalendarObj.Recurrence = objRecurrence;
           
        }
    }
}
