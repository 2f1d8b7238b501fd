/*
 * Defines the PST error codes, an abstract PST writer that raises export events and leaves folder
 * and item writing to subclasses, a factory that builds the concrete Aspose-based writer, and that
 * writer's conversion of a daily appointment recurrence into an Aspose MAPI calendar recurrence.
 * The factory picks a license file path, validates it, and then constructs an ASPOSEWriter with or
 * without a file password. Exceptions in the factory are logged rather than rethrown, so callers
 * receive null when construction fails.
 */
using System;
using System.IO;
using System.Reflection;
using Aspose.Email.Mime;
using Aspose.Email.Mapi;
using Aspose.Email.Tools.Search;

using TORTEZA.Exceptions;
using TORTEZA.Writer;
using TORTEZA.SysMessagingItems;
using c = TORTEZA.SysMessagingItems;
using TORTEZA.MailExaminerCommon;
using TORTEZA.Writer.SysWriterCommon;

using Logger;
using TORTEZA.MessagingHelper.EmailMessaging;

namespace TORTEZA.PSTWriter
{
    /// <summary>
    /// Error categories for the PST writer; because SessionNull is explicitly 1, the following
    /// members take 2 through 6, ending with ObjectNull = 6.
    /// </summary>
    enum PSTErrorCode
    {
        SessionNull = 1,
        DatabaseNull,
        DocumentNull,
        VersionNull,
        PathNull,
        ObjectNull
    }
}

namespace PSTWriter
{
    public abstract class PSTWriter : IWriter
    {
        public event ExportSuccess OnExportSuccess;
        public event ExportFailure OnExportFailure;
        public event ExportDriveFull OnExportDriveFull;
        public event ExportFileNameChanged onExportFileNameChanged;
        /// <summary>
        /// Each Raise method invokes its event only when it has at least one subscriber, since
        /// invoking a null delegate would throw NullReferenceException.
        /// </summary>
        public void RaiseOnExportSuccess(ItemInfo p_Info)
        {
            if (null != OnExportSuccess)
            {
                OnExportSuccess(p_Info);
            }
        }

        public void RaiseOnExportFailure(ItemInfo p_Info)
        {
            if (null != OnExportFailure)
            {
                OnExportFailure(p_Info);
            }
        }

        public void RaiseOnExportDriveFull()
        {
            if (null != OnExportDriveFull)
            {
                OnExportDriveFull();
            }
        }

        public void RaiseOnFileNameChanged(ExportFileInfo p_objEptFileInfo)
        {
            if (null != onExportFileNameChanged)
            {
                onExportFileNameChanged(p_objEptFileInfo);
            }
        }

        /// <summary>
        /// Backing field written by the DiskFullContinue setter.
        /// </summary>
        public bool m_blDiskFullContinue;

        public bool DiskFullContinue
        {
            get
            {
                return true;
            }
            set
            {
                m_blDiskFullContinue = value;
            }
        }
        /// <summary>
        /// Derived writers such as ASPOSEWriter supply the actual folder and item writing behind
        /// these abstract members.
        /// </summary>
        public abstract bool AddFolder(Folder p_objFolder);

        public abstract bool AddFolderItems(Folder p_objFolder, GenericMessageItem[] p_objItems);

        public abstract bool AddFolderItems(Folder p_objFolder, CreateParams[] p_objParams);

        public abstract bool AddItem(Folder p_objFolder, CreateParams p_objParams);
        
		public abstract Guid GetWriterID();

        public abstract void Release();
    }

    public class PSTWriterFactory : IWriterFactory
    {
        /// <summary>
        /// Static logger shared by every factory call and instance.
        /// </summary>
        public static ExceptionLogger m_objLogFile = new ExceptionLogger("PSTWriter");

        /// <summary>
        /// License validation failure is only logged and does not stop the writer from being built;
        /// null is returned only when constructing the writer throws.
        /// </summary>
        public override IWriter CreateInstance(CreateWriterParams p_objCreateParam)
        {
            const string strFunctionName = "CreateInstance";
            ASPOSEWriter objPSTWriter = null;
            IWriter objIWriter = null;
            try
            {
                string strFilePath = string.Empty;
                bool blIslicenseValid = false;

                // A null or empty Lic_FilePath falls back to a file in the directory of the
                // executing assembly.
                if (!String.IsNullOrEmpty(p_objCreateParam.Lic_FilePath))
                    strFilePath = p_objCreateParam.Lic_FilePath;
                else
                    strFilePath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\unis000.dat";
                FileProtection objDllProt = new FileProtection();
                try
                {
                    // If validation throws, the exception is logged and blIslicenseValid stays
                    // false, so the case is also logged as an invalid license below.
                    blIslicenseValid = objDllProt.IsValidAsposeLicense(strFilePath);
                }
                catch (Exception excp) { m_objLogFile.LogError(nameof(PSTWriterFactory), strFunctionName, " Exception :" + excp); }
                if (!blIslicenseValid)
                    m_objLogFile.LogError(nameof(PSTWriterFactory), strFunctionName + @"=== Export License file is not valid.", "");
                try
                {
                    // The size limit is recorded through the LogError channel before the writer is
                    // created.
                    m_objLogFile.LogError(nameof(PSTWriterFactory), strFunctionName, " Size limit :- " + p_objCreateParam.SizeLimit.ToString());
                    String filePassword = p_objCreateParam.filePassword;
                    // A null or empty password selects the constructor without a password;
                    // otherwise the password overload is used. Both calls pass false as the final
                    // argument.
                    if (string.IsNullOrEmpty(filePassword)) {
                        objPSTWriter = new ASPOSEWriter(p_objCreateParam.objMode, p_objCreateParam.p_strPath, p_objCreateParam.SizeLimit,false);
                    } else {
                        objPSTWriter = new ASPOSEWriter(p_objCreateParam.objMode, p_objCreateParam.p_strPath,
                            p_objCreateParam.SizeLimit, p_objCreateParam.filePassword, false);
                    }
                    if (null != objPSTWriter)
                        objIWriter = objPSTWriter;
                }
                catch (Exception excp) { m_objLogFile.LogError("PSTWriterFactory", strFunctionName, " Exception :" + excp); }
            }
            catch (Exception excp) { m_objLogFile.LogError("PSTWriterFactory", strFunctionName, " Exception :" + excp); }
            finally { p_objCreateParam = null; }
            return objIWriter;
        }
    }
    internal partial class ASPOSEWriter:PSTWriter
    {
        // Daily
        #region function SetReccurance_Daily 
        /// <summary>
        /// This function sets the daily recurrence properties of the Aspose calendar item
        /// </summary>
        /// <param name="f_MapiCalendarObj">MapiCalendar Object</param>
        /// <param name="p_AppointmentObj">AppointmentItem Object</param>
        private void SetReccurance_Daily(ref MapiCalendar f_MapiCalendarObj, AppointmentItem p_AppointmentObj)
        {
            // Daily settings read from the source appointment drive every choice of pattern, end
            // type and period below.
            Daily l_objDailyReccurance = p_AppointmentObj.RecurrenceObject.DailyRecurrence;
            MapiCalendarDailyRecurrencePattern objMapiCalDailyRecu =
                new MapiCalendarDailyRecurrencePattern();

            // Day is the default pattern and is kept unless the every-weekday option switches it.
            objMapiCalDailyRecu.PatternType = MapiCalendarRecurrencePatternType.Day;

            //Every week day
            if (l_objDailyReccurance.EveryWeekDay)
            {
                // An every-weekday rule is expressed as a weekly pattern whose day mask combines
                // Monday through Friday.
                objMapiCalDailyRecu.PatternType = MapiCalendarRecurrencePatternType.Week;
                objMapiCalDailyRecu.DayOfWeek = MapiCalendarDayOfWeek.Monday | MapiCalendarDayOfWeek.Tuesday |
                        MapiCalendarDayOfWeek.Wednesday | MapiCalendarDayOfWeek.Thursday | MapiCalendarDayOfWeek.Friday;
            }
            else
            {

                // For a plain daily rule, DayOfWeek is set to the single day on which the
                // recurrence starts; for example, a start date falling on a Wednesday gives
                // MapiCalendarDayOfWeek.Wednesday.
                switch (p_AppointmentObj.RecurrenceObject.RecurrenceStartDate.DayOfWeek)
                {
                    case System.DayOfWeek.Friday:
                        objMapiCalDailyRecu.DayOfWeek = MapiCalendarDayOfWeek.Friday;
                        break;
                    case System.DayOfWeek.Monday:
                        objMapiCalDailyRecu.DayOfWeek = MapiCalendarDayOfWeek.Monday;
                        break;
                    case System.DayOfWeek.Saturday:
                        objMapiCalDailyRecu.DayOfWeek = MapiCalendarDayOfWeek.Saturday;
                        break;
                    case System.DayOfWeek.Sunday:
                        objMapiCalDailyRecu.DayOfWeek = MapiCalendarDayOfWeek.Sunday;
                        break;
                    case System.DayOfWeek.Thursday:
                        objMapiCalDailyRecu.DayOfWeek = MapiCalendarDayOfWeek.Thursday;
                        break;
                    case System.DayOfWeek.Tuesday:
                        objMapiCalDailyRecu.DayOfWeek = MapiCalendarDayOfWeek.Tuesday;
                        break;
                    case System.DayOfWeek.Wednesday:
                        objMapiCalDailyRecu.DayOfWeek = MapiCalendarDayOfWeek.Wednesday;
                        break;
                }
            }
            
            // End conditions are checked in order: NoEndDate wins over EndAfter, and only when
            // neither is set does the rule end on a date.
            if (l_objDailyReccurance.NoEndDate)
            {
                objMapiCalDailyRecu.EndType = MapiCalendarRecurrenceEndType.NeverEnd;
            }
            else if (l_objDailyReccurance.EndAfter)
            {
                objMapiCalDailyRecu.EndType = MapiCalendarRecurrenceEndType.EndAfterNOccurrences;
                // The source occurrence count is cast to uint, as the MAPI property requires.
                objMapiCalDailyRecu.OccurrenceCount = (uint)l_objDailyReccurance.Occurrence;
            }
            else
            {
                objMapiCalDailyRecu.EndType = MapiCalendarRecurrenceEndType.EndAfterDate;
                // The end date comes from the appointment's End value, the same value later used
                // as ClipEnd.
                objMapiCalDailyRecu.EndDate = p_AppointmentObj.End;
            }

            objMapiCalDailyRecu.StartDate = p_AppointmentObj.Start;
            // An interval of 0 is treated as 1, meaning every day; any other value is used as is,
            // so an interval of 3 gives a period of 3 days.
            if (l_objDailyReccurance.Interval == 0)
                objMapiCalDailyRecu.Period = 1;
            else
                objMapiCalDailyRecu.Period = (uint)l_objDailyReccurance.Interval;
            MapiCalendarEventRecurrence l_objMapiCalendarEventRecurrence = new MapiCalendarEventRecurrence();
            l_objMapiCalendarEventRecurrence.RecurrencePattern = objMapiCalDailyRecu;
            // The clip range is bounded by the appointment's own start and end.
            l_objMapiCalendarEventRecurrence.ClipEnd = p_AppointmentObj.End;
            l_objMapiCalendarEventRecurrence.ClipStart = p_AppointmentObj.Start;

            // Because the calendar object is passed by ref, this assignment replaces the
            // recurrence on the caller's MapiCalendar.
            f_MapiCalendarObj.Recurrence = l_objMapiCalendarEventRecurrence;
        }
        #endregion
    }
}
