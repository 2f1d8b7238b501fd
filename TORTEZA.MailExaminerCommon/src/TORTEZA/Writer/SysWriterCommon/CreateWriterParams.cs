namespace TORTEZA.Writer.SysWriterCommon
{
    /// <summary>How a writer opens its output.</summary>
    public enum Mode
    {
        Create,
        CreateNewPST,
        Open,
        Unicode,
        IMPORT
    }

    /// <summary>The output format of a writer that serves several.</summary>
    public enum WriterSubTypes
    {
        PST,
        WRITER_EML_MSG
    }

    /// <summary>What a writer factory needs to make a writer.</summary>
    public class CreateWriterParams
    {
        public Mode objMode;
        public WriterSubTypes objWriterSubTypes;
        /// <summary>The output file, or the output folder for formats that write one file per item.</summary>
        public string p_strPath;
        /// <summary>The size at which the output goes on in a new file.</summary>
        public long SizeLimit;
        public string Lic_FilePath;
    }
}
