/*
 * Serializable set of six format strings, one per document category plus a default, all null until
 * assigned.
 */
using System;

namespace TORTEZA.MailExaminerCommon
{
    [Serializable]
    public class DocumentFormat
    {
        public string DefaultFormat = null;
        public string PresentationFormat = null;
        public string PDFFormat = null;
        public string DrawingFormat = null;
        public string SpreadsheetFormat = null;
        public string DocFormat = null;
    }
}
