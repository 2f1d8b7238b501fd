/*
 * Collects the string names this utility passes to System.DirectoryServices: Active Directory
 * attribute names, attribute syntax labels, attributeSchema property names, schema class names,
 * assorted general names and the two LDAP paths. All members are compile-time constants except the
 * LDAP paths, which are read from the application settings when that nested class is first used
 * and fall back to built-in defaults. ADOperations uses them to build search filters, property
 * lookups and bind paths.
 */
using System;
using System.Configuration;

namespace TORTEZA.ADExchangeManager
{
    /// <summary>
    /// Defines the constants to be used across the Utility
    /// </summary>
    static class Constants
    {
        /// <summary>
        /// Properties of Active Directory User
        /// </summary>
        public class UserProperties
        {
            /// <summary>
            /// Values are LDAP attribute names, used as keys into DirectoryEntry.Properties and in
            /// search filters; LDAP matches attribute names without regard to case.
            /// </summary>
            public const string FirstName = "givenName";
            public const string LastName = "sn";            
            public const string DisplayName = "displayName";
            public const string Initials = "initials";
            public const string Description = "description";
            public const string Office = "physicalDeliveryOfficeName";
            public const string TelephoneNumber = "telephoneNumber";
            public const string OtherTelephone = "otherTelephone";
            public const string Mail = "mail";
            public const string WebPage = "wWWHomePage";
            public const string Url = "url";
            public const string MailNickname = "mailNickname";
            public const string FullName = "name";
            public const string SamAccountName = "sAMAccountName";
            public const string UserPrincipalName = "userPrincipalName";
            public const string EmployeeID = "employeeID";
            public const string EmployeeType = "employeeType";
            public const string RoomNumber = "roomNumber";
            public const string Division = "division";
            public const string Department = "department";
            public const string Company = "company";
            public const string Title = "title";
            public const string HomePhone = "homePhone";
            public const string OtherHomePhone = "otherHomePhone";
            public const string Pager = "pager";
            public const string OtherPager = "otherPager";
            public const string Mobile = "mobile";
            public const string OtherMobile = "otherMobile";
            public const string Fax = "facsimileTelephoneNumber";
            public const string OtherFax = "otherFacsimileTelephoneNumber";
            public const string IPPhone = "ipPhone";
            public const string OtherIPPhone = "otherIpPhone";
            public const string Information = "info";            
            public const string PostalCode = "postalCode";
            public const string PostOfficeBox = "postOfficeBox";
            public const string StreetAddress = "streetAddress";
            /// <summary>
            /// Short attribute names: st is state or province, l is locality (city), co is the
            /// country name and c its two-letter code.
            /// </summary>
            public const string StateOrProvince = "st";
            public const string City = "l";
            public const string Country = "co";
            public const string CountryOrRegion = "c";
            /// <summary>
            /// PreWindows2000LogonName and UserLogonName hold the same attribute names as
            /// SamAccountName and UserPrincipalName, so either constant reaches the same property.
            /// </summary>
            public const string PreWindows2000LogonName = "sAMAccountName";
            public const string UserLogonName = "userPrincipalName";

            public const string PasswordLastSet = "pwdLastSet";
            public const string AccountExpires = "accountExpires";
            public const string HomeDirectory = "homeDirectory";
            public const string ProfilePath = "profilePath";
            public const string ScriptPath = "scriptPath";
            public const string Password = "password";
            /// <summary>
            /// The flag word AddUser reads as an int and changes by clearing bit 2 to enable a new
            /// account.
            /// </summary>
            public const string UserAccountControl = "userAccountControl";
            /// <summary>
            /// Read from the rootDSE entry rather than from a user; its value is the domain's root
            /// distinguished name that the searches and getDomainName start from.
            /// </summary>
            public const string DefaultNamingContext = "defaultNamingContext";
            public const string MemberOf = "memberOf";
            public const string OUPath = "OUPath";            
        }

        /// <summary>
        /// Custom Attribute data types
        /// </summary>
        public class CustomAttributesDataType
        {
            /// <summary>
            /// Upper-case labels, one per attribute syntax kind; STRING(...) and OBJECT(...) labels
            /// put the subtype in parentheses.
            /// </summary>
            public const string Integer = "INTEGER";
            public const string LargeInteger = "LARGEINTEGER";
            public const string Boolean = "BOOLEAN";
            public const string UnicodeString = "STRING(UNICODE)";
            public const string UTCString = "STRING(UTC-TIME)";
            public const string TeletexString = "STRING(TELETEX)";
            public const string SidString = "STRING(SID)";
            public const string PrintableString = "STRING(PRINTABLE)";
            public const string OctetString = "STRING(OCTET)";
            public const string ObjectIdentifierString = "STRING(OBJECT-IDENTIFIER)";
            public const string NumberString = "STRING(NUMBER)";
            public const string NTSecDescString = "STRING(NT-SEC-DESC)";
            public const string IA5 = "STRING(IA5)";
            public const string GeneralizedTimeString = "STRING(GENERALIZED-TIME)";
            public const string CaseSensitiveString = "STRING(CASE SENSITIVE)";
            public const string ObjectReplicaLink = "OBJECT(REPLICA-LINK)";
            public const string ObjectPresentationAddress = "OBJECT(PRESENTATION-ADDRESS)";
            public const string ObjectORName = "OBJECT(OR-NAME)";
            public const string ObjectDSDN = "OBJECT(DS-DN)";
            public const string ObjectDNString = "OBJECT(DN-STRING)";
            public const string ObjectDNBinary = "OBJECT(DN-BINARY)";
            public const string ObjectAccessPoint = "OBJECT(ACCESS-POINT)";
            public const string Interval = "INTERVAL";           
        }

        /// <summary>
        /// Attribute Schema properties
        /// </summary>
        public class CustomAttributeProperties
        {
            /// <summary>
            /// Attribute names on attributeSchema objects: attributeId holds the OID, oMSyntax and
            /// attributeSyntax together fix the syntax, and isSingleValued limits the attribute to
            /// one value.
            /// </summary>
            public const string ATTRIBUTE_ID = "attributeId";
            public const string OM_SYNTAX = "oMSyntax";
            public const string ATTRIBUTE_SYNTAX = "attributeSyntax";
            public const string IS_SINGLEVALUED = "isSingleValued";
            public const string LDAP_DISPLAY_NAME = "lDAPDisplayName";        
        }

        /// <summary>
        /// General Constants used in the Utility
        /// </summary>
        public class General
        {
            public const string ATTACH_FOLDER_NAME = "Attach";
            public const string ATTACH_FILE_NAME = "Untitled";
            public const string EMAILID_VALIDATION_CHAR = "@";
            public const string ACCOUNT_EXPIRATION_DATE = "AccountExpirationDate";
            /// <summary>
            /// Name of the native directory method that SetUserPassword calls through
            /// DirectoryEntry.Invoke.
            /// </summary>
            public const string SET_PASSWORD = "SetPassword";
            public const string OBJECT_CLASS = "objectClass";
            public const string OBJECT_CATEGORY = "objectCategory";
            public const string MS_EXCHANGE_SERVER = "msExchExchangeServer";
            public const string MS_EXCHANGE_STORAGE_GROUP = "msExchStorageGroup";
            public const string MS_EXCHANGE_PRIVATE_MDB = "msExchPrivateMDB";
            /// <summary>
            /// Lower-case spelling of sAMAccountName; AddUser uses it as a property key, which
            /// works because attribute names are matched without regard to case.
            /// </summary>
            public const string SAM_ACCOUNT_NAME = "samaccountname";
            public const string MS_EXCHANGE_MAILBOX_GUID = "msExchMailboxGuid";
            public const string DISPLAY_NAME = "displayName";
            public const string DISTINGUISHED_NAME = "distinguishedName";
            public const string PROXY_ADDRESSES = "proxyAddresses";
            /// <summary>
            /// Read by getExchServerName, which keeps only the last CN= part of its value.
            /// </summary>
            public const string MS_EXCHANGE_HOME_SERVER_NAME = "msExchHomeServerName";
            public const string MAIL_NICKNAME = "mailNickName";
            public const string HOMEMDB = "homeMDB";
            public const string LEGACY_EXCHANGE_DN = "legacyExchangeDN";
            public const string MAIL = "mail";
            public const string MDB_USE_DEFAULTS = "mDBUseDefaults";
            public const string MS_EXCHANGE_HOST_SERVERBL = "msExchHostServerBL";
            public const string SERIAL_NUMBER = "SerialNumber";
            
            ///Exchange Version
            public const string EXCHANGE_2010 = "Exchange 2010";
            /// <summary>
            /// Plain text labels naming Exchange versions.
            /// </summary>
            public const string EXCHANGE_2007 = "Exchange 2007";
            public const string EXCHANGE_2003 = "Exchange 2003";            
            /// <summary>
            /// Prefix of a proxyAddresses entry; the upper-case SMTP: form marks the primary
            /// address.
            /// </summary>
            public const string SMTP = "SMTP:";
        }

        /// <summary>
        /// Active Directory schema class names
        /// </summary>
        public class Schema
        {
            /// <summary>
            /// Schema class passed to Children.Add when AddUser and AuthenticateAdmin create user
            /// objects.
            /// </summary>
            public const string USER = "user";
            public const string ORGANIZATIONAL_UNIT = "OrganizationalUnit";
            public const string GROUP = "group";
            public const string ATTRIBUTE_SCHEMA = "ATTRIBUTESCHEMA";
        }

        /// <summary>
        /// LDAP properties and methods
        /// </summary>
        public class LDAP
        {
            // The directory's paths come from the application's settings when it names them (e.g. "LDAP://server:port/").
            public static readonly string LDAP_PROTOCOL = ConfigurationManager.AppSettings["LDAP_PROTOCOL"] ?? "LDAP://";
            /// <summary>
            /// As with LDAP_PROTOCOL, a configured value replaces the default whole; rootDSE is the
            /// server's root entry, from which ADOperations reads defaultNamingContext.
            /// </summary>
            public static readonly string LDAP_ROOTDSE_PATH = ConfigurationManager.AppSettings["LDAP_ROOTDSE_PATH"] ?? "LDAP://rootDSE";
        }
    }
}
