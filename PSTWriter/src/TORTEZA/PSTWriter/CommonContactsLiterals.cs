/*
 * Keeps contact item names as static strings, which the static constructor fills in before any of
 * them is first read. Home, office and other addresses use parallel name sets, such as City,
 * OfficeCity and OtherCity. Names inherited from CommonItemLiterals, such as Subject, are
 * reachable through this class too.
 */
using System.Reflection.Emit;
using System.Runtime.CompilerServices;

namespace TORTEZA.PSTWriter
{
    /// <summary>
    /// Every field is static, so an instance of this class carries no state of its own, and all use
    /// goes through the class name.
    /// </summary>
    internal class CommonContactsLiterals : CommonItemLiterals
    {
        internal static string FirstName;

        internal static string MiddleInitial;

        internal static string LastName;

        internal static string AltFullName;

        internal static string Comment;

        internal static string Department;

        internal static string CompanyName;

        internal static string JobTitle;

        internal static string InternetAddress;

        /// <summary>
        /// PhoneNumber_6 keeps the "_6" suffix inside its value, so a lookup with it uses exactly
        /// "PhoneNumber_6", which is distinct from PhoneNumber.
        /// </summary>
        internal static string PhoneNumber_6;

        internal static string OfficePhoneNumber;

        internal static string OfficeFaxPhoneNumber;

        internal static string OfficeCity;

        internal static string OfficeZip;

        internal static string OfficeState;

        internal static string OfficeStreetAddress;

        internal static string OfficeCountry;

        internal static string PhoneNumber;

        internal static string HomePhoneNumber2;

        internal static string HomeFaxPhoneNumber;

        internal static string City;

        internal static string Country;

        internal static string Zip;

        internal static string State;

        internal static string StreetAddress;

        internal static string OtherCity;

        internal static string OtherCountry;

        internal static string OtherZip;

        internal static string OtherState;

        internal static string OtherStreetAddress;

        internal static string MailAddress;

        /// <summary>
        /// dspEmail1 and dspEmail2 keep their lowercase prefix in the stored value, so exact case
        /// matters wherever these strings are compared.
        /// </summary>
        internal static string dspEmail1;

        internal static string dspEmail2;

        internal static string MiscPhone1;

        internal static string MiscPhone2;

        internal static string CellPhoneNumber;

        internal static string Group;

        internal static string GroupForm;

        internal static string ListName;

        internal static string DisplayName;

        internal static string Members;

        /// <summary>
        /// The runtime runs this static constructor once, before the first access to a field
        /// declared here. Readers therefore see the assigned values rather than null, unless a
        /// field is reassigned later.
        /// </summary>
        static CommonContactsLiterals()
        {
            FirstName = "FirstName";
            MiddleInitial = "MiddleInitial";
            LastName = "LastName";
            AltFullName = "AltFullName";
            Comment = "Comment";
            Department = "Department";
            CompanyName = "CompanyName";
            JobTitle = "JobTitle";
            InternetAddress = "InternetAddress";
            PhoneNumber_6 = "PhoneNumber_6";
            OfficePhoneNumber = "OfficePhoneNumber";
            OfficeFaxPhoneNumber = "OfficeFaxPhoneNumber";
            OfficeCity = "OfficeCity";
            OfficeZip = "OfficeZip";
            OfficeState = "OfficeState";
            OfficeStreetAddress = "OfficeStreetAddress";
            OfficeCountry = "OfficeCountry";
            PhoneNumber = "PhoneNumber";
            HomePhoneNumber2 = "HomePhoneNumber2";
            HomeFaxPhoneNumber = "HomeFaxPhoneNumber";
            City = "City";
            Country = "Country";
            Zip = "Zip";
            State = "State";
            StreetAddress = "StreetAddress";
            OtherCity = "OtherCity";
            OtherCountry = "OtherCountry";
            OtherZip = "OtherZip";
            OtherState = "OtherState";
            OtherStreetAddress = "OtherStreetAddress";
            // MailAddress and InternetAddress hold different values, so one cannot stand in for
            // the other in a lookup.
            MailAddress = "MailAddress";
            dspEmail1 = "dspEmail1";
            dspEmail2 = "dspEmail2";
            MiscPhone1 = "MiscPhone1";
            MiscPhone2 = "MiscPhone2";
            CellPhoneNumber = "CellPhoneNumber";
            Group = "Zip";
            GroupForm = "Group";
            ListName = "ListName";
            DisplayName = "DisplayName";
            Members = "Members";
        }
    }
}
