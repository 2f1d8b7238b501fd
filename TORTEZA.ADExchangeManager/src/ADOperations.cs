/*
 * Wraps Active Directory work for a mailbox management tool built on System.DirectoryServices:
 * finding a user by sAMAccountName, setting a password, creating a user under an OU, reading the
 * domain name and a user's Exchange home server, listing OUs, and checking an admin account's
 * rights. Most methods first read defaultNamingContext from the rootDSE path in Constants.LDAP,
 * bind to that naming context and search its subtree with a filter whose caller-supplied value
 * passes through EscapeLdapFilterValue. AddUser calls SetUserPassword, which calls the
 * credentialed SearchUser, so creating, setting the password and enabling happen in that order.
 * Each public method catches its own exceptions and returns a value instead of throwing; most log
 * them through the shared static logger.
 */
using System;
using System.Text;
using System.DirectoryServices;
using TORTEZA.Writer.SysWriterCommon;

namespace TORTEZA.ADExchangeManager
{
    /// <summary>
    /// Operations performed for Exchange Mailbox Management Utility
    /// </summary>
    public class ADOperations
    {
        /// <summary>
        /// Passed as the class label in every LogError call, so each log line shows which class
        /// wrote it.
        /// </summary>
        const string CLASS_NAME = "ADOperations";
        
        #region Shared Variables

        /// <summary>
        /// Static, so one logger is shared by all instances; every logging catch block in this
        /// class writes through it.
        /// </summary>
        static public Logger.ExceptionLogger m_objLogFile = new Logger.ExceptionLogger("");

        #endregion Shared Variables

        /// <summary>
        /// Handler signature for eGetOU; getOU passes each organizational unit it finds as a
        /// DirectoryEntry in the object parameter.
        /// </summary>
        public delegate void OUFound(object p_obj);

        #region Events

        /// <summary>
        /// Raised by getOU once per organizational unit found; with no subscriber, getOU still runs
        /// the search but drops each result.
        /// </summary>
        public event OUFound eGetOU;

        #endregion Events

        /// <summary>
        /// Escapes the characters that have a special meaning in an LDAP search filter
        /// </summary>
        /// <param name="p_value">value to be placed in a filter</param>
        /// <returns>escaped value</returns>
        private static string EscapeLdapFilterValue(string p_value)
        {
            // Null and empty values come back unchanged, so a null name reaches the filter as an
            // empty value once it is concatenated.
            if (string.IsNullOrEmpty(p_value))
                return p_value;

            StringBuilder escaped = new StringBuilder();
            // Single pass over the characters, so the backslashes added by one escape are never
            // escaped again; for example a*b(c) becomes a\2ab\28c\29.
            foreach (char c in p_value)
            {
                switch (c)
                {
                    // Each special character becomes a backslash and its two-digit hex code, as
                    // LDAP filter syntax requires; a literal backslash is escaped too, so it
                    // cannot open a false escape sequence.
                    case '\\': escaped.Append(@"\5c"); break;
                    case '*': escaped.Append(@"\2a"); break;
                    case '(': escaped.Append(@"\28"); break;
                    case ')': escaped.Append(@"\29"); break;
                    case '\0': escaped.Append(@"\00"); break;
                    default: escaped.Append(c); break;
                }
            }
            return escaped.ToString();
        }

        /// <summary>
        /// Search for an active directory user using his samaccountname and return the user object
        /// </summary>
        /// <param name="SamAccountName">sAMAccountName</param>
        /// <param name="AdminUserName">Admin User name for authentication (AD OPS)</param>
        /// <param name="AdminPassword">AD admin password</param>
        /// <returns>Return the active directory user object in search result</returns>
        public DirectoryEntry SearchUser(string SamAccountName, string AdminUserName, string AdminPassword)
        {
            DirectoryEntry user = null;
            DirectoryEntry rootDSE = null;
            DirectoryEntry searchRoot = null;
            
            try
            {
                // A null or empty name is refused by throwing; the catch below logs it, so the
                // caller gets null.
                if (string.IsNullOrEmpty(SamAccountName) == true)
                {
                    throw new Exception("SamAccountName is null.");
                }

                if (!string.IsNullOrEmpty(SamAccountName))
                {
                    //Search criteria to search based on sam account name
                    string ADFilter = "(&(&(objectclass=user)(objectCategory=Person))(|(samaccountname=" + EscapeLdapFilterValue(SamAccountName) + ")))";

                    // The rootDSE entry gets the admin credentials before any property is read,
                    // because DirectoryEntry binds only on first access.
                    rootDSE = new DirectoryEntry(Constants.LDAP.LDAP_ROOTDSE_PATH);
                    rootDSE.Username = AdminUserName;
                    rootDSE.Password = AdminPassword;
                    if (rootDSE != null && rootDSE.Properties[Constants.UserProperties.DefaultNamingContext].Value != null)
                    {
                        // Binds to the domain root named by defaultNamingContext, e.g.
                        // DC=corp,DC=example,DC=com, so the searcher's default subtree scope
                        // covers the whole domain.
                        searchRoot = new DirectoryEntry(Constants.LDAP.LDAP_PROTOCOL + (string)rootDSE.Properties[Constants.UserProperties.DefaultNamingContext].Value, AdminUserName, AdminPassword);
                        if (searchRoot != null)
                        {
                            DirectorySearcher searcher = new DirectorySearcher(searchRoot);
                            if (searcher != null)
                            {
                                searcher.Filter = ADFilter;
                                // When nothing matches, FindOne returns null and the
                                // GetDirectoryEntry call after it throws; the catch logs that and
                                // the method returns null.
                                SearchResult account = searcher.FindOne();

                                //Store the active directory user object into the class object.
                                user = account.GetDirectoryEntry();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SearchUser", ex.Message);
                m_objLogFile.LogError(CLASS_NAME, "SearchUser", ex.StackTrace);
            }
            finally
            {
                // Only the search root and rootDSE are closed here; the returned user entry is the
                // caller's to close, as SetUserPassword does.
                if (searchRoot != null) { searchRoot.Close(); searchRoot = null; }
                if (rootDSE != null) { rootDSE.Close(); rootDSE = null; }
            }

            return user;
        }

        /// <summary>
        /// Search for an active directory user using his samaccountname and return the user object
        /// </summary>
        /// <param name="SamAccountName">sAMAccountName</param>
        /// <returns>Return the active directory user object in search result</returns>
        public bool SearchUser(string p_samAccountName)
        {
            string defaultNamingContext;
            bool bAccountFound = false;
            try
            {
                //find the default naming context of the domain
                DirectoryEntry rootDSE = new DirectoryEntry(Constants.LDAP.LDAP_ROOTDSE_PATH);
                // This overload binds with the running process's own identity, not with supplied
                // credentials.
                if (rootDSE != null && rootDSE.Properties[Constants.UserProperties.DefaultNamingContext].Value != null)
                {
                    defaultNamingContext = rootDSE.Properties[Constants.UserProperties.DefaultNamingContext].Value.ToString();

                    if (string.IsNullOrEmpty(defaultNamingContext) == false)
                    {
                        // The rootDSE variable is reused to hold the naming-context entry the
                        // search starts from.
                        rootDSE = new DirectoryEntry(Constants.LDAP.LDAP_PROTOCOL + defaultNamingContext);
                        if (rootDSE != null)
                        {
                            // The filter requires objectClass USER and an exact sAMAccountName
                            // match over the whole subtree.
                            DirectorySearcher ADSearch = new DirectorySearcher(rootDSE, "(&(" + Constants.General.OBJECT_CLASS + "=USER)(" + Constants.UserProperties.SamAccountName + "=" + EscapeLdapFilterValue(p_samAccountName) + "))", new string[0], SearchScope.Subtree);

                            try
                            {
                                // A missing account makes FindOne return null, so the next line
                                // throws, the inner catch logs it, and the result stays false.
                                SearchResult ADResult = ADSearch.FindOne();
                                DirectoryEntry ADObject = ADResult.GetDirectoryEntry();
                                if (ADObject != null)
                                {
                                    bAccountFound = true;
                                }
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(CLASS_NAME, "SearchUser", ex.Message);
                                m_objLogFile.LogError(CLASS_NAME, "SearchUser", ex.StackTrace);
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SearchUser", ex.Message);
                m_objLogFile.LogError(CLASS_NAME, "SearchUser", ex.StackTrace);
            }
            return bAccountFound;
        }

        /// <summary>
        /// Reset the user password.
        /// </summary>
        /// <param name="AdminUserName">AD Admin user name</param>
        /// <param name="AdminPassword">AD Admin password</param>
        /// <param name="SamAccountName">User sAMAccountName</param>
        /// <param name="Password">New password</param>
        /// <returns>true or false based on operation success</returns>
        public bool SetUserPassword(string AdminUserName, string AdminPassword, string SamAccountName, string Password)
        {
            bool isPasswordChanged = false;
            DirectoryEntry userEntry = null;

            try
            {
                // An empty new password is refused before any directory call; the throw is logged
                // and the method returns false.
                if (string.IsNullOrEmpty(Password) == true)
                {
                    throw new Exception("Password is null.");
                }

                // Uses the credentialed lookup, so the same admin account both finds and changes
                // the user.
                userEntry = SearchUser(SamAccountName, AdminUserName, AdminPassword);

                if (userEntry == null)
                { throw new Exception("user '" + SamAccountName + "' not found."); }
                else
                {
                    // The credentials are set again on the found entry because the password write
                    // below runs over that entry's own binding.
                    userEntry.Username = AdminUserName;
                    userEntry.Password = AdminPassword;
                    // Invokes the directory object's native SetPassword method with the new
                    // password, then commits.
                    userEntry.Invoke(Constants.General.SET_PASSWORD, new object[] { Password });
                    userEntry.CommitChanges();
                    isPasswordChanged = true;
                }
            }
            catch (Exception ex)
            {
                isPasswordChanged = false;
                m_objLogFile.LogError(CLASS_NAME, "SetUserPassword", ex.Message);
                m_objLogFile.LogError(CLASS_NAME, "SetUserPassword", ex.StackTrace);
            }
            finally
            {
                // Closes the entry returned by SearchUser whether or not the reset worked.
                if (userEntry != null) { userEntry.Close(); userEntry = null; }
            }

            return isPasswordChanged;
        }

        /// <summary>
        /// Creates a user named CN=&lt;sAMAccountName&gt; in the OU given by UserObj.OUPath,
        /// binding with UserAdmin's credentials, then sets its password and enables it. Returns
        /// true when the password was set, or when the directory says the object already exists;
        /// newUserEntry is handed back open to the caller and is not closed here.
        /// </summary>
        public bool AddUser(CreateExchUserAndMailbox p_exchUserCredentials, out DirectoryEntry newUserEntry)
        {
            bool bResult = false;
            newUserEntry = null;
            string samAccountName = null;
            DirectoryEntry parentOU = null;

            // Read before the try, so a null p_exchUserCredentials throws out of the method rather
            // than being caught below.
            User p_userObj = p_exchUserCredentials.UserObj;
            try
            {
                if (p_userObj != null)
                {
                    string firstName = p_userObj.FirstName;
                    string lastName = p_userObj.LastName;
                    samAccountName = p_userObj.SamAccountName;
                    string mailBoxPath = p_userObj.OUPath;

                    // OUPath is checked before the LDAP path is built from it; FirstName and
                    // LastName are only checked for presence and are not written to the new entry.
                    if (String.IsNullOrEmpty(p_userObj.OUPath))
                        throw new Exception("OUPath Path is empty.");

                    string mailBoxLDAPPath = Constants.LDAP.LDAP_PROTOCOL + p_userObj.OUPath;

                    if (string.IsNullOrEmpty(p_userObj.FirstName))
                        throw new Exception("FirstName is null.");

                    if (string.IsNullOrEmpty(p_userObj.LastName))
                        throw new Exception("LastName is null.");

                    parentOU = new DirectoryEntry(mailBoxLDAPPath, p_exchUserCredentials.UserAdmin.UserName, p_exchUserCredentials.UserAdmin.Password);
                    // The relative name is CN= plus the sAMAccountName, e.g. jsmith gives
                    // CN=jsmith under the OU, with schema class user.
                    newUserEntry = parentOU.Children.Add("CN=" + p_userObj.SamAccountName, Constants.Schema.USER);
                    newUserEntry.Properties[Constants.General.SAM_ACCOUNT_NAME].Value = p_userObj.SamAccountName;
                    newUserEntry.Properties[Constants.General.SAM_ACCOUNT_NAME].Value = p_userObj.SamAccountName;
                    // userPrincipalName gets the bare sAMAccountName, with no @ suffix.
                    newUserEntry.Properties[Constants.UserProperties.UserPrincipalName].Value = p_userObj.SamAccountName;
                    newUserEntry.Properties[Constants.UserProperties.UserPrincipalName].Value = p_userObj.SamAccountName;
                    newUserEntry.Properties[Constants.UserProperties.Mail].Value = samAccountName + "@" + p_userObj.domainName;
                    // This first commit creates the object; the password can only be set once the
                    // object exists in the directory.
                    newUserEntry.CommitChanges();
                    //CREATE THE ACCOUNT
                    bResult = true;

                    //User Password
                    bResult = SetUserPassword(p_exchUserCredentials.UserAdmin.UserName, p_exchUserCredentials.UserAdmin.Password, p_userObj.SamAccountName, p_exchUserCredentials.UserObj.passWord);

                    // The account is enabled only when the password was set.
                    if (bResult)
                    {
                        // Clears the account-disabled bit (2) in userAccountControl and keeps
                        // every other bit, e.g. 514 & ~2 gives 512; the second commit writes it.
                        int val = (int)newUserEntry.Properties[Constants.UserProperties.UserAccountControl].Value;
                        newUserEntry.Properties[Constants.UserProperties.UserAccountControl].Value = val & ~2;
                        newUserEntry.CommitChanges();
                    }
                }
                else
                {
                    throw new Exception("User object is null");
                }
            }
            catch (Exception ex)
            {
                // An already-exists message turns the result into true, so a repeated call for an
                // existing account reports success; other exceptions are not logged and leave
                // bResult at the value it held when they were thrown.
                if (ex.Message.ToUpperInvariant().Contains("OBJECT ALREADY EXISTS"))
                {
                    bResult = true;
                }
            }
            finally
            {
                // Only the parent OU is closed here.
                if (parentOU != null)
                {
                    parentOU.Close();
                    parentOU = null;
                }
            }

            return bResult;
        }

        /// <summary>
        /// Get domain name from the default naming context
        /// </summary>
        /// <returns></returns>
        public string getDomainName()
        {
            // Stays empty when the naming context cannot be read or an exception is logged.
            string domainName = string.Empty;
            try
            {
                // Binds with the running process's identity, like the parameterless lookups.
                DirectoryEntry rootDSE = new DirectoryEntry(Constants.LDAP.LDAP_ROOTDSE_PATH);
                if (rootDSE.Properties[Constants.UserProperties.DefaultNamingContext].Value != null)
                {
                    string defaultNamingContext = rootDSE.Properties[Constants.UserProperties.DefaultNamingContext].Value as string;
                    // Splitting on DC= and dropping empties, then joining with dots and stripping
                    // commas, turns DC=corp,DC=example,DC=com into corp,.example,.com, then
                    // corp.example.com, returned upper-cased as CORP.EXAMPLE.COM.
                    domainName = String.Join(".", defaultNamingContext.Split(new string[] { "DC=" }, StringSplitOptions.RemoveEmptyEntries)).Replace(",", string.Empty).ToUpper();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "getDomainName", ex.Message);
                m_objLogFile.LogError(CLASS_NAME, "getDomainName", ex.StackTrace);
            }

            return domainName;
        }

        /// <summary>
        /// Gets Exchange Server Name
        /// </summary>
        /// <returns>Gets Exchange Server Name</returns>
        public string getExchServerName(string p_samAccountName)
        {
            // Stays null when the user cannot be found or has no msExchHomeServerName value.
            string exchServer = null;
            string defaultNamingContext = null;

            try
            {
                //find the default naming context of the domain
                DirectoryEntry rootDSE = new DirectoryEntry(Constants.LDAP.LDAP_ROOTDSE_PATH);
                if (rootDSE != null && rootDSE.Properties[Constants.UserProperties.DefaultNamingContext].Value != null)
                {
                    defaultNamingContext = rootDSE.Properties[Constants.UserProperties.DefaultNamingContext].Value.ToString();

                    if (string.IsNullOrEmpty(defaultNamingContext) == false)
                    {
                        // The rootDSE variable is reused for the naming-context entry.
                        rootDSE = new DirectoryEntry(Constants.LDAP.LDAP_PROTOCOL + defaultNamingContext);
                        if (rootDSE != null)
                        {
                            DirectorySearcher ADSearch = new DirectorySearcher(rootDSE, "(&(" + Constants.General.OBJECT_CLASS + "=USER)(" + Constants.UserProperties.SamAccountName + "=" + EscapeLdapFilterValue(p_samAccountName) + "))", new string[0], SearchScope.Subtree);

                            try
                            {
                                // A missing user makes FindOne return null, so the next line
                                // throws; the inner catch logs it and null is returned.
                                SearchResult ADResult = ADSearch.FindOne();
                                DirectoryEntry ADObject = ADResult.GetDirectoryEntry();
                                if (ADObject != null)
                                {
                                    try
                                    {
                                        // msExchHomeServerName holds a path whose last CN= part
                                        // names the server.
                                        if (ADObject.Properties[Constants.General.MS_EXCHANGE_HOME_SERVER_NAME].Value != null)
                                        {
                                            exchServer = ADObject.Properties[Constants.General.MS_EXCHANGE_HOME_SERVER_NAME].Value.ToString();
                                        }

                                        // Keep only the last CN part of the home server name.
                                        if (string.IsNullOrEmpty(exchServer) == false && exchServer.ToUpper().LastIndexOf("CN=") > 0)
                                        {
                                            // For
                                            // /o=Org/ou=Site/cn=Configuration/cn=Servers/cn=MAIL01
                                            // this keeps cn=MAIL01, then upper-cases it and
                                            // removes CN=, giving MAIL01; a value that starts with
                                            // CN= has index 0 and is left unchanged.
                                            exchServer = exchServer.Substring(exchServer.ToUpper().LastIndexOf("CN="));
                                            exchServer = exchServer.ToUpper().Replace("CN=", "");
                                        }
                                    }

                                    catch (Exception)
                                    {
                                        // A failure while reading the attribute gives an empty
                                        // string instead of null, and is not logged.
                                        exchServer = string.Empty;
                                    }
                                }
                                else
                                {
                                    // Logged when the search result yields no directory entry.
                                    m_objLogFile.LogError(CLASS_NAME, "getExchServerName", "Could not find the user " + p_samAccountName);
                                }
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(CLASS_NAME, "getExchServerName", ex.Message);
                                m_objLogFile.LogError(CLASS_NAME, "getExchServerName", ex.StackTrace);
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "getExchServerName", ex.Message);
                m_objLogFile.LogError(CLASS_NAME, "getExchServerName", ex.StackTrace);
            }
            return exchServer;
        }

        /// <summary>
        /// Get active directory OUs
        /// </summary>
        public void getOU()
        {
            try
            {
                string defaultNamingContext;
                //find the default domain name
                DirectoryEntry rootDSE = new DirectoryEntry(Constants.LDAP.LDAP_ROOTDSE_PATH);
                if (rootDSE != null && rootDSE.Properties[Constants.UserProperties.DefaultNamingContext].Value != null)
                {
                    defaultNamingContext = rootDSE.Properties[Constants.UserProperties.DefaultNamingContext].Value.ToString();

                    if (string.IsNullOrEmpty(defaultNamingContext) == false)
                    {
                        rootDSE = new DirectoryEntry(Constants.LDAP.LDAP_PROTOCOL + defaultNamingContext);
                        if (rootDSE != null)
                        {
                            // Searches the whole domain subtree for every organizationalUnit
                            // object.
                            DirectorySearcher ADSearch = new DirectorySearcher(rootDSE, "(" + Constants.General.OBJECT_CLASS + "=organizationalUnit)", new string[0], SearchScope.Subtree);

                            try
                            {
                                // FindAll gathers every match; each is turned into a
                                // DirectoryEntry and handed to subscribers in the order returned.
                                SearchResultCollection results = ADSearch.FindAll();
                                DirectoryEntry entry;

                                foreach (SearchResult result in results)
                                {
                                    entry = result.GetDirectoryEntry();
                                    // Nothing here closes the entry, so the handler decides its
                                    // lifetime.
                                    if (eGetOU != null && entry != null)
                                    {
                                        eGetOU(entry);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(CLASS_NAME, "getOU", ex.Message);
                                m_objLogFile.LogError(CLASS_NAME, "getOU", ex.StackTrace);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "getOU", ex.Message);
                m_objLogFile.LogError(CLASS_NAME, "getOU", ex.StackTrace);
            }
        }

        /// <summary>
        /// Authenticates the admin account.
        /// </summary>
        /// <param name="UserName">The user name.</param>
        /// <param name="Password">The password.</param>
        /// <param name="DomainName">domain name of the server</param>
        /// <returns>pass/fail</returns>
        public bool AuthenticateAdmin(string UserName, string Password, string DomainName)
        {
            bool bCheck = false;
            try
            {
                //bind to the native AdsObject to force authentication.            
                DirectoryEntry de;
                try
                {
                    // Any failure creating or binding this entry returns false at once, before the
                    // rights check below.
                    de = new DirectoryEntry(Constants.LDAP.LDAP_PROTOCOL + DomainName, UserName, Password);
                    object nativeObject = de.NativeObject; // this doesn't really do anything but kick back a com error if credentials are wrong.
                }
                catch (Exception)
                {
                    return false;
                }

                // AD - Can the User Active Directory?
                DirectoryEntry userEntry = SearchUser(UserName, UserName, Password);

                //AD - is the Super User an OU Admin in Active Directory?
                DirectoryEntry OUEntry = userEntry.Parent;

                //AD - is the Super User an OU Admin in Active Directory?
                DirectoryEntry childEntry = OUEntry.Children.Add(UserName, Constants.Schema.USER);
                // The test object is named by UserName without a CN= prefix, committed into the
                // admin's own OU and then removed; creating it proves the account may write to
                // that OU.
                childEntry.CommitChanges();
                OUEntry.Children.Remove(childEntry);
                bCheck = true;
            }
            catch (Exception ex)
            {
                // Only an access-denied message gives false; any other exception, including one
                // caused by SearchUser returning null, still gives true.
                if (ex.Message.ToUpperInvariant().Contains("ACCESS IS DENIED"))
                {
                    bCheck = false;
                }
                else
                {
                    bCheck = true;
                }
                // Uses the LogError overload that takes the exception itself, and logs every
                // exception caught here.
                m_objLogFile.LogError(CLASS_NAME, "AuthenticateAdmin", ex);
            }

            return bCheck;
        }
    }
}
