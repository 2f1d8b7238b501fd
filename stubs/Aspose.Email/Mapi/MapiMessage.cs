// Stand-in for Aspose.Email (a commercial library): MAPI message, property and attachment types that PSTWriter calls; items keep what is set on them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Aspose.Email.Mapi
{
    public enum BodyContentType
    {
        PlainText,
        Html,
        Rtf
    }

    public enum MapiRecipientType
    {
        MAPI_TO = 1,
        MAPI_CC = 2,
        MAPI_BCC = 3
    }

    [Flags]
    public enum MapiMessageFlags
    {
        MSGFLAG_READ = 0x1
    }

    public enum MapiPropertyType
    {
        PT_MV_UNICODE = 0x101F
    }

    public enum MapiSensitivity
    {
        None,
        Personal,
        Private,
        CompanyConfidential,
        Confidential
    }

    /// <summary>Property tags (id in the high word, type in the low word) as MAPI numbers them.</summary>
    public static class MapiPropertyTag
    {
        public const long PR_DEFERRED_DELIVERY_TIME = 0x000F0040;
        public const long PR_EXPIRY_TIME = 0x00150040;
        public const long PR_IMPORTANCE = 0x00170003;
        public const long PR_PRIORITY = 0x00260003;
        public const long PR_SENSITIVITY = 0x00360003;
        public const long PR_SUBJECT = 0x0037001F;
        public const long PR_CLIENT_SUBMIT_TIME = 0x00390040;
        public const long PR_RECEIVED_BY_NAME = 0x0040001F;
        public const long PR_MESSAGE_DELIVERY_TIME = 0x0E060040;
        public const long PR_HASATTACH = 0x0E1B000B;
        public const long PR_ENTRYID = 0x0FFF0102;
        public const long PR_IN_REPLY_TO_ID = 0x1042001F;
        public const long PR_FLAG_STATUS = 0x10900003;
        public const long PR_FLAG_ICON = 0x10950003;
        public const long PR_CREATION_TIME = 0x30070040;
        public const long PR_LAST_MODIFICATION_TIME = 0x30080040;
        public const long PR_LAST_ACCESS_TIME = 0x30090040;
        public const long PR_KEYWORD = 0x3A0B001E;
        public const long PR_KEYWORD_W = 0x3A0B001F;
        public const long PR_COMPANY_NAME = 0x3A16001F;
        public const long PR_CONTACT_EMAIL_ADDRESSES = 0x3A56101F;
        public const long PR_CODE_PAGE_ID = 0x66C30003;
    }

    public class MapiProperty
    {
        public MapiProperty(long p_tag, byte[] p_data)
        {
            Tag = p_tag;
            Data = p_data;
        }

        public MapiProperty(long p_tag, IList<object> p_values)
        {
            Tag = p_tag;
            Values = p_values;
        }

        internal long Tag { get; private set; }

        internal byte[] Data { get; private set; }

        internal IList<object> Values { get; private set; }

        /// <summary>The time a PT_SYSTIME property holds (8 bytes of FILETIME), if it is one.</summary>
        internal DateTime? AsTime()
        {
            if ((Tag & 0xFFFF) != 0x0040 || Data == null || Data.Length != 8)
                return null;
            return DateTime.FromFileTimeUtc(BitConverter.ToInt64(Data, 0));
        }
    }

    /// <summary>Properties by tag; adding a tag again replaces its value.</summary>
    public class MapiPropertyCollection
    {
        private readonly Dictionary<long, MapiProperty> m_properties = new Dictionary<long, MapiProperty>();

        public void Add(long p_tag, MapiProperty p_property)
        {
            m_properties[p_tag] = p_property;
        }

        internal MapiProperty Get(long p_tag)
        {
            MapiProperty l_property;
            return m_properties.TryGetValue(p_tag, out l_property) ? l_property : null;
        }
    }

    public class MapiNamedPropertyMappingStorage
    {
        private readonly Dictionary<long, KeyValuePair<Guid, string>> m_names = new Dictionary<long, KeyValuePair<Guid, string>>();
        private long m_nextId = 0x8000;

        /// <summary>Named properties take ids from 0x8000 upwards.</summary>
        public long GetNextAvailablePropertyId(MapiPropertyType p_type)
        {
            return (m_nextId++ << 16) | (long)p_type;
        }

        public void AddNamedPropertyMapping(MapiProperty p_property, string p_name, Guid p_propertySet)
        {
            m_names[p_property.Tag] = new KeyValuePair<Guid, string>(p_propertySet, p_name);
        }
    }

    public class MapiAttachment
    {
        private readonly MapiPropertyCollection m_properties = new MapiPropertyCollection();

        internal MapiAttachment(string p_name, byte[] p_data, bool p_inline)
        {
            LongFileName = p_name;
            DisplayName = p_name;
            Data = p_data;
            Inline = p_inline;
        }

        public string DisplayName { get; set; }

        public string LongFileName { get; private set; }

        internal byte[] Data { get; private set; }

        internal bool Inline { get; private set; }

        public void SetProperty(MapiProperty p_property)
        {
            m_properties.Add(p_property.Tag, p_property);
        }
    }

    public class MapiAttachmentCollection : IEnumerable<MapiAttachment>
    {
        private readonly List<MapiAttachment> m_list = new List<MapiAttachment>();

        public void Add(string p_name, byte[] p_data)
        {
            m_list.Add(new MapiAttachment(p_name, p_data, false));
        }

        internal void Add(MapiAttachment p_attachment)
        {
            m_list.Add(p_attachment);
        }

        public int Count
        {
            get { return m_list.Count; }
        }

        public MapiAttachment this[int p_index]
        {
            get { return m_list[p_index]; }
        }

        public IEnumerator<MapiAttachment> GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_list.GetEnumerator();
        }
    }

    public class MapiRecipient
    {
        internal MapiRecipient(string p_email, string p_name, MapiRecipientType p_type)
        {
            EmailAddress = p_email;
            DisplayName = p_name;
            RecipientType = p_type;
        }

        public string EmailAddress { get; private set; }

        public string DisplayName { get; private set; }

        public MapiRecipientType RecipientType { get; private set; }
    }

    public class MapiRecipientCollection : List<MapiRecipient>
    {
        public void Add(string p_email, string p_name, MapiRecipientType p_type)
        {
            Add(new MapiRecipient(p_email, p_name, p_type));
        }
    }

    public class MapiConversionOptions
    {
        private static readonly MapiConversionOptions s_unicode = new MapiConversionOptions();

        public static MapiConversionOptions UnicodeFormat
        {
            get { return s_unicode; }
        }
    }

    /// <summary>An item that a folder can hold.</summary>
    public interface IMapiMessageItem : IDisposable
    {
    }

    /// <summary>
    /// What every item keeps: its class, subject, bodies, categories, attachments and
    /// properties, plus the sender, recipients and dates that each kind of item names in its own
    /// way. The store writes these to its file.
    /// </summary>
    public abstract class MapiMessageItemBase : IMapiMessageItem
    {
        private readonly MapiAttachmentCollection m_attachments = new MapiAttachmentCollection();
        private readonly MapiPropertyCollection m_properties = new MapiPropertyCollection();
        internal readonly Dictionary<string, DateTime> m_dates = new Dictionary<string, DateTime>();
        internal string m_messageClass;

        protected MapiMessageItemBase(string p_messageClass)
        {
            m_messageClass = p_messageClass;
        }

        public string Subject { get; set; }

        public string Body { get; set; }

        public string BodyHtml { get; set; }

        public string BodyRtf { get; set; }

        public string[] Categories { get; set; }

        public MapiAttachmentCollection Attachments
        {
            get { return m_attachments; }
        }

        public MapiPropertyCollection Properties
        {
            get { return m_properties; }
        }

        public virtual void SetProperty(MapiProperty p_property)
        {
            m_properties.Add(p_property.Tag, p_property);
        }

        public void SetBodyContent(string p_content, BodyContentType p_type)
        {
            if (p_type == BodyContentType.Html)
                BodyHtml = p_content;
            else if (p_type == BodyContentType.Rtf)
                BodyRtf = p_content;
            else
                Body = p_content;
        }

        public void Dispose()
        {
        }

        internal void SetDate(string p_kind, DateTime p_value)
        {
            m_dates[p_kind] = p_value;
        }

        internal DateTime GetDate(string p_kind)
        {
            DateTime l_value;
            return m_dates.TryGetValue(p_kind, out l_value) ? l_value : DateTime.MinValue;
        }

        /// <summary>Sender name and address, as this kind of item names them.</summary>
        internal virtual KeyValuePair<string, string> StoredSender
        {
            get { return new KeyValuePair<string, string>(null, null); }
        }

        /// <summary>Recipients, attendees or members, as this kind of item names them.</summary>
        internal virtual IEnumerable<MapiRecipient> StoredRecipients
        {
            get { return Enumerable.Empty<MapiRecipient>(); }
        }

        /// <summary>The item in the store's plain XML form.</summary>
        internal XElement ToXml()
        {
            XElement l_item = new XElement("Item", new XAttribute("class", m_messageClass ?? ""));
            l_item.Add(new XElement("Subject", Clean(Subject)));
            KeyValuePair<string, string> l_sender = StoredSender;
            if (l_sender.Key != null || l_sender.Value != null)
                l_item.Add(Address("Sender", null, l_sender.Key, l_sender.Value));
            foreach (MapiRecipient l_recipient in StoredRecipients)
                l_item.Add(Address("Recipient", l_recipient.RecipientType.ToString(), l_recipient.DisplayName, l_recipient.EmailAddress));
            foreach (KeyValuePair<string, DateTime> l_date in m_dates)
                l_item.Add(new XElement("Date", new XAttribute("kind", l_date.Key), l_date.Value.ToUniversalTime()));
            if (Body != null)
                l_item.Add(new XElement("Body", Clean(Body)));
            if (BodyHtml != null)
                l_item.Add(new XElement("HtmlBody", Clean(BodyHtml)));
            if (BodyRtf != null)
                l_item.Add(new XElement("RtfBody", Clean(BodyRtf)));
            if (Categories != null)
                foreach (string l_category in Categories)
                    l_item.Add(new XElement("Category", Clean(l_category)));
            foreach (MapiAttachment l_attachment in Attachments)
                l_item.Add(new XElement("Attachment", new XAttribute("name", Clean(l_attachment.LongFileName ?? l_attachment.DisplayName ?? "")),
                    l_attachment.Inline ? new XAttribute("inline", "true") : null));
            WriteDetails(l_item);
            return l_item;
        }

        /// <summary>Adds what is particular to this kind of item.</summary>
        internal virtual void WriteDetails(XElement p_item)
        {
        }

        internal static XElement Address(string p_element, string p_type, string p_name, string p_address)
        {
            return new XElement(p_element,
                p_type == null ? null : new XAttribute("type", p_type),
                new XAttribute("name", Clean(p_name) ?? ""),
                new XAttribute("address", Clean(p_address) ?? ""));
        }

        /// <summary>Drops characters that XML cannot hold.</summary>
        internal static string Clean(string p_text)
        {
            if (p_text == null)
                return null;
            return new string(p_text.Where(XmlConvert.IsXmlChar).ToArray());
        }

        internal void WriteTo(Stream p_stream)
        {
            new XDocument(ToXml()).Save(p_stream);
        }
    }

    /// <summary>A message. Made from a MailMessage, or read back from a store's file.</summary>
    public class MapiMessage : MapiMessageItemBase
    {
        private readonly MapiRecipientCollection m_recipients = new MapiRecipientCollection();
        private readonly MapiNamedPropertyMappingStorage m_namedProperties = new MapiNamedPropertyMappingStorage();
        private Calendar.Appointment m_appointment;
        internal string m_flagRequest;

        public MapiMessage() : base("IPM.Note")
        {
        }

        public string MessageClass
        {
            get { return m_messageClass; }
            set { m_messageClass = value; }
        }

        public string SenderName { get; internal set; }

        public string SenderEmailAddress { get; internal set; }

        public string SentRepresentingName { get; set; }

        public string SentRepresentingEmailAddress { get; set; }

        public MapiRecipientCollection Recipients
        {
            get { return m_recipients; }
        }

        public DateTime ClientSubmitTime
        {
            get { return GetDate("Sent"); }
        }

        public DateTime DeliveryTime
        {
            get { return GetDate("Received"); }
        }

        public MapiMessageFlags Flags { get; private set; }

        public MapiNamedPropertyMappingStorage NamedPropertyMapping
        {
            get { return m_namedProperties; }
        }

        public void SetMessageFlags(MapiMessageFlags p_flags)
        {
            Flags = p_flags;
        }

        /// <summary>Time properties also set the message's dates.</summary>
        public override void SetProperty(MapiProperty p_property)
        {
            base.SetProperty(p_property);
            DateTime? l_time = p_property.AsTime();
            if (l_time == null)
                return;
            if (p_property.Tag == MapiPropertyTag.PR_CLIENT_SUBMIT_TIME)
                SetDate("Sent", l_time.Value);
            else if (p_property.Tag == MapiPropertyTag.PR_MESSAGE_DELIVERY_TIME)
                SetDate("Received", l_time.Value);
            else if (p_property.Tag == MapiPropertyTag.PR_CREATION_TIME)
                SetDate("Created", l_time.Value);
            else if (p_property.Tag == MapiPropertyTag.PR_LAST_MODIFICATION_TIME)
                SetDate("Modified", l_time.Value);
        }

        public static MapiMessage FromMailMessage(MailMessage p_message)
        {
            return FromMailMessage(p_message, MapiConversionOptions.UnicodeFormat);
        }

        public static MapiMessage FromMailMessage(MailMessage p_message, MapiConversionOptions p_options)
        {
            MapiMessage l_mapi = new MapiMessage();
            l_mapi.Subject = p_message.Subject;
            l_mapi.Body = p_message.Body;
            l_mapi.BodyHtml = p_message.HtmlBody;
            foreach (AlternateView l_view in p_message.AlternateViews)
            {
                if (l_view.Appointment != null)
                    l_mapi.m_appointment = l_view.Appointment;
                else if (l_view.MediaType == "text/plain" && string.IsNullOrEmpty(l_mapi.Body))
                    l_mapi.Body = l_view.Content;
                else if (l_view.MediaType == "text/html" && string.IsNullOrEmpty(l_mapi.BodyHtml))
                    l_mapi.BodyHtml = l_view.Content;
            }
            if (l_mapi.m_appointment != null)
                l_mapi.MessageClass = "IPM.Schedule.Meeting.Request";
            MailAddress l_sender = p_message.Sender ?? p_message.From;
            if (l_sender != null)
            {
                l_mapi.SenderName = l_sender.DisplayName;
                l_mapi.SenderEmailAddress = l_sender.Address;
            }
            if (p_message.From != null)
            {
                l_mapi.SentRepresentingName = p_message.From.DisplayName;
                l_mapi.SentRepresentingEmailAddress = p_message.From.Address;
            }
            AddRecipients(l_mapi, p_message.To, MapiRecipientType.MAPI_TO);
            AddRecipients(l_mapi, p_message.CC, MapiRecipientType.MAPI_CC);
            AddRecipients(l_mapi, p_message.Bcc, MapiRecipientType.MAPI_BCC);
            if (p_message.Date != DateTime.MinValue)
                l_mapi.SetDate("Sent", p_message.Date);
            l_mapi.SetProperty(new MapiProperty(MapiPropertyTag.PR_IMPORTANCE, BitConverter.GetBytes((int)p_message.Priority)));
            foreach (Attachment l_attachment in p_message.m_attachments)
                l_mapi.Attachments.Add(new MapiAttachment(l_attachment.Name, l_attachment.Content, false));
            foreach (LinkedResource l_resource in p_message.LinkedResources)
                l_mapi.Attachments.Add(new MapiAttachment(l_resource.ContentType.Name ?? l_resource.ContentId, l_resource.Content, true));
            return l_mapi;
        }

        private static void AddRecipients(MapiMessage p_mapi, MailAddressCollection p_list, MapiRecipientType p_type)
        {
            if (p_list == null)
                return;
            foreach (MailAddress l_address in p_list)
                if (l_address != null && !string.IsNullOrWhiteSpace(l_address.Address))
                    p_mapi.m_recipients.Add(l_address.Address, l_address.DisplayName, p_type);
        }

        /// <summary>Reads an item that Save(Stream, …) of a contact or note wrote.</summary>
        public static MapiMessage FromStream(Stream p_stream)
        {
            // Aspose.Email's FromStream parses an Outlook MSG stream; this one only loads the XML
            // form that WriteTo produces, so an MSG stream fails here with an XML error.
            return FromXml(XDocument.Load(p_stream).Root);
        }

        /// <summary>The calendar item that a meeting request carries.</summary>
        public IMapiMessageItem ToMapiMessageItem()
        {
            // Here only a message built by FromMailMessage from mail with an appointment view
            // yields an item, as a MapiCalendar; any other message throws. Aspose.Email instead
            // converts by message class, giving a contact, task, note, journal or calendar item.
            if (m_appointment == null)
                throw new InvalidOperationException("The message carries no calendar item.");
            Calendar.Appointment l_appointment = m_appointment;
            MapiRecipientCollection l_attendees = new MapiRecipientCollection();
            foreach (MailAddress l_address in l_appointment.Attendees)
                l_attendees.Add(l_address.Address, l_address.DisplayName, MapiRecipientType.MAPI_TO);
            foreach (MailAddress l_address in l_appointment.OptionalAttendees)
                l_attendees.Add(l_address.Address, l_address.DisplayName, MapiRecipientType.MAPI_CC);
            MapiCalendar l_calendar = new MapiCalendar(l_appointment.Location, l_appointment.Summary, l_appointment.Description,
                l_appointment.StartDate, l_appointment.EndDate, l_appointment.Organizer == null ? null : l_appointment.Organizer.Address, l_attendees);
            foreach (MapiAttachment l_attachment in Attachments)
                l_calendar.Attachments.Add(l_attachment);
            return l_calendar;
        }

        internal override KeyValuePair<string, string> StoredSender
        {
            get { return new KeyValuePair<string, string>(SenderName, SenderEmailAddress); }
        }

        internal override IEnumerable<MapiRecipient> StoredRecipients
        {
            get { return m_recipients; }
        }

        internal override void WriteDetails(XElement p_item)
        {
            if (SentRepresentingName != null || SentRepresentingEmailAddress != null)
                p_item.Add(Address("SentRepresenting", null, SentRepresentingName, SentRepresentingEmailAddress));
            if (m_flagRequest != null)
                p_item.Add(new XElement("FollowUp", Clean(m_flagRequest)));
        }

        /// <summary>An item of the store's file, read back as a message.</summary>
        internal static MapiMessage FromXml(XElement p_item)
        {
            MapiMessage l_message = new MapiMessage();
            l_message.MessageClass = (string)p_item.Attribute("class");
            l_message.Subject = (string)p_item.Element("Subject");
            XElement l_sender = p_item.Element("Sender");
            if (l_sender != null)
            {
                l_message.SenderName = (string)l_sender.Attribute("name");
                l_message.SenderEmailAddress = (string)l_sender.Attribute("address");
            }
            foreach (XElement l_recipient in p_item.Elements("Recipient"))
            {
                MapiRecipientType l_type;
                Enum.TryParse((string)l_recipient.Attribute("type"), out l_type);
                l_message.m_recipients.Add((string)l_recipient.Attribute("address"), (string)l_recipient.Attribute("name"), l_type);
            }
            foreach (XElement l_date in p_item.Elements("Date"))
                l_message.SetDate((string)l_date.Attribute("kind"), ((DateTime)l_date).ToUniversalTime());
            l_message.Body = (string)p_item.Element("Body");
            l_message.BodyHtml = (string)p_item.Element("HtmlBody");
            l_message.BodyRtf = (string)p_item.Element("RtfBody");
            List<string> l_categories = p_item.Elements("Category").Select(c => (string)c).ToList();
            if (l_categories.Count > 0)
                l_message.Categories = l_categories.ToArray();
            foreach (XElement l_attachment in p_item.Elements("Attachment"))
                l_message.Attachments.Add(new MapiAttachment((string)l_attachment.Attribute("name"), null, (string)l_attachment.Attribute("inline") == "true"));
            return l_message;
        }
    }

    public class FollowUpOptions
    {
        public FollowUpOptions(string p_flagRequest, DateTime p_startDate, DateTime p_dueDate, DateTime p_reminderTime)
        {
            FlagRequest = p_flagRequest;
            StartDate = p_startDate;
            DueDate = p_dueDate;
            ReminderTime = p_reminderTime;
        }

        internal string FlagRequest { get; private set; }

        internal DateTime StartDate { get; private set; }

        internal DateTime DueDate { get; private set; }

        internal DateTime ReminderTime { get; private set; }

        public string RecipientsFlagRequest { get; set; }

        public DateTime RecipientsReminderTime { get; set; }
    }

    /// <summary>Marks a message for follow-up.</summary>
    public static class FollowUpManager
    {
        public static void SetFlag(MapiMessage p_message, string p_flagRequest, DateTime p_startDate, DateTime p_dueDate)
        {
            p_message.m_flagRequest = p_flagRequest;
            p_message.SetDate("FlagStart", p_startDate);
            p_message.SetDate("FlagDue", p_dueDate);
        }

        /// <summary>
        /// The options' RecipientsFlagRequest and RecipientsReminderTime are never read here, while
        /// Aspose.Email also uses them to flag the message for its recipients; only the sender-side
        /// flag text, dates and reminder are kept.
        /// </summary>
        public static void SetOptions(MapiMessage p_message, FollowUpOptions p_options)
        {
            SetFlag(p_message, p_options.FlagRequest, p_options.StartDate, p_options.DueDate);
            p_message.SetDate("Reminder", p_options.ReminderTime);
        }
    }
}
