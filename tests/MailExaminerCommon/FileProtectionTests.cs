/*
 * Checks that DecryptXMLFile returns a plain XML writer list unchanged, and returns null for a
 * file that does not exist.
 */
using System.IO;
using TORTEZA.MailExaminerCommon;
using Xunit;

namespace Tests.MailExaminerCommon
{
    public class FileProtectionTests
    {
        [Fact]
        public void DecryptXMLFile_ReadsPlainXmlSettingsAsTheyAre()
        {
            string strPath = Path.GetTempFileName();
            string strXml = "<?xml version=\"1.0\"?><Writers><Writer Name=\"PST\" Dll=\"PSTWriter.dll\" ClassName=\"PSTWriter.PSTWriterFactory\"/></Writers>";
            File.WriteAllText(strPath, strXml);
            try
            {
                Assert.Equal(strXml, new FileProtection().DecryptXMLFile(strPath));
                // Only strPath was created by GetTempFileName, so the added suffix names a file
                // that is not there.
                Assert.Null(new FileProtection().DecryptXMLFile(strPath + ".missing"));
            }
            finally
            {
                File.Delete(strPath);
            }
        }
    }
}
