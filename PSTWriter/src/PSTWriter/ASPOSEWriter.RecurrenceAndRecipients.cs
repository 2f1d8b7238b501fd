/*
 * Converts recurrence settings and semicolon-separated recipient strings from source appointment
 * and task items into Aspose.Email structures. The appointment recurrence helpers read the item's
 * recurrence object, build a daily, weekly or monthly pattern, and assign it to the appointment
 * passed by reference. The task helper instead fills fields on a weekly pattern the caller already
 * created. The recipient helpers split a string on ";" and add each piece to a target. Three of
 * them create the target collection when the reference is null, so callers can reuse one list
 * across recipient types. Exceptions in the recurrence helpers are swallowed, while the recipient
 * helpers log outer failures through m_objLogFile.
 */
namespace PSTWriter
{
    using Aspose.Email;
    using Aspose.Email.Calendar;
    using Aspose.Email.Calendar.Recurrences;
    using Aspose.Email.Mapi;
    using TORTEZA.SysMessagingItems;
    using Logger;
    using System;
    using System.Windows.Forms;

    internal partial class ASPOSEWriter : PSTWriter
    {
        /// <summary>
        /// Builds a monthly pattern from MonthlyRecurrence and the series end date. The pattern is
        /// assigned to p_objAppointment only as the last step inside the try, so any exception
        /// earlier leaves the appointment's existing Recurrence untouched.
        /// </summary>
        private static void AssignMonthlyRec(AppointmentItem p_AppointmentObj, ref Appointment p_objAppointment)
        {
            try
            {
                TORTEZA.SysMessagingItems.Monthly pMonthly = p_AppointmentObj.RecurrenceObject.MonthlyRecurrence;
                MonthlyRecurrencePattern monthlyPattern;
                // StartDay is found by parsing the start date's weekday name into CalendarDay, so
                // a Wednesday start gives "Wednesday" and then CalendarDay.Wednesday. StartOffset
                // takes the raw Week number, which the switch below also maps to a named position.
                monthlyPattern = new MonthlyRecurrencePattern()
                {
                    EndDate = p_AppointmentObj.RecurrenceObject.RecurrenceEndDate,
                    Interval = pMonthly.Interval,
                    Occurs = pMonthly.Occurrence,
                    StartDay = (CalendarDay)Enum.Parse(typeof(CalendarDay), p_AppointmentObj.RecurrenceObject.RecurrenceStartDate.DayOfWeek.ToString()),
                    StartOffset = pMonthly.Week
                };
                // Week is the weekday's position in the month: 1 to 4 the first to fourth, 5 the
                // last. Any other value sets the position to None.
                switch (pMonthly.Week)
                {
                    case 1:
                        monthlyPattern.StartPosition = DayPosition.First;
                        break;

                    case 2:
                        monthlyPattern.StartPosition = DayPosition.Second;
                        break;

                    case 3:
                        monthlyPattern.StartPosition = DayPosition.Third;
                        break;

                    case 4:
                        monthlyPattern.StartPosition = DayPosition.Fourth;
                        break;

                    case 5:
                        monthlyPattern.StartPosition = DayPosition.Last;
                        break;

                    default:
                        monthlyPattern.StartPosition = DayPosition.None;
                        break;
                }
                // WeekDaysInNumber is cast straight to CalendarDay with no name lookup, so its
                // meaning follows CalendarDay's numeric values rather than System.DayOfWeek's.
                monthlyPattern.WeekStart = (CalendarDay)pMonthly.WeekDaysInNumber;
                p_objAppointment.Recurrence = monthlyPattern;
            }
            catch (Exception exception)
            {
            }
        }

        /// <summary>
        /// Builds a weekly pattern with the end date and interval passed to the constructor and the
        /// occurrence count set after. As in the monthly helper, assignment to the appointment
        /// happens last, so a failure leaves it unchanged.
        /// </summary>
        private static void AssignWeeklyRec(AppointmentItem p_AppointmentObj, ref Appointment p_objAppointment)
        {
            try
            {
                TORTEZA.SysMessagingItems.Weekly pWeekly = p_AppointmentObj.RecurrenceObject.WeeklyRecurrence;
                WeeklyRecurrencePattern monthlyPattern;
                monthlyPattern = new WeeklyRecurrencePattern(p_AppointmentObj.RecurrenceObject.RecurrenceEndDate, pWeekly.Interval)
                {
                    Occurs = pWeekly.Occurrence
                };
                // WeekDays is a comma-separated list of English day names, split without trimming.
                // "Monday,Friday" gives two matched days, but "Monday, Friday" leaves " Friday"
                // unmatched. Unmatched entries keep default(CalendarDay) in the array, because the
                // switch has no default branch.
                string[] strarrDays = pWeekly.WeekDays.Split(',');
                CalendarDay[] lstCalenArr = new CalendarDay[strarrDays.Length];
                for (int index = 0; index < strarrDays.Length; index++)
                {
                    switch (strarrDays[index])
                    {
                        case "Monday":
                            lstCalenArr[index] = CalendarDay.Monday;
                            break;

                        case "Tuesday":
                            lstCalenArr[index] = CalendarDay.Tuesday;
                            break;

                        case "Wednesday":
                            lstCalenArr[index] = CalendarDay.Wednesday;
                            break;

                        case "Thursday":
                            lstCalenArr[index] = CalendarDay.Thursday;
                            break;

                        case "Friday":
                            lstCalenArr[index] = CalendarDay.Friday;
                            break;

                        case "Saturday":
                            lstCalenArr[index] = CalendarDay.Saturday;
                            break;

                        case "Sunday":
                            lstCalenArr[index] = CalendarDay.Sunday;
                            break;
                    }
                }
                monthlyPattern.StartDays = lstCalenArr;
                // The week start comes from the series start date's weekday, matched by enum name
                // in the same way as the monthly StartDay.
                monthlyPattern.WeekStart = (CalendarDay)Enum.Parse(typeof(CalendarDay), p_AppointmentObj.RecurrenceObject.RecurrenceStartDate.DayOfWeek.ToString());
                p_objAppointment.Recurrence = monthlyPattern;
            }
            catch (Exception exception)
            {
            }
        }

        /// <summary>
        /// Fills a weekly pattern the caller supplies rather than creating one, and sets no
        /// individual days. Interval and Occurrence are cast from the source values to uint.
        /// WeekStartDay takes System.DayOfWeek directly, with no CalendarDay mapping. Exceptions
        /// are swallowed, so fields set before a failure stay set.
        /// </summary>
        private void AssignWeeklyRec_task(TaskItem p_TaskObj, ref MapiCalendarWeeklyRecurrencePattern f_objWeekly)
        {
            try
            {
                TORTEZA.SysMessagingItems.Weekly pWeekly = p_TaskObj.ObjectRecurrence.WeeklyRecurrence;
                f_objWeekly.EndDate = p_TaskObj.ObjectRecurrence.RecurrenceEndDate;
                f_objWeekly.Period = (uint)pWeekly.Interval;
                f_objWeekly.OccurrenceCount = (uint)pWeekly.Occurrence;
                f_objWeekly.WeekStartDay = p_TaskObj.ObjectRecurrence.RecurrenceStartDate.DayOfWeek;
            }
            catch (Exception exception)
            {
            }
        }

        /// <summary>
        /// Builds a daily pattern from the end date and interval. WeekStart is mapped by an
        /// explicit switch from System.DayOfWeek to CalendarDay rather than by parsing the name.
        /// </summary>
        private static void AssignDailyRec(AppointmentItem p_AppointmentObj, ref Appointment p_objAppointment)
        {
            try
            {
                TORTEZA.SysMessagingItems.Daily pDaily = p_AppointmentObj.RecurrenceObject.DailyRecurrence;
                DailyRecurrencePattern dailyPattern;
                dailyPattern = new DailyRecurrencePattern(p_AppointmentObj.RecurrenceObject.RecurrenceEndDate, pDaily.Interval)
                {
                    Occurs = pDaily.Occurrence
                };
                switch (p_AppointmentObj.RecurrenceObject.RecurrenceStartDate.DayOfWeek)
                {
                    case DayOfWeek.Sunday:
                        dailyPattern.WeekStart = CalendarDay.Sunday;
                        break;

                    case DayOfWeek.Monday:
                        dailyPattern.WeekStart = CalendarDay.Monday;
                        break;

                    case DayOfWeek.Tuesday:
                        dailyPattern.WeekStart = CalendarDay.Tuesday;
                        break;

                    case DayOfWeek.Wednesday:
                        dailyPattern.WeekStart = CalendarDay.Wednesday;
                        break;

                    case DayOfWeek.Thursday:
                        dailyPattern.WeekStart = CalendarDay.Thursday;
                        break;

                    case DayOfWeek.Friday:
                        dailyPattern.WeekStart = CalendarDay.Friday;
                        break;

                    case DayOfWeek.Saturday:
                        dailyPattern.WeekStart = CalendarDay.Saturday;
                        break;

                    // Reached only for a DayOfWeek value outside the seven defined days.
                    default:
                        dailyPattern.WeekStart = CalendarDay.None;
                        break;
                }
                p_objAppointment.Recurrence = dailyPattern;
            }
            catch (Exception exception)
            {
            }
        }

        /// <summary>
        /// Appends one MapiRecipient per ";"-separated piece to p_RecList, each with an empty
        /// display name and the given type. A null list is replaced with a new one, which the
        /// caller receives through ref.
        /// </summary>
        private void getRecipeintCollection(string p_Recipent, string p_RecName, MapiRecipientType p_RecipentType, ref MapiRecipientCollection p_RecList)
        {
            string[] separator = null;
            string[] strings2 = null;
            int length = 0;
            try
            {
                if (p_RecList == null)
                {
                    p_RecList = new MapiRecipientCollection();
                }
                separator = new string[] { ";" };
                // StringSplitOptions.None keeps empty pieces, so "a;;b" yields three entries and a
                // trailing ";" yields an extra empty one; each empty piece is added like any
                // other.
                strings2 = p_Recipent.Split(separator, StringSplitOptions.None);
                length = strings2.Length;
                for (int index = 0; index < length; index++)
                {
                    // Pieces containing the markers "Required", "required", "optional" or
                    // "resource" are skipped. The test is a case-sensitive substring match, so
                    // "Optional" or "Resource" would not be skipped.
                    if (strings2[index].Contains("Required") || strings2[index].Contains("optional") || strings2[index].Contains("resource") || strings2[index].Contains("required"))
                    {
                        continue;
                    }
                    p_RecList.Add(strings2[index] ?? "", "", p_RecipentType);
                }
            }
            catch (Exception exception)
            {
                // A null p_Recipent throws at Split and lands here before anything is added. If
                // Add fails partway through, entries added before it remain in the list.
                m_objLogFile.LogError("ASPOSEWriter", "getRecipeintCollection", exception);
            }
        }

        /// <summary>
        /// Parses each ";"-separated piece into a MailAddress and appends it, creating the
        /// collection when the reference is null. Only pieces containing "optional" are skipped,
        /// unlike the recipient-collection helper.
        /// </summary>
        private void getMailAddressCollection(string p_Recipent, string p_RecName, MapiRecipientType p_RecipentType, ref MailAddressCollection p_MailAddressList)
        {
            string[] separator = null;
            string[] strings2 = null;
            int length = 0;
            try
            {
                if (p_MailAddressList == null)
                {
                    p_MailAddressList = new MailAddressCollection();
                }
                separator = new string[] { ";" };
                strings2 = p_Recipent.Split(separator, StringSplitOptions.None);
                length = strings2.Length;
                for (int index = 0; index < length; index++)
                {
                    try
                    {
                        if (strings2[index].Contains("optional"))
                        {
                            continue;
                        }
                        // A piece whose MailAddress construction or Add throws is dropped by the
                        // inner catch without logging, so one bad entry does not stop the
                        // remaining ones.
                        p_MailAddressList.Add(new MailAddress(strings2[index]));
                    }
                    catch (Exception exception)
                    {
                    }
                }
            }
            catch (Exception exception2)
            {
                m_objLogFile.LogError("ASPOSEWriter", "getMailAddressCollection", exception2);
            }
        }

        /// <summary>
        /// Adds each ";"-separated piece to the attendees' AppointmentRecipients with an empty
        /// display name and the given type, creating the attendees object when null. Pieces
        /// containing "optional" are skipped, and per-piece failures are dropped silently while
        /// outer failures are logged.
        /// </summary>
        private void getCalendarAttendees(string p_Recipent, MapiRecipientType p_RecipentType, ref MapiCalendarAttendees pCalendrAttendees)
        {
            string[] separator = null;
            string[] strings2 = null;
            int length = 0;
            try
            {
                if (pCalendrAttendees == null)
                {
                    pCalendrAttendees = new MapiCalendarAttendees();
                }
                separator = new string[] { ";" };
                strings2 = p_Recipent.Split(separator, StringSplitOptions.None);
                length = strings2.Length;
                for (int index = 0; index < length; index++)
                {
                    try
                    {
                        if (strings2[index].Contains("optional"))
                        {
                            continue;
                        }
                        pCalendrAttendees.AppointmentRecipients.Add(strings2[index], "", p_RecipentType);
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError("ASPOSEWriter", "getCalendarAttendees", exception);
            }
        }

        /// <summary>
        /// Adds task attendees from a ";"-separated string. Unlike the other recipient helpers it
        /// creates nothing, so p_objTask and its Users.Attendees must already exist. If either is
        /// missing, the resulting exception for each piece is swallowed by the inner catch.
        /// </summary>
        private void AddTaskRecipeints(string p_Recipent, MapiRecipientType p_RecipentType, ref MapiTask p_objTask)
        {
            string[] separator = null;
            string[] strings2 = null;
            int length = 0;
            try
            {
                separator = new string[] { ";" };
                strings2 = p_Recipent.Split(separator, StringSplitOptions.None);
                length = strings2.Length;
                for (int index = 0; index < length; index++)
                {
                    try
                    {
                        // Only pieces containing "@" are added, and their display name is the text
                        // before the first '@'. For "x@y" the display name is "x". Empty pieces
                        // and markers without "@" are skipped.
                        if (strings2[index].Contains("@"))
                        {
                            p_objTask.Users.Attendees.Add(strings2[index], strings2[index].Substring(0, strings2[index].IndexOf('@')), p_RecipentType);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError("ASPOSEWriter", "AddTaskRecipeints", exception);
            }
        }
    }
}
