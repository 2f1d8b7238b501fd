/*
 * Holds one user name field, left null until a caller assigns it.
 */
namespace TORTEZA.MailExaminerCommon
{
    public class ClsStopProcessParams
    {
        public string UserName = null;
    }
}
