namespace TORTEZA.Writer.SysWriterCommon
{
    /// <summary>Page settings of a PDF export, carried by ExportArguments.</summary>
    public class PDFSettings
    {
    }
}
