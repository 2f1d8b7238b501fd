namespace TORTEZA.Writer.SysWriterCommon
{
    /// <summary>The account to create in the directory and the administrator who creates it.</summary>
    public class CreateExchUserAndMailbox
    {
        public User UserObj;
        public UserAdmin UserAdmin;
    }

    /// <summary>A directory user account.</summary>
    public class User
    {
        public string FirstName;
        public string LastName;
        public string SamAccountName;
        public string OUPath;
        public string domainName;
        public string passWord;
    }

    /// <summary>The credentials used to write to the directory.</summary>
    public class UserAdmin
    {
        public string UserName;
        public string Password;
    }
}
