/*
 * Runs a series of ADOperations calls against the directory and prints each result, followed by
 * any error lines that call appended to a fresh log file. Main needs four arguments and points the
 * exception log at a new temp file. It then calls getDomainName, getOU, AddUser, the SearchUser
 * overloads, SetUserPassword and getExchServerName in that order, and the new account is given the
 * domain name found first. Show and m_lLogRead together keep track of how much of the log is
 * already printed.
 */
using System;
using System.DirectoryServices;
using System.IO;
using TORTEZA.ADExchangeManager;
using TORTEZA.Writer.SysWriterCommon;

namespace ADExample
{
    /// <summary>
    /// Calls each job of ADOperations against the directory named in App.config and prints what it returns,
    /// with the error lines that ADOperations logs on its failure paths.
    /// Arguments: admin user name, admin password, OU path for the new account, an existing account.
    /// </summary>
    class Program
    {
        /// <summary>
        /// Characters of the log already printed; Show reads from this offset so each call reports
        /// only its own errors.
        /// </summary>
        static long m_lLogRead;

        static int Main(string[] p_args)
        {
            // Any other count prints usage and exits with 2 before touching the directory.
            if (p_args.Length != 4)
            {
                Console.WriteLine("usage: ADExample.exe <admin user> <admin password> <OU path> <existing sAMAccountName>");
                return 2;
            }
            string strAdmin = p_args[0], strAdminPassword = p_args[1], strOUPath = p_args[2], strExisting = p_args[3];
            // A GUID-named file per run starts empty, so an offset of zero matches its start.
            Logger.ExceptionLogger.LogFilePath = Path.Combine(Path.GetTempPath(), "ADExample-" + Guid.NewGuid().ToString("N") + ".log");

            ADOperations objAD = new ADOperations();

            string strDomain = objAD.getDomainName();
            Show("getDomainName()", strDomain);

            int iOUs = 0;
            // The handler must be attached before getOU raises the event; it casts every raised
            // object to DirectoryEntry.
            objAD.eGetOU += p_obj => { iOUs++; Console.WriteLine("  eGetOU: " + ((DirectoryEntry)p_obj).Path); };
            objAD.getOU();
            Show("getOU()", iOUs + " OU(s) raised");

            CreateExchUserAndMailbox objNew = new CreateExchUserAndMailbox();
            objNew.UserObj = new User { FirstName = "Jane", LastName = "Doe", SamAccountName = "jdoe", OUPath = strOUPath, domainName = strDomain, passWord = "Jdoe-Pass1" };
            objNew.UserAdmin = new UserAdmin { UserName = strAdmin, Password = strAdminPassword };
            DirectoryEntry objNewEntry;
            bool bAdded = objAD.AddUser(objNew, out objNewEntry);
            // The entry's path is added only when AddUser sets objNewEntry.
            Show("AddUser(jdoe in " + strOUPath + ")", bAdded + (objNewEntry == null ? "" : ", entry " + objNewEntry.Path));

            Show("SearchUser(jdoe)", objAD.SearchUser("jdoe"));
            Show("SearchUser(" + strExisting + ")", objAD.SearchUser(strExisting));
            Show("SearchUser(nobody)", objAD.SearchUser("nobody"));
            // PathOf turns a null result from this overload into "(null)".
            Show("SearchUser(jdoe, admin, password)", PathOf(objAD.SearchUser("jdoe", strAdmin, strAdminPassword)));
            Show("SearchUser(nobody, admin, password)", PathOf(objAD.SearchUser("nobody", strAdmin, strAdminPassword)));
            Show("SearchUser(" + strExisting + ", admin, password)", PathOf(objAD.SearchUser(strExisting, strAdmin, strAdminPassword)));

            Show("SetUserPassword(" + strExisting + ")", objAD.SetUserPassword(strAdmin, strAdminPassword, strExisting, "New-Pass1"));
            Show("getExchServerName(" + strExisting + ")", objAD.getExchServerName(strExisting) ?? "(null)");
            return 0;
        }

        static string PathOf(DirectoryEntry p_objEntry)
        {
            return p_objEntry == null ? "(null)" : p_objEntry.Path;
        }

        /// <summary>Prints a call's result and the error messages (not the stack traces) it logged.</summary>
        static void Show(string p_strCall, object p_objResult)
        {
            Console.WriteLine(p_strCall + " -> " + p_objResult);
            // With no log file yet nothing was logged, and m_lLogRead stays zero.
            if (!File.Exists(Logger.ExceptionLogger.LogFilePath))
                return;
            string strLog = File.ReadAllText(Logger.ExceptionLogger.LogFilePath);
            // Skips text shown for earlier calls: a log of 120 characters before and 300 now
            // splits only the last 180.
            foreach (string strLine in strLog.Substring((int)m_lLogRead).Split('\n'))
            {
                // Lines holding ":   at " are stack frames and are dropped; the text after " ERROR
                // " (7 characters) is printed.
                if (strLine.Contains(" ERROR ") && !strLine.Contains(":   at "))
                    Console.WriteLine("  logged: " + strLine.Substring(strLine.IndexOf(" ERROR ") + 7).TrimEnd());
            }
            // The next Show starts after everything read here.
            m_lLogRead = strLog.Length;
        }
    }
}
