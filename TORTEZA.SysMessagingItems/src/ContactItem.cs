/*
 * Holds one contact, as a reader raises it through eventContactFound or returns it from
 * IReader2.GetContact, in flat fields: names, phone numbers, three address blocks and three email
 * slots. As a GenericMessageItem it can go to a writer in CreateParams. Unlike AppointmentItem it
 * has no BodyFormat or RTF field, so Body, HTMLBody and Notes are its only text forms.
 */
using System;
using System.Collections;

namespace TORTEZA.SysMessagingItems
{
    [Serializable]
    public class ContactItem : GenericMessageItem
    {
        public ContactID Contact_ID;
        public string AssistantName;
        public string AssistantTelephoneNumber;
        public string Body;
        public string Business2TelephoneNumber;
        /// <summary>
        /// BusinessAddress holds the whole address and the fields after it hold its parts. Nothing
        /// here keeps the two in step, so either may be filled without the other.
        /// </summary>
        public string BusinessAddress;
        public string BusinessAddressCity;
        public string BusinessAddressCountry;
        public string BusinessAddressPostalCode;
        public string BusinessAddressPostOfficeBox;
        public string BusinessAddressState;
        public string BusinessAddressStreet;
        public string BusinessFaxNumber;
        public string BusinessHomePage;
        public string BusinessTelephoneNumber;
        public string CallbackTelephoneNumber;
        public string CarTelephoneNumber;
        public string Categories;
        public string CompanyMainTelephoneNumber;
        public string CompanyName;
        public string ComputerNetworkName;
        public string ContactAccount;
        public string CustomerID;
        public string Department;
        /// <summary>
        /// Each email slot is an address, its address type and its display name; the three slots
        /// are independent fields.
        /// </summary>
        public string Email1Address;
        public string Email1AddressType;
        public string Email1DisplayName;
        public string Email2Address;
        public string Email2AddressType;
        public string Email2DisplayName;
        public string Email3Address;
        public string Email3AddressType;
        public string Email3DisplayName;
        public string FileAs;
        public string FirstName;
        public string FTPSite;
        public string FullName;
        public string GovernmentIDNumber;
        public string Hobby;
        public string Home2TelephoneNumber;
        public string HomeAddress;
        public string HomeAddressCity;
        public string HomeAddressCountry;
        public string HomeAddressCountryCode;
        public string HomeAddressPostalCode;
        public string HomeAddressPostOfficeBox;
        public string HomeAddressState;
        public string HomeAddressStreet;
        public string HomeFaxNumber;
        public string HomeTelephoneNumber;
        public string HTMLBody;
        public string IMAddress;
        public string Initials;
        public string InternetFreeBusyAddress;
        public string ISDNNumber;
        public string JobTitle;
        public string Language;
        public string LastName;
        public string Location;
        public string ManagerName;
        public string MiddleName;
        public string MobileTelephoneNumber;
        public string NickName;
        public string OfficeLocation;
        public string OrganizationalIDNumber;
        public string OtherAddress;
        public string OtherAddressCity;
        public string OtherAddressCountry;
        public string OtherAddressCountryCode;
        public string OtherAddressPostalCode;
        public string OtherAddressPostOfficeBox;
        public string OtherAddressState;
        public string OtherAddressStreet;
        public string OtherTelephoneNumber;
        public string PagerNumber;
        public string PersonalHomePage;
        public string PrimaryTelephoneNumber;
        public string Profession;
        public string RadioTelephoneNumber;
        public string ReferredBy;
        public string Spouse;
        public string Suffix;
        public string TelexNumber;
        public string Title;
        public string TTYTDDTelephoneNumber;
        public string VCardPath;
        public string WebPage;
        /// <summary>
        /// The business address block has no country code field of its own; its code is kept here,
        /// under the work address name.
        /// </summary>
        public string WorkAddressCountryCode;
        public string Notes;
        public string SenderEmailAddress;
        public string To;
        public string Subject;

        /// <summary>
        /// FileUnderId and Gender are plain ints; no enum here defines their values.
        /// </summary>
        public int FileUnderId;
        public int Gender;
        /// <summary>
        /// A missing birthday, anniversary or other date holds DateTime.MinValue, since DateTime
        /// cannot be null. Compare with MinValue, as the mail code does, to tell that a date is
        /// absent.
        /// </summary>
        public DateTime Birthday;
        public DateTime Anniversary;
        public DateTime CreationTime;
        public DateTime SentOn;
        public int Size;
        /// <summary>Whether the contact's activity is kept in the journal.</summary>
        public bool Journal;

        /// <summary>
        /// FlagRequest is free text, while the due date and reminder below are DateTime with the
        /// same MinValue default.
        /// </summary>
        public string FlagRequest;
        public DateTime FlagDueBy;
        public DateTime ReminderTime;

        /// <summary>The contact's attachments, each an Attachment.</summary>
        public ArrayList Attachments;
    }
}
