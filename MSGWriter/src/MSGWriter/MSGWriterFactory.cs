using System;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;
using Logger;

namespace MSGWriter
{
    /// <summary>
    /// Makes the writer of the WRITER_EML_MSG subtype: one Outlook .msg per mail, converted from
    /// the mail's .eml.
    /// </summary>
    public class MSGWriterFactory : IWriterFactory
    {
        #region Member variable

        public static ExceptionLogger m_objLogFile = new ExceptionLogger("MSGWriter");

        #endregion

        #region IWriterFactory Members

        /// <summary>
        /// Returns the writer, or null when construction throws (logged, not rethrown).
        /// </summary>
        public override IWriter CreateInstance(CreateWriterParams p_objCreateParam)
        {
            try
            {
                return new MsgKitWriter(p_objCreateParam.objMode, p_objCreateParam.p_strPath);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("MSGWriterFactory", "CreateInstance", ex);
                return null;
            }
        }

        #endregion
    }
}
