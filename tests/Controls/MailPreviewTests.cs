using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GalneVan.Widgets.SysMessagingPreviewList.TabControls;
using TORTEZA.SysMessagingItems;
using Xunit;

namespace Tests.Controls
{
    public class MailPreviewTests
    {
        private static T Find<T>(Control p_Parent) where T : Control
        {
            foreach (Control l_Child in p_Parent.Controls)
            {
                T l_Found = l_Child as T ?? Find<T>(l_Child);
                if (l_Found != null)
                    return l_Found;
            }
            return null;
        }

        /// <summary>
        /// A mail with only an HTML body and one attachment: the body shows as text, the
        /// attachment is listed, and saving it writes the bytes that OnRequestItem hands back for
        /// its AttachmentID.
        /// </summary>
        [Fact]
        public void MailPreview_ShowsTheMailAndSavesTheAttachmentBytesItIsGiven()
        {
            byte[] l_Bytes = { 7, 8, 9 };
            AttachmentID l_Id = new AttachmentID("", "", "", "", "report-id");
            Mail l_Mail = new Mail
            {
                SenderName = "Ann",
                SenderEmailAddress = "ann@example.com",
                To = "bob@example.com",
                Subject = "Figures",
                HTMLBody = "<html><style>p{color:red}</style><body><p>Totals &amp; notes</p>see<br>attached</body></html>",
                Attachments = new ArrayList { new Attachment { FileName = "report.txt", Attachment_ID = l_Id } }
            };
            SysMailPreviewTabControl l_Preview = new SysMailPreviewTabControl();
            l_Preview.OnRequestItem += p_Id => p_Id == l_Id ? new Attachment { AsArray = l_Bytes } : null;
            string l_strPath = Path.GetTempFileName();
            try
            {
                l_Preview.SetObjectToView(l_Mail);

                Assert.Equal("Totals & notes\r\nsee\r\nattached", Find<TextBox>(l_Preview).Text);
                Assert.Equal(new[] { "report.txt" }, Find<ListBox>(l_Preview).Items.Cast<string>());
                MethodInfo l_Save = typeof(SysMailPreviewTabControl).GetMethod("SaveAttachment", BindingFlags.Instance | BindingFlags.NonPublic);
                Assert.True((bool)l_Save.Invoke(l_Preview, new object[] { l_Mail.Attachments[0], l_strPath }));
                Assert.Equal(l_Bytes, File.ReadAllBytes(l_strPath));

                l_Preview.SetObjectToView(null);
                Assert.Empty(Find<ListBox>(l_Preview).Items);
            }
            finally
            {
                File.Delete(l_strPath);
            }
        }
    }
}
