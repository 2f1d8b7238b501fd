using System;
using PdfSharp.Fonts;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;
using Logger;

namespace PDFWriter
{
    /// <summary>
    /// Makes the PDF writer: one PDF per mail.
    /// </summary>
    public class PDFWriterFactory : IWriterFactory
    {
        #region Member variable

        public static ExceptionLogger m_objLogFile = new ExceptionLogger("PDFWriter");

        #endregion

        #region IWriterFactory Members

        /// <summary>
        /// Returns the writer, or null when construction throws (logged, not rethrown). PDFsharp
        /// gets the DejaVu font resolver the first time.
        /// </summary>
        public override IWriter CreateInstance(CreateWriterParams p_objCreateParam)
        {
            try
            {
                if (GlobalFontSettings.FontResolver == null)
                    GlobalFontSettings.FontResolver = new DejaVuFontResolver();
                return new PdfSharpWriter(p_objCreateParam.objMode, p_objCreateParam.p_strPath);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("PDFWriterFactory", "CreateInstance", ex);
                return null;
            }
        }

        #endregion
    }
}
