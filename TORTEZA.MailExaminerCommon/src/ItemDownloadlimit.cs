/*
 * Serializable holder for three integer limits, each starting at zero.
 */
using System;

namespace TORTEZA.MailExaminerCommon
{
    [Serializable]
    public class ItemDownloadlimit
    {
        public int Maildemolimit = 0;
        public int Contactdemolimit = 0;
        public int Docdemolimit = 0;
    }
}
