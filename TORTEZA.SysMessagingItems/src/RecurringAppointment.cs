using System;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// How an appointment or task repeats: the pattern's kind, its span, and the details of the
    /// one pattern that RecurrencePattern names.
    /// </summary>
    [Serializable]
    public class RecurringAppointment
    {
        public RecType RecurrencePattern;
        public DateTime RecurrenceStartDate;
        public DateTime RecurrenceEndDate;
        public Daily DailyRecurrence;
        public Weekly WeeklyRecurrence;
        public Monthly MonthlyRecurrence;
        public Yearly YearlyRecurrence;
    }

    [Serializable]
    public class Daily
    {
        public int Interval;
        /// <summary>Every weekday rather than every Interval days.</summary>
        public bool EveryWeekDay;
        public bool NoEndDate;
        public bool EndAfter;
        public int Occurrence;
    }

    [Serializable]
    public class Weekly
    {
        public int Interval;
        /// <summary>The days the pattern falls on.</summary>
        public string WeekDays;
        public bool NoEndDate;
        public bool EndAfter;
        public bool EndBy;
        public int Occurrence;
    }

    [Serializable]
    public class Monthly
    {
        public RecSubType RecSubType;
        public int Interval;
        public int DayOfMonth;
        public int Week;
        public string Week_Day;
        public int WeekDaysInNumber;
        public bool NoEndDate;
        public bool EndAfter;
        public bool EndBy;
        public int Occurrence;
    }

    [Serializable]
    public class Yearly
    {
        public RecSubType RecSubType;
        public int Interval;
        public int DayOfMonth;
        public int WeekDaysInNumber;
        public Weeks WeekEnum;
        public WeekDays WeekDaysEnum;
        public bool NoEndDate;
        public bool EndAfter;
        public bool EndBy;
        public int Occurrence;
    }
}
