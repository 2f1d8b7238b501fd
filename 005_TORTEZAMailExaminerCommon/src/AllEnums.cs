namespace TORTEZA.MailExaminerCommon
{
    /// <summary>
    /// Internal and empty, so it is invisible outside this assembly.
    /// </summary>
    internal class AllEnums
    {
    }
}
