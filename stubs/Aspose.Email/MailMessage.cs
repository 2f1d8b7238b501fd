// Stand-in for Aspose.Email (a commercial library): the mail message types that PSTWriter calls; .eml files are read by MimeKit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using MimeKit;

namespace Aspose.Email
{
    /// <summary>Only constructed by the callers; it unlocks nothing.</summary>
    public class License
    {
    }

    public abstract class LoadOptions
    {
    }

    public class EmlLoadOptions : LoadOptions
    {
    }

    /// <summary>Apple Mail .emlx: a byte-count line, the message, then a property list.</summary>
    public class EmlxLoadOptions : LoadOptions
    {
    }

    /// <summary>Outlook .msg files; this stand-in does not read them (see MailMessage.Load).</summary>
    public class MsgLoadOptions : LoadOptions
    {
    }

    public enum MailPriority
    {
        Low,
        Normal,
        High
    }

    /// <summary>
    /// One address. "Name &lt;addr&gt;" text is split into its parts; text that is no mail address
    /// (a Notes name, a blank) is kept as it is in Address.
    /// </summary>
    public class MailAddress
    {
        public MailAddress(string p_address) : this(p_address, false)
        {
        }

        /// <param name="p_asGiven">the callers pass true for text that may be no valid address.</param>
        public MailAddress(string p_address, bool p_asGiven)
        {
            Address = p_address;
            MailboxAddress l_mailbox;
            if (!string.IsNullOrWhiteSpace(p_address) && MailboxAddress.TryParse(p_address, out l_mailbox)
                && l_mailbox.Address.Contains("@"))
            {
                Address = l_mailbox.Address;
                DisplayName = l_mailbox.Name;
            }
        }

        public string Address { get; private set; }

        public string DisplayName { get; set; }

        public override string ToString()
        {
            return string.IsNullOrEmpty(DisplayName) ? Address : DisplayName + " <" + Address + ">";
        }
    }

    public class MailAddressCollection : List<MailAddress>
    {
        public void Add(string p_address)
        {
            Add(new MailAddress(p_address));
        }

        /// <summary>The callers assign a single address where a list is expected.</summary>
        public static implicit operator MailAddressCollection(MailAddress p_address)
        {
            MailAddressCollection l_list = new MailAddressCollection();
            if (p_address != null)
                l_list.Add(p_address);
            return l_list;
        }
    }

    /// <summary>A file attached to a message; its content is read when it is made.</summary>
    public class Attachment : IDisposable
    {
        public Attachment(string p_filePath)
        {
            Name = Path.GetFileName(p_filePath);
            Content = File.ReadAllBytes(p_filePath);
        }

        internal Attachment(string p_name, byte[] p_content)
        {
            Name = p_name;
            Content = p_content;
        }

        internal string Name { get; private set; }

        internal byte[] Content { get; private set; }

        /// <summary>
        /// This body is empty in this stub because the content is already held as bytes read at
        /// construction. Aspose.Email's Attachment instead wraps a content stream, which Dispose
        /// releases.
        /// </summary>
        public void Dispose()
        {
        }
    }

    /// <summary>An inline part of an HTML body, referred to by its content id.</summary>
    public class LinkedResource
    {
        public LinkedResource(string p_filePath)
        {
            Content = File.ReadAllBytes(p_filePath);
            ContentType = new Mime.ContentType { Name = Path.GetFileName(p_filePath) };
        }

        public LinkedResource(Stream p_content)
        {
            MemoryStream l_copy = new MemoryStream();
            p_content.CopyTo(l_copy);
            Content = l_copy.ToArray();
            ContentType = new Mime.ContentType();
        }

        public string ContentId { get; set; }

        public Mime.ContentType ContentType { get; private set; }

        internal byte[] Content { get; private set; }
    }

    public class LinkedResourceCollection : List<LinkedResource>
    {
    }

    /// <summary>One form of the body (plain, HTML, or a calendar request).</summary>
    public class AlternateView : IDisposable
    {
        private readonly LinkedResourceCollection m_linkedResources = new LinkedResourceCollection();

        /// <summary>
        /// This stub ignores the content-type argument and keeps only the text and the media type.
        /// Aspose.Email applies the given content type to the view.
        /// </summary>
        public static AlternateView CreateAlternateViewFromString(string p_content, Mime.ContentType p_contentType, string p_mediaType)
        {
            return new AlternateView { Content = p_content, MediaType = p_mediaType };
        }

        internal string Content { get; set; }

        internal string MediaType { get; set; }

        /// <summary>Set on the view that Appointment.RequestApointment makes.</summary>
        internal Calendar.Appointment Appointment { get; set; }

        public LinkedResourceCollection LinkedResources
        {
            get { return m_linkedResources; }
        }

        public void Dispose()
        {
        }
    }

    public class AlternateViewCollection : List<AlternateView>
    {
    }

    /// <summary>A mail message, loaded from a file or built field by field.</summary>
    public class MailMessage : IDisposable
    {
        private readonly LinkedResourceCollection m_linkedResources = new LinkedResourceCollection();
        private readonly AlternateViewCollection m_alternateViews = new AlternateViewCollection();
        internal readonly List<Attachment> m_attachments = new List<Attachment>();

        public MailMessage()
        {
            To = new MailAddressCollection();
            CC = new MailAddressCollection();
            Bcc = new MailAddressCollection();
            ReplyToList = new MailAddressCollection();
            Priority = MailPriority.Normal;
        }

        public MailAddressCollection To { get; set; }

        public MailAddressCollection CC { get; set; }

        public MailAddressCollection Bcc { get; set; }

        public MailAddressCollection ReplyToList { get; set; }

        public MailAddress From { get; set; }

        public MailAddress Sender { get; set; }

        public string Subject { get; set; }

        public string Body { get; set; }

        public string HtmlBody { get; set; }

        public bool IsBodyHtml { get; set; }

        public DateTime Date { get; set; }

        public MailPriority Priority { get; set; }

        public Encoding BodyEncoding { get; set; }

        public Encoding SubjectEncoding { get; set; }

        public LinkedResourceCollection LinkedResources
        {
            get { return m_linkedResources; }
        }

        public AlternateViewCollection AlternateViews
        {
            get { return m_alternateViews; }
        }

        public void AddAlternateView(AlternateView p_view)
        {
            m_alternateViews.Add(p_view);
        }

        public void AddAttachment(Attachment p_attachment)
        {
            m_attachments.Add(p_attachment);
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Reads an .eml (or .emlx) file with MimeKit. Outlook .msg files are not read by this
        /// stand-in: MsgLoadOptions raises NotSupportedException.
        /// </summary>
        public static MailMessage Load(string p_filePath, LoadOptions p_options)
        {
            if (p_options is MsgLoadOptions)
                throw new NotSupportedException("The Aspose.Email stand-in reads .eml and .emlx files, not .msg files: " + p_filePath);
            MimeMessage l_mime;
            using (FileStream l_stream = File.OpenRead(p_filePath))
            {
                if (p_options is EmlxLoadOptions)
                {
                    // The first line holds the message's length in bytes.
                    int l_byte;
                    while ((l_byte = l_stream.ReadByte()) != -1 && l_byte != '\n')
                    {
                    }
                }
                l_mime = MimeMessage.Load(l_stream);
            }
            return FromMime(l_mime);
        }

        /// <summary>
        /// Only the subject, addresses, date, bodies, priority and body parts are carried over into
        /// the result. This stub keeps no other headers, while Aspose.Email's MailMessage exposes
        /// the message's full header collection.
        /// </summary>
        private static MailMessage FromMime(MimeMessage p_mime)
        {
            MailMessage l_message = new MailMessage();
            l_message.Subject = p_mime.Subject;
            l_message.From = ToAddress(p_mime.From.Mailboxes.FirstOrDefault());
            l_message.Sender = ToAddress(p_mime.Sender);
            AddAll(l_message.To, p_mime.To);
            AddAll(l_message.CC, p_mime.Cc);
            AddAll(l_message.Bcc, p_mime.Bcc);
            AddAll(l_message.ReplyToList, p_mime.ReplyTo);
            l_message.Date = p_mime.Date.UtcDateTime;
            l_message.Body = p_mime.TextBody;
            l_message.HtmlBody = p_mime.HtmlBody;
            l_message.IsBodyHtml = p_mime.HtmlBody != null;
            if (p_mime.Importance == MessageImportance.High || p_mime.Priority == MessagePriority.Urgent)
                l_message.Priority = MailPriority.High;
            else if (p_mime.Importance == MessageImportance.Low || p_mime.Priority == MessagePriority.NonUrgent)
                l_message.Priority = MailPriority.Low;

            TextPart l_textBody = p_mime.TextBody == null ? null : FindBodyPart(p_mime, "plain");
            TextPart l_htmlBody = p_mime.HtmlBody == null ? null : FindBodyPart(p_mime, "html");
            foreach (MimeEntity l_entity in p_mime.BodyParts)
            {
                if (l_entity == l_textBody || l_entity == l_htmlBody)
                    continue;
                MemoryStream l_content = new MemoryStream();
                string l_name = l_entity.ContentDisposition?.FileName ?? l_entity.ContentType.Name;
                if (l_entity is MessagePart l_messagePart)
                {
                    l_messagePart.Message.WriteTo(l_content);
                    if (string.IsNullOrEmpty(l_name))
                        l_name = (l_messagePart.Message.Subject ?? "message") + ".eml";
                }
                else if (l_entity is MimePart l_part)
                {
                    if (l_part.Content != null)
                        l_part.Content.DecodeTo(l_content);
                }
                if (!l_entity.IsAttachment && !string.IsNullOrEmpty(l_entity.ContentId))
                {
                    LinkedResource l_resource = new LinkedResource(new MemoryStream(l_content.ToArray()));
                    l_resource.ContentId = l_entity.ContentId;
                    l_resource.ContentType.Name = l_name;
                    l_message.LinkedResources.Add(l_resource);
                }
                else
                {
                    l_message.m_attachments.Add(new Attachment(l_name, l_content.ToArray()));
                }
            }
            return l_message;
        }

        private static TextPart FindBodyPart(MimeMessage p_mime, string p_subtype)
        {
            return p_mime.BodyParts.OfType<TextPart>().FirstOrDefault(p => !p.IsAttachment
                && p.ContentType.IsMimeType("text", p_subtype));
        }

        private static MailAddress ToAddress(MailboxAddress p_mailbox)
        {
            if (p_mailbox == null)
                return null;
            MailAddress l_address = new MailAddress(p_mailbox.Address, true);
            l_address.DisplayName = p_mailbox.Name;
            return l_address;
        }

        private static void AddAll(MailAddressCollection p_target, InternetAddressList p_list)
        {
            foreach (MailboxAddress l_mailbox in p_list.Mailboxes)
                p_target.Add(ToAddress(l_mailbox));
        }
    }
}

namespace Aspose.Email.Mime
{
    public class ContentType
    {
        public string Name { get; set; }
    }
}
