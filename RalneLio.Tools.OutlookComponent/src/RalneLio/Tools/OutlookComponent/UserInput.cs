/*
 * Holds the program's fixed settings and builds the empty grid tables for each item view. Static
 * fields give file paths beside the running assembly and under the application-data folders, plus
 * XML tag and attribute name strings. GetDataTable picks a builder by view name, and each builder
 * returns a new DataTable. In that table every column carries a Hidden flag in ExtendedProperties,
 * and picture columns also carry an Image bitmap. The nested classes hold the column names that
 * the builders and filters such as [Select All] must match exactly. Builders log their own errors,
 * so a caller may get a table with only the columns added before a failure.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Logger;
using RalneLio.Tools.OutlookComponent.Properties;

namespace RalneLio.Tools.OutlookComponent
{
    static class UserInput
    {
        /// <summary>
        /// Used both as the logger's name and as the class label passed with every LogError call
        /// here.
        /// </summary>
        const string Class_Name = "UserInput";

       
        /// <summary>
        /// Example: with the assembly in C:\App this is C:\App\XML\Reader.xml. Location is read
        /// once, when the class is first used, and the path is joined with backslashes.
        /// </summary>
        internal static string ReaderXmlFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\XML\Reader.xml";
        /// <summary>
        /// Same folder rule as the reader path, pointing at XML\Writer.xml.
        /// </summary>
        internal static string WriterXmlFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\XML\Writer.xml";
        /// <summary>
        /// Also resolved in the XML folder beside the assembly, here to NamingConvention.xml.
        /// </summary>
        internal static string NamingConvXMLFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\XML\NamingConvention.xml";
        internal static string AttachmentIconXMLFIlePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\XML\Category.xml";

        /// <summary>
        /// Static field initializers run in the order they are written, so this field must stay
        /// above TempFolderPath and TempEmlPath. If it were moved below them, it would still be
        /// null when they are built, and the concatenation would silently drop the folder name.
        /// </summary>
        internal static string AppDirname = "CDTPL";

        /// <summary>
        /// Held as static fields, not constants, so callers read the current value at run time.
        /// </summary>
        internal static string ReaderXMLTagName = "Reader";
        internal static string WriterXMLTagName = "Writer";


        /// <summary>
        /// Directory of the running assembly. DSOFramerDllPath is built from it and so must be
        /// declared after it, for the same ordering reason as AppDirname.
        /// </summary>
        internal static string DynamicDllPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        /// <summary>
        /// Per-user roaming data folder followed by CDTPL\Temp. Only the path is built here;
        /// nothing here creates the folder.
        /// </summary>
        internal static string TempFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + AppDirname + "\\" + "Temp";
        /// <summary>
        /// Only paths are built for these Images files; nothing here checks that the files exist.
        /// </summary>
        internal static string NoPreviewAvailableFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\Images\NoPreviewAvailable.gif";
        internal static string PDFWaterMarkImage = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\Images\PDFWaterMarkImage.png";
        internal static string HomeImage = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\Images\StepImage.png";

        /// <summary>
        /// Example: with the assembly in C:\App this is C:\App\dsoframer.ocx.
        /// </summary>
        internal static string DSOFramerDllPath = DynamicDllPath + @"\" + "dsoframer.ocx";

        /// <summary>
        /// Unlike TempFolderPath, this uses CommonApplicationData, a folder shared by all users of
        /// the machine, and ends in CDTPL\DxlToMsg.
        /// </summary>
        internal static string TempEmlPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\" + AppDirname + @"\" + @"DxlToMsg";


        /// <summary>
        /// A fixed HTML fragment made of line breaks, a blue notice line and a link, held as one
        /// string.
        /// </summary>
        internal static string Demo_Limitaion_Text_HTML = "<br><br><Font Color = blue>Converted using PrinoVex DXL to MSG Converter -DEMO License</font> </br>"
                                                          + " <br> <a href = http://www.mailconverter.example/dxl-to-msg-converter/order-now.html > PrinoVex DXL To MSG Converter</a> <br>";

        /// <summary>
        /// Because the class has an explicit static constructor, every field initializer, this one
        /// included, has run before Init is called.
        /// </summary>
        private static ExceptionLogger LogObj = new ExceptionLogger(Class_Name);

        /// <summary>
        /// Runs once per program, before the first use of any UserInput member; its only step is to
        /// call Init.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static UserInput()
        {
            Init();
        }


        #region INTERNALMethods

        /// <summary>
        /// Returns a new table on each call, so a caller can fill or change it without affecting
        /// any other view's table. Keys are view class names, matched exactly with case. Any other
        /// name, null included, matches no case and leaves the result null without an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DataTable GetDataTable(string ViewName)
        {
            DataTable l_OutvlookColDt = null;

            try
            {
                switch (ViewName)
                {
                    case "MailsViewUserControl":
                        l_OutvlookColDt = MailsDataTable();
                        break;
                    case "CalendarsViewUserControl":
                        l_OutvlookColDt = CalendarsDataTable();
                        break;
                    case "ContactsViewUserControl":
                        l_OutvlookColDt = ContactsDataTable();
                        break;
                    case "NotesViewUserControl":
                        l_OutvlookColDt = NotesDataTable();
                        break;
                    case "TasksViewUserControl":
                        l_OutvlookColDt = TasksDataTable();
                        break;
                    case "JournalsViewUserControl":
                        l_OutvlookColDt = JournalDataTable();
                        break;
                }
            }
            catch (Exception excep)
            {
                LogObj.LogError(Class_Name, "GetColDataTables", excep);
            }
            // Null for an unknown view name; otherwise the builder's table, which may lack columns
            // if that builder failed part way.
            return l_OutvlookColDt;
        }

        #endregion

        #region PRIVATEMethods

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Init()
        {
        }

        /// <summary>
        /// create data taple for mails
        /// </summary>
        /// <returns>return datatable with columns for mails details</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static DataTable MailsDataTable()
        {
            // Builds eleven columns in this order: Select All, Icon, Image, From, Subject, To,
            // Sent, Received, Size(KB), Tag, Type, so their ordinals run from 0 to 10. Only Tag
            // and Type are hidden.
            DataTable m_DataTable = null;
            try
            {
                m_DataTable = new DataTable();
                // Boolean tick-box column. Every table here uses the same name, Select All, which
                // is the column the [Select All] = true filter in IsItemsSelected tests.
                DataColumn m_DataColumn = new DataColumn(UserInput.MailsDtColumns.Select_All, System.Type.GetType("System.Boolean"));
                // The Hidden flag is data only. DataTable itself ignores ExtendedProperties, so
                // whatever shows the table decides what the flag does.
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;


                // Picture column typed Bitmap. Its Image extended property stores the page bitmap
                // from the resources with the column itself, separate from any row value.
                m_DataColumn = new DataColumn(UserInput.MailsDtColumns.Icon, typeof(Bitmap));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataColumn.ExtendedProperties.Add("Image", Resources.page);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;


                // Same pattern as the Icon column, but with the attachment bitmap.
                m_DataColumn = new DataColumn(UserInput.MailsDtColumns.Image, typeof(Bitmap));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataColumn.ExtendedProperties.Add("Image", Resources.Attachment);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                m_DataColumn = new DataColumn(UserInput.MailsDtColumns.From, System.Type.GetType("System.String"));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                m_DataColumn = new DataColumn(UserInput.MailsDtColumns.Subject, System.Type.GetType("System.String"));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                m_DataColumn = new DataColumn(UserInput.MailsDtColumns.To, System.Type.GetType("System.String"));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                // Sent and Received are typed DateTime, so values are converted to dates when
                // stored and sorting follows time. The calendar, notes, tasks and journal tables
                // keep their dates as strings instead.
                m_DataColumn = new DataColumn(UserInput.MailsDtColumns.Sent, System.Type.GetType("System.DateTime"));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                m_DataColumn = new DataColumn(UserInput.MailsDtColumns.Received, System.Type.GetType("System.DateTime"));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                // Int32 column named Size(KB). The unit appears only in the name; nothing here
                // converts sizes.
                m_DataColumn = new DataColumn(UserInput.MailsDtColumns.Size, System.Type.GetType("System.Int32"));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                // Hidden column typed Object, so each row can store a value of any type here.
                m_DataColumn = new DataColumn(UserInput.MailsDtColumns.Tag, System.Type.GetType("System.Object"));
                m_DataColumn.ExtendedProperties.Add("Hidden", true);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;
                m_DataColumn = null;

                // Hidden string column named Type. GetAllFolderItemCount's filters, such as
                // Type='Mail', test a column of this name.
                m_DataColumn = new DataColumn(UserInput.MailsDtColumns.Type, System.Type.GetType("System.String"));
                m_DataColumn.ExtendedProperties.Add("Hidden", true);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

            }
            catch (Exception e_Exception)
            {
                // The error is logged and the table built so far is returned, missing every column
                // after the failing step.
                LogObj.LogError(Class_Name, "MailsDataTable", e_Exception);
            }

            return m_DataTable;
        }

        /// <summary>
        /// Create table for calendars
        /// </summary>
        /// <returns>return datatable with columns for calendars</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static DataTable CalendarsDataTable()
        {
            // Eleven columns: Select All, Icon, Image, Subject, Location, Start, End, Recurrence
            // Pattern, Categories, Tag, Type. Recurrence Pattern, Tag and Type are hidden.
            DataTable m_DataTable = null;
            try
            {
                m_DataTable = new DataTable();
                DataColumn m_DataColumn = new DataColumn(UserInput.CalendarDtColumns.Select_All, System.Type.GetType("System.Boolean"));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                m_DataColumn = new DataColumn(UserInput.CalendarDtColumns.Icon, typeof(Bitmap));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataColumn.ExtendedProperties.Add("Image", Resources.page);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                m_DataColumn = new DataColumn(UserInput.CalendarDtColumns.Image, typeof(Bitmap));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataColumn.ExtendedProperties.Add("Image", Resources.Attachment);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                m_DataColumn = new DataColumn(UserInput.CalendarDtColumns.Subject, System.Type.GetType("System.String"));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                m_DataColumn = new DataColumn(UserInput.CalendarDtColumns.Location, System.Type.GetType("System.String"));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                // Start and End are strings, so any sort on them compares text, not time.
                m_DataColumn = new DataColumn(UserInput.CalendarDtColumns.Start, System.Type.GetType("System.String"));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                m_DataColumn = new DataColumn(UserInput.CalendarDtColumns.End, System.Type.GetType("System.String"));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                m_DataColumn = new DataColumn(UserInput.CalendarDtColumns.Recurrence_Pattern, System.Type.GetType("System.String"));
                m_DataColumn.ExtendedProperties.Add("Hidden", true);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                // CalendarDtColumns.GroupBySubject holds the text Categories, so this column is
                // named Categories, not GroupBySubject.
                m_DataColumn = new DataColumn(UserInput.CalendarDtColumns.GroupBySubject, System.Type.GetType("System.String"));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                m_DataColumn = new DataColumn(UserInput.CalendarDtColumns.Tag, System.Type.GetType("System.Object"));
                m_DataColumn.ExtendedProperties.Add("Hidden", true);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;
                m_DataColumn = null;

                m_DataColumn = new DataColumn(UserInput.CalendarDtColumns.Type, System.Type.GetType("System.String"));
                m_DataColumn.ExtendedProperties.Add("Hidden", true);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;
            }
            catch (Exception e_Exception)
            {
                LogObj.LogError(Class_Name, "CalendarsdataTable", e_Exception);
            }

            return m_DataTable;
        }

        /// <summary>
        /// Create datatable to add contacts from outlook
        /// </summary>
        /// <returns>return data table with columns for contacts</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static DataTable ContactsDataTable()
        {
            // Fourteen columns. Only Select All, Icon, Image, Categories, Tag and Type take their
            // names from ContactDtColumns; the rest are literals written here, so renaming one has
            // no constant to follow.
            DataTable m_DataTable = null;
            try
            {
                m_DataTable = new DataTable();
                DataColumn m_DataColumn = new DataColumn(UserInput.ContactDtColumns.Select_All, System.Type.GetType("System.Boolean"));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                m_DataColumn = new DataColumn(UserInput.ContactDtColumns.Icon, typeof(Bitmap));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataColumn.ExtendedProperties.Add("Image", Resources.page);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                m_DataColumn = new DataColumn(UserInput.ContactDtColumns.Image, typeof(Bitmap));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataColumn.ExtendedProperties.Add("Image", Resources.Attachment);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                m_DataColumn = new DataColumn("Full Name", System.Type.GetType("System.String"));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                m_DataColumn = new DataColumn("Company", System.Type.GetType("System.String"));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                m_DataColumn = new DataColumn("File As", System.Type.GetType("System.String"));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                m_DataColumn = new DataColumn("Business Phone", System.Type.GetType("System.String"));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                m_DataColumn = new DataColumn("Business Fax", System.Type.GetType("System.String"));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                m_DataColumn = new DataColumn("Home Phone", System.Type.GetType("System.String"));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                m_DataColumn = new DataColumn("Mobile Phone", System.Type.GetType("System.String"));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                // Hidden Boolean column named Journal. Apart from Tag and Type, it is the only
                // hidden column in this table.
                m_DataColumn = new DataColumn("Journal", System.Type.GetType("System.Boolean"));
                m_DataColumn.ExtendedProperties.Add("Hidden", true);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                m_DataColumn = new DataColumn(UserInput.ContactDtColumns.Categories, System.Type.GetType("System.String"));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                m_DataColumn = new DataColumn(UserInput.ContactDtColumns.Tag, System.Type.GetType("System.Object"));
                m_DataColumn.ExtendedProperties.Add("Hidden", true);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;
                m_DataColumn = null;

                m_DataColumn = new DataColumn(UserInput.ContactDtColumns.Type, System.Type.GetType("System.String"));
                m_DataColumn.ExtendedProperties.Add("Hidden", true);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;
            }
            catch (Exception e_Exception)
            {
                LogObj.LogError(Class_Name, "ContactsDataTable", e_Exception);
            }

            return m_DataTable;
        }

        /// <summary>
        /// creates the data table for notes grid
        /// </summary>
        /// <returns>returns DataTable</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static DataTable NotesDataTable()
        {
            // Seven columns: Select All, Icon, Subject, Created, Categories, Tag, Type. There is
            // no Image column here, so Subject sits at ordinal 2 rather than 3 as in the other
            // tables.
            DataTable m_DataTable = null;
            try
            {
                m_DataTable = new DataTable();
                DataColumn m_DataColumn = new DataColumn(UserInput.NotesDtColumns.Select_All, System.Type.GetType("System.Boolean"));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                m_DataColumn = new DataColumn(UserInput.NotesDtColumns.Icon, typeof(Bitmap));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataColumn.ExtendedProperties.Add("Image", Resources.page);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                m_DataColumn = new DataColumn(UserInput.NotesDtColumns.Subject, System.Type.GetType("System.String"));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                // Created is stored as a string, like the calendar dates.
                m_DataColumn = new DataColumn(UserInput.NotesDtColumns.Created, System.Type.GetType("System.String"));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                m_DataColumn = new DataColumn(UserInput.NotesDtColumns.Categories, System.Type.GetType("System.String"));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                m_DataColumn = new DataColumn(UserInput.NotesDtColumns.Tag, System.Type.GetType("System.Object"));
                m_DataColumn.ExtendedProperties.Add("Hidden", true);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;
                m_DataColumn = null;

                m_DataColumn = new DataColumn(UserInput.NotesDtColumns.Type, System.Type.GetType("System.String"));
                m_DataColumn.ExtendedProperties.Add("Hidden", true);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;
            }
            catch (Exception e_Exception)
            {
                LogObj.LogError(Class_Name, "NotesDataTable", e_Exception);
            }

            return m_DataTable;
        }

        /// <summary>
        /// creates the data table for tasks grid
        /// </summary>
        /// <returns>returns DataTable</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static DataTable TasksDataTable()
        {
            // Eleven columns: Select All, Icon, Image, Task Subject, Status, Due Date, % Date,
            // Categories, In Folder, Tag, Type. % Date, In Folder, Tag and Type are hidden.
            DataTable m_DataTable = null;
            try
            {
                m_DataTable = new DataTable();
                DataColumn m_DataColumn = new DataColumn(UserInput.TasksDtColumns.Select_All, System.Type.GetType("System.Boolean"));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                m_DataColumn = new DataColumn(UserInput.TasksDtColumns.Icon, typeof(Bitmap));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataColumn.ExtendedProperties.Add("Image", Resources.page);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                m_DataColumn = new DataColumn(UserInput.TasksDtColumns.Image, typeof(Bitmap));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataColumn.ExtendedProperties.Add("Image", Resources.Attachment);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                m_DataColumn = new DataColumn(UserInput.TasksDtColumns.Task_Subject, System.Type.GetType("System.String"));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                m_DataColumn = new DataColumn(UserInput.TasksDtColumns.Status, System.Type.GetType("System.String"));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                m_DataColumn = new DataColumn(UserInput.TasksDtColumns.Due_Date, System.Type.GetType("System.String"));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                // The name % Date contains a space, so a filter expression must write it in
                // brackets, as [% Date].
                m_DataColumn = new DataColumn(UserInput.TasksDtColumns.Percent_Date, System.Type.GetType("System.String"));
                m_DataColumn.ExtendedProperties.Add("Hidden", true);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                m_DataColumn = new DataColumn(UserInput.TasksDtColumns.Categories, System.Type.GetType("System.String"));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                m_DataColumn = new DataColumn(UserInput.TasksDtColumns.In_Folder, System.Type.GetType("System.String"));
                m_DataColumn.ExtendedProperties.Add("Hidden", true);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                m_DataColumn = new DataColumn(UserInput.TasksDtColumns.Tag, System.Type.GetType("System.Object"));
                m_DataColumn.ExtendedProperties.Add("Hidden", true);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;
                m_DataColumn = null;

                m_DataColumn = new DataColumn(UserInput.TasksDtColumns.Type, System.Type.GetType("System.String"));
                m_DataColumn.ExtendedProperties.Add("Hidden", true);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;
            }
            catch (Exception e_Exception)
            {
                LogObj.LogError(Class_Name, "NotesDataTable", e_Exception);
            }

            return m_DataTable;
        }

        /// <summary>
        /// creates the data table for journal grid
        /// </summary>
        /// <returns>returns DataTable</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static DataTable JournalDataTable()
        {
            // Eleven columns: Select All, Icon, Image, Entry Type, Subject, Start, Duration,
            // Contact, Categories, Tag, Type. Entry Type, Contact, Categories, Tag and Type are
            // hidden, which leaves Subject, Start and Duration as the only visible text columns.
            DataTable m_DataTable = null;
            try
            {
                m_DataTable = new DataTable();
                DataColumn m_DataColumn = new DataColumn(UserInput.JournalsDtColumns.Select_All, System.Type.GetType("System.Boolean"));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                m_DataColumn = new DataColumn(UserInput.JournalsDtColumns.Icon, typeof(Bitmap));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataColumn.ExtendedProperties.Add("Image", Resources.page);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                m_DataColumn = new DataColumn(UserInput.JournalsDtColumns.Image, typeof(Bitmap));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataColumn.ExtendedProperties.Add("Image", Resources.Attachment);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                m_DataColumn = new DataColumn(UserInput.JournalsDtColumns.Entry_Type, System.Type.GetType("System.String"));
                m_DataColumn.ExtendedProperties.Add("Hidden", true);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                m_DataColumn = new DataColumn(UserInput.JournalsDtColumns.Subject, System.Type.GetType("System.String"));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                m_DataColumn = new DataColumn(UserInput.JournalsDtColumns.Start, System.Type.GetType("System.String"));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                // Duration is held as a string, so no arithmetic is done on it here.
                m_DataColumn = new DataColumn(UserInput.JournalsDtColumns.Duration, System.Type.GetType("System.String"));
                m_DataColumn.ExtendedProperties.Add("Hidden", false);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                m_DataColumn = new DataColumn(UserInput.JournalsDtColumns.Contact, System.Type.GetType("System.String"));
                m_DataColumn.ExtendedProperties.Add("Hidden", true);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                m_DataColumn = new DataColumn(UserInput.JournalsDtColumns.Categories, System.Type.GetType("System.String"));
                m_DataColumn.ExtendedProperties.Add("Hidden", true);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;

                m_DataColumn = new DataColumn(UserInput.JournalsDtColumns.Tag, System.Type.GetType("System.Object"));
                m_DataColumn.ExtendedProperties.Add("Hidden", true);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;
                m_DataColumn = null;

                m_DataColumn = new DataColumn(UserInput.JournalsDtColumns.Type, System.Type.GetType("System.String"));
                m_DataColumn.ExtendedProperties.Add("Hidden", true);
                m_DataTable.Columns.Add(m_DataColumn);
                m_DataColumn = null;
            }
            catch (Exception e_Exception)
            {
                LogObj.LogError(Class_Name, "JournalDataTable", e_Exception);
            }

            return m_DataTable;
        }

        #endregion

        #region INTERNALCLASS

        /// <summary>
        /// Five name strings held in static fields rather than constants. Unlike the const column
        /// names below, any code in the assembly can reassign them at run time.
        /// </summary>
        internal static class RdrWriXMlAttributes
        {
            internal static string Name = "Name";
            internal static string Extensions = "Extensions";
            internal static string Dll = "Dll";
            internal static string ClassName = "ClassName";
            internal static string Version = "Version";
        }

        /// <summary>
        /// Column names for CalendarsDataTable. As constants, their values are copied into each
        /// caller when compiled, and every lookup or filter on a column must use the same text.
        /// </summary>
        internal static class CalendarDtColumns
        {
            internal const string Select_All = "Select All";
            internal const string Icon = "Icon";
            internal const string Image = "Image";
            internal const string Subject = "Subject";
            internal const string Location = "Location";
            internal const string Start = "Start";
            internal const string End = "End";
            internal const string Recurrence_Pattern = "Recurrence Pattern";
            internal const string GroupBySubject = "Categories";
            internal const string Tag = "Tag";
            internal const string Type = "Type";
        }

        /// <summary>
        /// Supplies ContactsDataTable with its shared column names. Its values are the same texts
        /// as CalendarDtColumns, while the contact-specific columns are literals in the builder.
        /// </summary>
        internal static class ContactDtColumns
        {
            internal const string Select_All = "Select All";
            internal const string Icon = "Icon";
            internal const string Image = "Image";
            internal const string Subject = "Subject";
            internal const string Location = "Location";
            internal const string Start = "Start";
            internal const string End = "End";
            internal const string Recurrence_Pattern = "Recurrence Pattern";
            internal const string Categories = "Categories";
            internal const string Tag = "Tag";
            internal const string Type = "Type";
        }

        /// <summary>
        /// Column names for JournalDataTable, one per column, declared in the same order that the
        /// builder adds them.
        /// </summary>
        internal static class JournalsDtColumns
        {
            internal const string Select_All = "Select All";
            internal const string Icon = "Icon";
            internal const string Image = "Image";
            internal const string Entry_Type = "Entry Type";
            internal const string Subject = "Subject";
            internal const string Start = "Start";
            internal const string Duration = "Duration";
            internal const string Contact = "Contact";
            internal const string Categories = "Categories";
            internal const string Tag = "Tag";
            internal const string Type = "Type";

        }

        /// <summary>
        /// Column names for MailsDataTable. Size's text is Size(KB), which a filter expression must
        /// bracket because of the parentheses. GroupBySubject here keeps its own name, unlike the
        /// calendar constant.
        /// </summary>
        internal static class MailsDtColumns
        {
            internal const string Select_All = "Select All";
            internal const string Icon = "Icon";
            internal const string Image = "Image";
            internal const string From = "From";
            internal const string Subject = "Subject";
            internal const string To = "To";
            internal const string Sent = "Sent";
            internal const string Received = "Received";
            internal const string Size = "Size(KB)";
            internal const string GroupBySubject = "GroupBySubject";
            internal const string Tag = "Tag";
            internal const string Type = "Type";

        }

        /// <summary>
        /// Column names for NotesDataTable; like that table, it has no Image entry.
        /// </summary>
        internal static class NotesDtColumns
        {
            internal const string Select_All = "Select All";
            internal const string Icon = "Icon";
            internal const string Subject = "Subject";
            internal const string Created = "Created";
            internal const string Categories = "Categories";
            internal const string Tag = "Tag";
            internal const string Type = "Type";

        }

        /// <summary>
        /// Column names for TasksDataTable, declared in the same order that the builder adds them.
        /// </summary>
        internal static class TasksDtColumns
        {
            internal const string Select_All = "Select All";
            internal const string Icon = "Icon";
            internal const string Image = "Image";
            internal const string Task_Subject = "Task Subject";
            internal const string Status = "Status";
            internal const string Due_Date = "Due Date";
            internal const string Percent_Date = "% Date";
            internal const string Categories = "Categories";
            internal const string In_Folder = "In Folder";
            internal const string Tag = "Tag";
            internal const string Type = "Type";

        }

        #endregion
    }
}
