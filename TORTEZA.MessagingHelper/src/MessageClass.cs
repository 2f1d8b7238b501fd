/*
 * Holds string constants that name mail message properties, plus one static folder path shared by
 * every caller; the class keeps no instance state.
 */
namespace TORTEZA.MessagingHelper
{

    public class MessageClass
    {
        // Fields
        public const string Subject = "Subject";
        /// <summary>
        /// Subject keeps its capital letter but these values are all lowercase, so a case-sensitive
        /// match treats the two styles differently.
        /// </summary>
        public const string SenderEmailAddress = "senderemailaddress";
        public const string ReceivedDateTime = "receiveddatetime";
        public const string AttachmentsFileName = "attachmentsfilename";
        public const string AttachmentCount = "attachmentcount";
        public const string RTFBody = "rtfbody";
        public const string Body = "body";
        public const string HTMLBody = "htmlbody";
        /// <summary>
        /// The folder where readers keep their temporary .eml copies.
        /// </summary>
        public static string TempMailPath;

        // Methods
        public MessageClass()
        {
        }
    }  
}
