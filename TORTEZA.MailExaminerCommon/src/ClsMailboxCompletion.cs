/*
 * Holds a single user name, null until a caller sets it.
 */
namespace TORTEZA.MailExaminerCommon
{
    public class ClsMailboxCompletion
    {
        public string UserName = null;
    }
}
