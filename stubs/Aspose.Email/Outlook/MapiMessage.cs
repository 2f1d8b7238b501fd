// Stand-in for Aspose.Email (a commercial library): the older Aspose.Email.Outlook message types that TORTEZA.MsgEngine's unused code names; they keep what is set on them.
using System;
using System.Collections.Generic;
using System.IO;

namespace Aspose.Email.Outlook
{
    public enum BodyContentType
    {
        PlainText,
        Html,
        Rtf
    }

    public static class MapiPropertyTag
    {
        public const long PR_ATTACH_METHOD = 0x37050003;
        public const long PR_ATTACH_CONTENT_ID = 0x3712001E;
        public const long PR_ATTACH_CONTENT_ID_W = 0x3712001F;
    }

    /// <summary>Property values by tag.</summary>
    public class MapiPropertyCollection : Dictionary<long, object>
    {
        public bool Contains(long p_tag)
        {
            return ContainsKey(p_tag);
        }
    }

    public class MapiAttachment
    {
        private readonly MapiPropertyCollection m_properties = new MapiPropertyCollection();

        public string FileName { get; set; }

        public string LongFileName { get; set; }

        public string DisplayName { get; set; }

        public string Extension { get; set; }

        public byte[] BinaryData { get; set; }

        public MapiPropertyCollection Properties
        {
            get { return m_properties; }
        }

        public string GetPropertyString(long p_tag)
        {
            object l_value;
            return m_properties.TryGetValue(p_tag, out l_value) && l_value != null ? l_value.ToString() : null;
        }

        public long? GetPropertyLong(long p_tag)
        {
            object l_value;
            if (!m_properties.TryGetValue(p_tag, out l_value) || l_value == null)
                return null;
            return Convert.ToInt64(l_value);
        }

        /// <summary>Writes the attachment's content to the file.</summary>
        public void Save(string p_filePath)
        {
            File.WriteAllBytes(p_filePath, BinaryData ?? new byte[0]);
        }
    }

    public class MapiAttachmentCollection : List<MapiAttachment>
    {
    }

    public class MapiMessage
    {
        private readonly MapiAttachmentCollection m_attachments = new MapiAttachmentCollection();

        public string Subject { get; set; }

        public string ConversationTopic { get; set; }

        public DateTime ClientSubmitTime { get; set; }

        public DateTime DeliveryTime { get; set; }

        public string Body { get; set; }

        public string BodyHtml { get; set; }

        public string BodyRtf { get; set; }

        public BodyContentType BodyType { get; set; }

        public string DisplayTo { get; set; }

        public string DisplayCc { get; set; }

        public string DisplayBcc { get; set; }

        public string SenderName { get; set; }

        public string SenderEmailAddress { get; set; }

        public string SenderAddressType { get; set; }

        public MapiAttachmentCollection Attachments
        {
            get { return m_attachments; }
        }
    }
}
