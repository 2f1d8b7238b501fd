namespace TORTEZA.MailExaminerCommon
{
    /// <summary>
    /// Internal and empty, so it is invisible outside this assembly.
    /// </summary>
    internal class AllEnums
    {
    }
}

namespace TORTEZA.MailExaminerCommon
{
    /// <summary>How a reader treats the items it reads.</summary>
    public enum Mode
    {
        ObjectAndEmlFile,
        ProcessMode,
        MappingMode,
        Complete,
        Full
    }

    /// <summary>How a file is scanned when it is added.</summary>
    public enum ScanType
    {
        Automatic,
        Normal,
        COMPLETE_SCAN
    }

    /// <summary>The kind of item an export record describes.</summary>
    public enum ObjectItemType
    {
    }

    /// <summary>The kind of item being exported.</summary>
    public enum exportType
    {
    }
}
