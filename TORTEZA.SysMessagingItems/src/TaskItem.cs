/*
 * A serializable record of one task, kept as public fields with no logic and named by Task_ID.
 * Progress, work and reminder values are stored as given. When the task repeats, RecurrenceType
 * and ObjectRecurrence together describe the pattern.
 */
using System;
using System.Collections;

namespace TORTEZA.SysMessagingItems
{
    [Serializable]
    public class TaskItem : GenericMessageItem
    {
        public TaskID Task_ID;

        public string Subject;
        public string Body;
        public string HTMLBody;
        public string RTFBody;
        public string Categories;

        public string Owner;
        public string Delegator;
        public string To;
        public string CC;
        public string BCC;
        public string SenderName;
        public string SenderEmailAddress;
        public string SenderEmailType;

        /// <summary>
        /// These dates cannot be null, so an unset one is DateTime.MinValue rather than missing.
        /// </summary>
        public DateTime StartDate;
        public DateTime DueDate;
        public DateTime DateCompleted;
        public DateTime CreationTime;
        public DateTime SentOn;
        public int Size;

        /// <summary>
        /// Status, Complete and PercentComplete are independent fields, and nothing here derives
        /// one from another.
        /// </summary>
        public int Status;
        public bool Complete;
        public int PercentComplete;
        public int ActualWork;
        public int TotalWork;
        public int Importance;
        public int Priority;
        public int Ownership;
        public int TaskState;
        public int TaskHistory;
        public int TaskMode;

        public bool ReminderSet;
        public DateTime ReminderTime;
        public string ReminderSoundFile;

        /// <summary>0 daily, 1 weekly, 2 monthly, 3 yearly.</summary>
        public int RecurrenceType;
        /// <summary>
        /// This holds the recurrence details, and its RecurrencePattern names the pattern kind a
        /// second time. The two fields are assigned separately, and no code here keeps them in
        /// agreement with RecurrenceType.
        /// </summary>
        public RecurringAppointment ObjectRecurrence;

        /// <summary>The task's attachments, each an Attachment.</summary>
        public ArrayList Attachments;
    }
}
