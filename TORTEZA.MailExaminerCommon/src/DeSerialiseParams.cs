namespace TORTEZA.MailExaminerCommon
{
    /// <summary>
    /// What a reader needs to be made again from a saved state: the path it read from and the
    /// folder for its temporary files.
    /// </summary>
    public class DeSerialiseParams
    {
        public string m_strDeserialiseFilePath;
        public string m_strDestinationPath;
    }
}
