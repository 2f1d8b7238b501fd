/*
 * Computes a content hash of a Mail. The sender, recipients, subject, the two dates at one-second
 * precision and both bodies are joined by newlines, each attachment's name and bytes follow, and
 * the whole stream goes through MD5, returned as 32 lower-case hex characters.
 */
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

using TORTEZA.SysMessagingItems;

namespace TORTEZA.HashCodeCalculator
{
    /// <summary>
    /// Hash of a mail's content, used by the "With MD5" naming convention.
    /// </summary>
    public class HashCalculator
    {
        /// <summary>
        /// The MD5 of the mail's sender, recipients, subject, dates, bodies and attachments, as a
        /// lower-case hex string.
        /// </summary>
        public string getMailHashCode(Mail p_objMail)
        {
            using (MemoryStream objContent = new MemoryStream())
            {
                // string.Join treats null fields as empty. The dates are formatted to the second,
                // so differences below one second do not change the hash.
                string strHeader = string.Join("\n", new string[] {
                    p_objMail.SenderEmailAddress, p_objMail.SenderName, p_objMail.To, p_objMail.CC, p_objMail.BCC,
                    p_objMail.Subject,
                    p_objMail.SentOn.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture),
                    p_objMail.ReceivedDateTime.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture),
                    p_objMail.Body, p_objMail.HTMLBody }) + "\n";
                byte[] arrHeader = Encoding.UTF8.GetBytes(strHeader);
                objContent.Write(arrHeader, 0, arrHeader.Length);

                if (p_objMail.Attachments != null)
                {
                    foreach (Attachment objAttachment in p_objMail.Attachments)
                    {
                        // A newline ends each name, before that attachment's bytes. An attachment
                        // with null data adds only its name.
                        byte[] arrName = Encoding.UTF8.GetBytes(objAttachment.FileName + "\n");
                        objContent.Write(arrName, 0, arrName.Length);
                        if (objAttachment.AsArray != null)
                        {
                            objContent.Write(objAttachment.AsArray, 0, objAttachment.AsArray.Length);
                        }
                    }
                }

                using (MD5 objMD5 = MD5.Create())
                {
                    return BitConverter.ToString(objMD5.ComputeHash(objContent.ToArray())).Replace("-", "").ToLowerInvariant();
                }
            }
        }
    }
}
