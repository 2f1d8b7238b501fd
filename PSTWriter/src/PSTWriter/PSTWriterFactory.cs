/*
 * Creates the PST writer for an export: it picks a license file, checks it, then builds an
 * ASPOSEWriter from the create parameters and returns it as an IWriter. Every failure is logged
 * through the shared static logger and turns into a null result instead of an exception, so
 * callers must check for null.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.IO;
using TORTEZA.Writer;
using TORTEZA.MessagingHelper;
using TORTEZA.Writer.SysWriterCommon;
using Logger;
using TORTEZA.MailExaminerCommon;
namespace PSTWriter
{
    public class PSTWriterFactory : IWriterFactory
    {
        #region Member variable
        
        /// <summary>
        /// Object to create log files to debug all methods in the class
        /// </summary>
        public static ExceptionLogger m_objLogFile=new ExceptionLogger("PSTWriter");

        #endregion

        #region IWriterFactory Members

        public override IWriter CreateInstance(CreateWriterParams p_objCreateParam)
        {
            String strFuncName = "CreateInstance";
            ASPOSEWriter objPSTWriter = null;
            IWriter p_objWriter = null;
            string licenseFile = null;
            bool IsLicenseFileExist = false;
            try
            {
                #region "License validation"
                // A caller-supplied license path wins; when it is null or empty, the file
                // unis000.dat in the executing assembly's folder is used.
                if (!string.IsNullOrEmpty(p_objCreateParam.Lic_FilePath))
                {
                    licenseFile = p_objCreateParam.Lic_FilePath;
                }
                else
                    licenseFile = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\unis000.dat";

                FileProtection objFp = new FileProtection();
                // An exception from the check is logged and leaves IsLicenseFileExist false; an
                // invalid license is only logged, and writer creation still goes ahead.
                try
                {
                    IsLicenseFileExist = objFp.IsValidAsposeLicense(licenseFile);
                }
                catch(Exception e)
                {
                    m_objLogFile.LogError("PSTWriterFactory", strFuncName, " Exception :" + e);
                }
                if (!IsLicenseFileExist)
                {
                    m_objLogFile.LogError("PSTWriterFactory", strFuncName + "=== Export License file is not valid.", "");
                }
                #endregion

                try
                {
                    // The multiplication below turns a limit of 19 into 19 × 1073741824 =
                    // 20401094656 bytes for the writer.
                    m_objLogFile.LogError("PSTWriterFactory", strFuncName, " Size limit :- " + p_objCreateParam.SizeLimit.ToString());
                     // The final constructor argument is always false from this factory.
                     // The program passes the size limit in GB (the Split PST box and its default 19); the writer counts bytes.
                     objPSTWriter = new ASPOSEWriter(p_objCreateParam.objMode,p_objCreateParam.p_strPath,p_objCreateParam.SizeLimit * 1073741824L,false);

                    if (objPSTWriter != null)
                        p_objWriter = objPSTWriter;
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError("PSTWriterFactory", strFuncName, " Exception :" + ex);
                }

                return p_objWriter;

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("PSTWriterFactory", strFuncName, " Exception :" + ex);

                return p_objWriter;
            }
            finally
            {
                // Assigning null here only clears this method's local copy of the parameter; the
                // caller's reference is unaffected.
                p_objCreateParam = null;
            }
        }

        #endregion
    }
}
