/*
 * Turns one ContactItem into an Aspose MapiContact and adds it to the PST folder chosen by path
 * and folder type. When the item carries a vCard path, the contact is loaded from that file and
 * added at once. Otherwise each group of fields (name, professional, phones, three addresses,
 * e-mail, personal and events) is copied in its own try block, so a failure in one group is logged
 * and the others still run. Photo and file attachments, categories and follow-up flags come next;
 * then the contact is added while the folder's container class is briefly switched to the contact
 * class and restored.
 */
namespace App.PstExport
{
    using System;
    using TORTEZA.SysMessagingItems;
    using Aspose.Email.Mapi;
    using PSTWriter;
    using System.IO;
    using Attachment = TORTEZA.SysMessagingItems.Attachment;

    internal partial class AppointmentPstWriter : PSTWriter
    {
        /// <summary>
        /// Returns true once the contact has been added to the folder, and false for a null item or
        /// for any exception that reaches the outer catch. Failures inside the field groups,
        /// attachments, flags or container-class changes are logged or swallowed and do not change
        /// the result.
        /// </summary>
        private bool saveContactItemToPST(ContactItem p_ContactItemObj, string p_FolderPath, FolderType p_FolderType)
        {
            // This starts as an empty contact that the field-by-field branch fills in; the vCard
            // branch replaces it with the parsed contact.
            MapiContact mapiContact = new MapiContact();
            // Holds the path returned by SaveEmbeddedMessage; it is reused across attachments, and
            // each call receives the value left by the previous one.
            string filename = null;
            string contactPath = string.Empty;
            Aspose.Email.Storage.Pst.FolderInfo asposeContactFolder = null;
            // Keeps the folder's container class as read on entry, so that it can be put back
            // after the contact is added under "IPF.Contact".
            string ContractFolderClass = null;
            

            // The folder lookup sits in its own try block, so a failure here is only logged and
            // asposeContactFolder stays null.
            try
            {
                // createAsposeFolder takes the target folder path and type; the FolderInfo it
                // returns is the folder every later step reads from and adds to.
                asposeContactFolder = createAsposeFolder(p_FolderPath, p_FolderType);
            }
            catch (Exception ex)
            {
                // Execution goes on after this log entry; with a null folder, the access to
                // ContainerClass below throws, and the outer catch logs it and returns false.
                ErrorLog.LogError("ASPOSEWriter", "saveContactItemToPST", "Error while reading contact folder from PST file due to :- " + ex.Message, ex);
            }

            try
            {
                // The null check comes after the folder lookup, so the folder is resolved, and any
                // lookup error logged, even when there is no contact to write.
                if (p_ContactItemObj == null)
                {
                    return false;
                }
                // Read before any ChangeContainerClass call, so the value restored at the end is
                // the class the folder had when this method was entered.
                ContractFolderClass = asposeContactFolder.ContainerClass;
                contactPath = p_ContactItemObj.VCardPath;

                // A non-empty vCard path takes priority: none of the item's individual properties,
                // attachments, categories or flags are applied in that case.
                if (!string.IsNullOrEmpty(contactPath))
                {
                    // If reading or parsing the vCard throws, the outer catch logs it and the
                    // method returns false, and nothing is added.
                    mapiContact = MapiContact.FromVCard(contactPath);
                    // The vCard branch adds the contact without switching the folder's container
                    // class, unlike the field-by-field branch.
                    asposeContactFolder.AddMapiMessageItem(mapiContact);
                }
                else
                {
                    // To set name info
                    try
                    {
                        // A new name set is assigned first; each string property is copied only
                        // when non-empty, so empty source values leave the defaults of that set.
                        mapiContact.NameInfo = new MapiContactNamePropertySet();
                        if (!string.IsNullOrEmpty(p_ContactItemObj.FullName))
                            mapiContact.NameInfo.DisplayName = p_ContactItemObj.FullName;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Title))
                            mapiContact.NameInfo.DisplayNamePrefix = p_ContactItemObj.Title;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Suffix))
                            mapiContact.NameInfo.Generation = p_ContactItemObj.Suffix;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.FirstName))
                            mapiContact.NameInfo.GivenName = p_ContactItemObj.FirstName;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Initials))
                            mapiContact.NameInfo.Initials = p_ContactItemObj.Initials;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.MiddleName))
                            mapiContact.NameInfo.MiddleName = p_ContactItemObj.MiddleName;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.NickName))
                            mapiContact.NameInfo.Nickname = p_ContactItemObj.NickName;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.LastName))
                            mapiContact.NameInfo.Surname = p_ContactItemObj.LastName;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.FileAs))
                            mapiContact.NameInfo.FileUnder = p_ContactItemObj.FileAs;
                        // This is assigned without the emptiness test used for the strings; if the
                        // cast or assignment throws, the name fields set above remain on the
                        // contact.
                        mapiContact.NameInfo.FileUnderID = (uint)p_ContactItemObj.FileUnderId;
                    }
                    catch (Exception ex)
                    {
                        ErrorLog.LogError("ASPOSEWriter", "saveContactItemToPST", "Error while adding Name values due to :- " + ex.Message);
                    }

                    // To set professional info
                    try
                    {
                        // WebPage goes into PersonalInfo.Html; the personal-information block
                        // later writes HTMLBody to the same property, so a non-empty HTMLBody
                        // replaces this value.
                        if (!string.IsNullOrEmpty(p_ContactItemObj.WebPage))
                            mapiContact.PersonalInfo.Html = p_ContactItemObj.WebPage;
                        // The remaining properties here go into ProfessionalInfo; an exception on
                        // any of them skips the rest of this group but keeps the fields already
                        // set.
                        if (!string.IsNullOrEmpty(p_ContactItemObj.OfficeLocation))
                            mapiContact.ProfessionalInfo.OfficeLocation = p_ContactItemObj.OfficeLocation;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.AssistantName))
                            mapiContact.ProfessionalInfo.Assistant = p_ContactItemObj.AssistantName;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.CompanyName))
                            mapiContact.ProfessionalInfo.CompanyName = p_ContactItemObj.CompanyName;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Department))
                            mapiContact.ProfessionalInfo.DepartmentName = p_ContactItemObj.Department;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.ManagerName))
                            mapiContact.ProfessionalInfo.ManagerName = p_ContactItemObj.ManagerName;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Profession))
                            mapiContact.ProfessionalInfo.Profession = p_ContactItemObj.Profession;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.JobTitle))
                            mapiContact.ProfessionalInfo.Title = p_ContactItemObj.JobTitle;
                    }
                    catch (Exception ex)
                    {
                        ErrorLog.LogError("ASPOSEWriter", "saveContactItemToPST", "Error while adding PersonalInfo  due to :- " + ex.Message);
                    }

                    // To set telephone
                    try
                    {
                        // Every phone number is copied only when non-empty; names differ between
                        // the two models in places, such as PagerNumber to PagerTelephoneNumber
                        // and TTYTDDTelephoneNumber to TtyTddPhoneNumber.
                        if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessTelephoneNumber))
                            mapiContact.Telephones.BusinessTelephoneNumber = p_ContactItemObj.BusinessTelephoneNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Business2TelephoneNumber))
                            mapiContact.Telephones.Business2TelephoneNumber = p_ContactItemObj.Business2TelephoneNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.AssistantTelephoneNumber))
                            mapiContact.Telephones.AssistantTelephoneNumber = p_ContactItemObj.AssistantTelephoneNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.CallbackTelephoneNumber))
                            mapiContact.Telephones.CallbackTelephoneNumber = p_ContactItemObj.CallbackTelephoneNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.CarTelephoneNumber))
                            mapiContact.Telephones.CarTelephoneNumber = p_ContactItemObj.CarTelephoneNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.CompanyMainTelephoneNumber))
                            mapiContact.Telephones.CompanyMainTelephoneNumber = p_ContactItemObj.CompanyMainTelephoneNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.HomeTelephoneNumber))
                            mapiContact.Telephones.HomeTelephoneNumber = p_ContactItemObj.HomeTelephoneNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Home2TelephoneNumber))
                            mapiContact.Telephones.Home2TelephoneNumber = p_ContactItemObj.Home2TelephoneNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.MobileTelephoneNumber))
                            mapiContact.Telephones.MobileTelephoneNumber = p_ContactItemObj.MobileTelephoneNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.OtherTelephoneNumber))
                            mapiContact.Telephones.OtherTelephoneNumber = p_ContactItemObj.OtherTelephoneNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.PagerNumber))
                            mapiContact.Telephones.PagerTelephoneNumber = p_ContactItemObj.PagerNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.PrimaryTelephoneNumber))
                            mapiContact.Telephones.PrimaryTelephoneNumber = p_ContactItemObj.PrimaryTelephoneNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.RadioTelephoneNumber))
                            mapiContact.Telephones.RadioTelephoneNumber = p_ContactItemObj.RadioTelephoneNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.TelexNumber))
                            mapiContact.Telephones.TelexNumber = p_ContactItemObj.TelexNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.TTYTDDTelephoneNumber))
                            mapiContact.Telephones.TtyTddPhoneNumber = p_ContactItemObj.TTYTDDTelephoneNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.ISDNNumber))
                            mapiContact.Telephones.IsdnNumber = p_ContactItemObj.ISDNNumber;

                    }
                    catch (Exception ex)
                    {
                        ErrorLog.LogError("ASPOSEWriter", "saveContactItemToPST", "Error while adding Telephone  due to :- " + ex.Message);
                    }

                    // To set physical addresses HOme lines..............
                    try
                    {
                        // Home address parts map one to one onto HomeAddress; a part left empty in
                        // the source stays unset on the contact.
                        if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddress))
                            mapiContact.PhysicalAddresses.HomeAddress.Address = p_ContactItemObj.HomeAddress;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddressCity))
                            mapiContact.PhysicalAddresses.HomeAddress.City = p_ContactItemObj.HomeAddressCity;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddressCountry))
                            mapiContact.PhysicalAddresses.HomeAddress.Country = p_ContactItemObj.HomeAddressCountry;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddressCountryCode))
                            mapiContact.PhysicalAddresses.HomeAddress.CountryCode = p_ContactItemObj.HomeAddressCountryCode;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddressPostalCode))
                            mapiContact.PhysicalAddresses.HomeAddress.PostalCode = p_ContactItemObj.HomeAddressPostalCode;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddressPostOfficeBox))
                            mapiContact.PhysicalAddresses.HomeAddress.PostOfficeBox = p_ContactItemObj.HomeAddressPostOfficeBox;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddressState))
                            mapiContact.PhysicalAddresses.HomeAddress.StateOrProvince = p_ContactItemObj.HomeAddressState;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddressStreet))
                            mapiContact.PhysicalAddresses.HomeAddress.Street = p_ContactItemObj.HomeAddressStreet;
                    }
                    catch (Exception ex)
                    {
                        ErrorLog.LogError("ASPOSEWriter", "saveContactItemToPST", "Error while adding HomeAddress  due to :- " + ex.Message);
                    }

                    // To set physical addresses Business/work lines..............
                    try
                    {
                        // Business address parts go to WorkAddress; the country code is read from
                        // WorkAddressCountryCode while every other part comes from a
                        // BusinessAddress property.
                        if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddress))
                            mapiContact.PhysicalAddresses.WorkAddress.Address = p_ContactItemObj.BusinessAddress;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddressCity))
                            mapiContact.PhysicalAddresses.WorkAddress.City = p_ContactItemObj.BusinessAddressCity;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddressCountry))
                            mapiContact.PhysicalAddresses.WorkAddress.Country = p_ContactItemObj.BusinessAddressCountry;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.WorkAddressCountryCode))
                            mapiContact.PhysicalAddresses.WorkAddress.CountryCode = p_ContactItemObj.WorkAddressCountryCode;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddressPostalCode))
                            mapiContact.PhysicalAddresses.WorkAddress.PostalCode = p_ContactItemObj.BusinessAddressPostalCode;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddressPostOfficeBox))
                            mapiContact.PhysicalAddresses.WorkAddress.PostOfficeBox = p_ContactItemObj.BusinessAddressPostOfficeBox;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddressState))
                            mapiContact.PhysicalAddresses.WorkAddress.StateOrProvince = p_ContactItemObj.BusinessAddressState;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddressStreet))
                            mapiContact.PhysicalAddresses.WorkAddress.Street = p_ContactItemObj.BusinessAddressStreet;
                    }
                    catch (Exception ex)
                    {
                        ErrorLog.LogError("ASPOSEWriter", "saveContactItemToPST", "Error while adding WorkAddress  due to :- " + ex.Message);
                    }

                    // To set physical addresses Other lines..............
                    try
                    {
                        // The Other address is handled like the home and work ones, each part
                        // copied only when non-empty.
                        if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddress))
                            mapiContact.PhysicalAddresses.OtherAddress.Address = p_ContactItemObj.OtherAddress;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddressCity))
                            mapiContact.PhysicalAddresses.OtherAddress.City = p_ContactItemObj.OtherAddressCity;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddressCountry))
                            mapiContact.PhysicalAddresses.OtherAddress.Country = p_ContactItemObj.OtherAddressCountry;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddressCountryCode))
                            mapiContact.PhysicalAddresses.OtherAddress.CountryCode = p_ContactItemObj.OtherAddressCountryCode;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddressPostalCode))
                            mapiContact.PhysicalAddresses.OtherAddress.PostalCode = p_ContactItemObj.OtherAddressPostalCode;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddressPostOfficeBox))
                            mapiContact.PhysicalAddresses.OtherAddress.PostOfficeBox = p_ContactItemObj.OtherAddressPostOfficeBox;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddressState))
                            mapiContact.PhysicalAddresses.OtherAddress.StateOrProvince = p_ContactItemObj.OtherAddressState;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddressStreet))
                            mapiContact.PhysicalAddresses.OtherAddress.Street = p_ContactItemObj.OtherAddressStreet;
                    }
                    catch (Exception ex)
                    {
                        ErrorLog.LogError("ASPOSEWriter", "saveContactItemToPST", "Error while adding OtherAddress  due to :- " + ex.Message);
                    }

                    // To set Email lines
                    try
                    {
                        // The first e-mail address, its type and its display name are each written
                        // both to Email1 and to DefaultEmailAddress, so the default entry follows
                        // Email1 field by field.
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Email1Address))
                        {
                            mapiContact.ElectronicAddresses.Email1.EmailAddress = p_ContactItemObj.Email1Address;
                            mapiContact.ElectronicAddresses.DefaultEmailAddress.EmailAddress = p_ContactItemObj.Email1Address;
                        }
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Email1AddressType))
                        {
                            mapiContact.ElectronicAddresses.Email1.AddressType = p_ContactItemObj.Email1AddressType;
                            mapiContact.ElectronicAddresses.DefaultEmailAddress.AddressType = p_ContactItemObj.Email1AddressType;
                        }
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Email1DisplayName))
                        {
                            mapiContact.ElectronicAddresses.Email1.DisplayName = p_ContactItemObj.Email1DisplayName;
                            mapiContact.ElectronicAddresses.DefaultEmailAddress.DisplayName = p_ContactItemObj.Email1DisplayName;
                            // This runs only when Email1DisplayName is non-empty, and it copies
                            // Email2DisplayName, which can itself be null or empty, into the
                            // original display name.
                            mapiContact.ElectronicAddresses.DefaultEmailAddress.OriginalDisplayName = p_ContactItemObj.Email2DisplayName;
                        }
                        // Email2 and Email3 fill only their own slots and never touch
                        // DefaultEmailAddress.
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Email2Address))
                            mapiContact.ElectronicAddresses.Email2.EmailAddress = p_ContactItemObj.Email2Address;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Email2AddressType))
                            mapiContact.ElectronicAddresses.Email2.AddressType = p_ContactItemObj.Email2AddressType;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Email2DisplayName))
                            mapiContact.ElectronicAddresses.Email2.DisplayName = p_ContactItemObj.Email2DisplayName;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Email3Address))
                            mapiContact.ElectronicAddresses.Email3.EmailAddress = p_ContactItemObj.Email3Address;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Email3AddressType))
                            mapiContact.ElectronicAddresses.Email3.AddressType = p_ContactItemObj.Email3AddressType;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Email3DisplayName))
                            mapiContact.ElectronicAddresses.Email3.DisplayName = p_ContactItemObj.Email3DisplayName;
                        // Fax numbers sit under ElectronicAddresses rather than Telephones in this
                        // model, so they are set in this group.
                        if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessFaxNumber))
                            mapiContact.ElectronicAddresses.BusinessFax.FaxNumber = p_ContactItemObj.BusinessFaxNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.HomeFaxNumber))
                            mapiContact.ElectronicAddresses.HomeFax.FaxNumber = p_ContactItemObj.HomeFaxNumber;
                    }
                    catch (Exception ex)
                    {
                        ErrorLog.LogError("ASPOSEWriter", "saveContactItemToPST", "Error while adding adding Email address due to :- " + ex.Message);
                    }

                    // TO set personal information
                    try
                    {
                        // Personal-information fields are copied only when non-empty; a failure
                        // anywhere here also skips the Birthday and Anniversary steps that follow
                        // in the same try block.
                        if (!string.IsNullOrEmpty(p_ContactItemObj.ContactAccount))
                            mapiContact.PersonalInfo.Account = p_ContactItemObj.ContactAccount;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.IMAddress))
                            mapiContact.PersonalInfo.InstantMessagingAddress = p_ContactItemObj.IMAddress;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.InternetFreeBusyAddress))
                            mapiContact.PersonalInfo.FreeBusyLocation = p_ContactItemObj.InternetFreeBusyAddress;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.FTPSite))
                            mapiContact.PersonalInfo.FtpSite = p_ContactItemObj.FTPSite;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessHomePage))
                            mapiContact.PersonalInfo.BusinessHomePage = p_ContactItemObj.BusinessHomePage;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.ComputerNetworkName))
                            mapiContact.PersonalInfo.ComputerNetworkName = p_ContactItemObj.ComputerNetworkName;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.CustomerID))
                            mapiContact.PersonalInfo.CustomerId = p_ContactItemObj.CustomerID;
                        // The test is on the string form of Gender, so it skips only when that
                        // string is empty; the value is then cast straight to MapiContactGender.
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Gender.ToString()))
                            mapiContact.PersonalInfo.Gender = (MapiContactGender)p_ContactItemObj.Gender;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.GovernmentIDNumber))
                            mapiContact.PersonalInfo.GovernmentIdNumber = p_ContactItemObj.GovernmentIDNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Hobby))
                            mapiContact.PersonalInfo.Hobbies = p_ContactItemObj.Hobby;
                        // Because this runs after the professional block, a non-empty HTMLBody
                        // overwrites any WebPage value already stored in Html.
                        if (!string.IsNullOrEmpty(p_ContactItemObj.HTMLBody))
                            mapiContact.PersonalInfo.Html = p_ContactItemObj.HTMLBody;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Language))
                            mapiContact.PersonalInfo.Language = p_ContactItemObj.Language;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Location))
                            mapiContact.PersonalInfo.Location = p_ContactItemObj.Location;
                        // The item's Body becomes the contact's notes text.
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Body))
                            mapiContact.PersonalInfo.Notes = p_ContactItemObj.Body;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.OrganizationalIDNumber))
                            mapiContact.PersonalInfo.OrganizationalIdNumber = p_ContactItemObj.OrganizationalIDNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.PersonalHomePage))
                            mapiContact.PersonalInfo.PersonalHomePage = p_ContactItemObj.PersonalHomePage;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.ReferredBy))
                            mapiContact.PersonalInfo.ReferredByName = p_ContactItemObj.ReferredBy;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Spouse))
                            mapiContact.PersonalInfo.SpouseName = p_ContactItemObj.Spouse;

                        // for event

                        if (!string.IsNullOrEmpty(p_ContactItemObj.Birthday.ToString()))
                            mapiContact.Events.Birthday = p_ContactItemObj.Birthday;
                        // As with Birthday, the check is on the string form of the value, and the
                        // value is assigned to WeddingAnniversary unchanged.
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Anniversary.ToString()))
                            mapiContact.Events.WeddingAnniversary = p_ContactItemObj.Anniversary;


                    }
                    catch (Exception ex)
                    {
                        ErrorLog.LogError("ASPOSEWriter", "saveContactItemToPST", "Error while adding personal imformation due to :- " + ex.Message);
                    }


                    // The attachment loop has two levels of catch with no logging: one bad
                    // attachment is skipped, and an error in enumerating the collection ends the
                    // loop; the contact is still added in both cases.
                    try
                    {
                        if (p_ContactItemObj.Attachments != null)
                        {
                            foreach (Attachment curAttachment in p_ContactItemObj.Attachments)
                            {
                                try
                                {
                                    // An attachment marked as the contact photo becomes the
                                    // contact's picture and is not added as an ordinary
                                    // attachment.
                                    if (curAttachment.AttachmentContactPhoto)
                                    {
                                        string extension = null;
                                        // The extension comes from Extension, or else from
                                        // FileName at its last dot, dot included; for example,
                                        // "me.photo.JPG" gives ".JPG", which matches ".jpg" in the
                                        // case-insensitive test below.
                                        if (!string.IsNullOrEmpty(curAttachment.Extension))
                                            extension = curAttachment.Extension;
                                        else if (!string.IsNullOrEmpty(curAttachment.FileName) && curAttachment.FileName.Contains("."))
                                            extension = curAttachment.FileName.Substring(curAttachment.FileName.LastIndexOf('.'));
                                        // When no extension was found, extension is null, the
                                        // Equals call throws, and the per-attachment catch skips
                                        // this photo without a log entry.
                                        MapiContactPhoto profile = null;
                                        // Only these five extensions give a photo; any other, such
                                        // as ".png" or ".tif", leaves profile null and the contact
                                        // keeps no picture from this attachment.
                                        if (extension.Equals(".jpg", StringComparison.OrdinalIgnoreCase) || extension.Equals(".jpeg", StringComparison.OrdinalIgnoreCase))
                                            profile = new MapiContactPhoto(curAttachment.AsArray, MapiContactPhotoImageFormat.Jpeg);
                                        else if (extension.Equals(".bmp", StringComparison.OrdinalIgnoreCase))
                                            profile = new MapiContactPhoto(curAttachment.AsArray, MapiContactPhotoImageFormat.Bmp);
                                        else if (extension.Equals(".gif", StringComparison.OrdinalIgnoreCase))
                                            profile = new MapiContactPhoto(curAttachment.AsArray, MapiContactPhotoImageFormat.Gif);
                                        else if (extension.Equals(".tiff", StringComparison.OrdinalIgnoreCase))
                                            profile = new MapiContactPhoto(curAttachment.AsArray, MapiContactPhotoImageFormat.Tiff);
                                        else if (extension.Equals(".wmf", StringComparison.OrdinalIgnoreCase))
                                            profile = new MapiContactPhoto(curAttachment.AsArray, MapiContactPhotoImageFormat.Wmf);

                                        // When several attachments are marked as photos, each
                                        // recognised one replaces the previous, so the last one
                                        // wins.
                                        if (profile != null)
                                            mapiContact.Photo = profile;
                                    }
                                    else if (curAttachment.AsArray != null)
                                    {
                                        // Attachments that already hold their bytes are added
                                        // under their own file name.
                                        mapiContact.Attachments.Add(curAttachment.FileName, curAttachment.AsArray);
                                    }
                                    else if (curAttachment.AsArray == null
                                        && curAttachment.IsEmbeded) // It might is save in temp file.
                                    {
                                        // An embedded attachment without bytes goes through
                                        // SaveEmbeddedMessage, which returns a file path; that
                                        // path is stored back into filename, so the next embedded
                                        // attachment receives it as input.
                                        filename = SaveEmbeddedMessage(filename, curAttachment);
                                        // Only the file-name part of the returned path is used as
                                        // the attachment name inside the contact.
                                        string fileNameToMove = Path.GetFileName(filename);
                                        // The bytes are read before the file is deleted; reversing
                                        // these two steps would leave nothing to read.
                                        mapiContact.Attachments.Add(fileNameToMove, File.ReadAllBytes(filename));
                                        File.Delete(filename);
                                    }
                                }
                                catch
                                {

                                }
                            }
                        }
                    }
                    catch
                    {
                    }

                    try
                    {
                        // followUpOptions stays null unless a flag request is present, and the
                        // code below uses that null to decide whether to swap in the flagged copy.
                        FollowUpOptions followUpOptions = null;
                        // The stream is used only to hold the MSG form of the contact between Save
                        // and FromStream.
                        MemoryStream memoryStream = new MemoryStream();
                        if (p_ContactItemObj.FlagRequest != null)
                        {
                            try
                            {
                                // The options are built from the flag request, creation time, due
                                // date and reminder time; if construction fails the error is
                                // logged and followUpOptions stays null.
                                followUpOptions = new FollowUpOptions(p_ContactItemObj.FlagRequest, p_ContactItemObj.CreationTime, p_ContactItemObj.FlagDueBy, p_ContactItemObj.ReminderTime);
                                // The recipients' flag request and reminder time are set to the
                                // same values as the sender side.
                                followUpOptions.RecipientsFlagRequest = p_ContactItemObj.FlagRequest;
                                followUpOptions.RecipientsReminderTime = p_ContactItemObj.ReminderTime;
                            }
                            catch (Exception ex)
                            {
                                ErrorLog.LogError("ASPOSEWriter", "saveContactItemToPST", "Error while adding categories to Contacts :- " + ex.Message);
                            }
                        }

                        // for Category

                        try
                        {
                            // Categories are split on commas and semicolons with empty entries
                            // dropped, but not trimmed: "Work;;Friends, VIP" gives "Work",
                            // "Friends" and " VIP", the last keeping its leading space.
                            if (!string.IsNullOrEmpty(p_ContactItemObj.Categories))
                            {
                                char[] splitChar = { ',', ';' };
                                string[] catg = p_ContactItemObj.Categories.Split(splitChar, StringSplitOptions.RemoveEmptyEntries);
                                // Categories are set before the contact is saved to the stream, so
                                // a flagged copy rebuilt from that stream still carries them.
                                mapiContact.Categories = catg;

                            }
                        }
                        catch (Exception ex)
                        {
                            ErrorLog.LogError("ASPOSEWriter", "saveContactItemToPST", "Error while adding categories to Contacts :- " + ex.Message);
                        }

                        // The contact is serialized to MSG in memory, and the stream is rewound so
                        // that FromStream reads from the start. The flags are applied to this
                        // MapiMessage, which then replaces mapiContact.
                        mapiContact.Save(memoryStream, Aspose.Email.Mapi.ContactSaveFormat.Msg);
                        // Save leaves the stream position at the end of the written data, so it is
                        // reset to zero here.
                        memoryStream.Position = 0;
                        MapiMessage mapiMessage = MapiMessage.FromStream(memoryStream);

                        try
                        {
                            // SetOptions is called even when followUpOptions is null; any
                            // exception here or in the conversion below is swallowed, and
                            // mapiContact keeps the unflagged contact.
                            FollowUpManager.SetOptions(mapiMessage, followUpOptions);
                            // Without follow-up options the original mapiContact is kept; with
                            // them it is replaced by the flagged message converted back and cast
                            // to MapiContact.
                            if (followUpOptions != null)
                                mapiContact = (MapiContact)mapiMessage.ToMapiMessageItem();
                        }
                        catch (Exception) { }
                    }
                    catch (Exception ex)
                    {
                        ErrorLog.LogError("ASPOSEWriter", "saveContactItemToPST", "Error while adding categories to Contacts :- " + ex.Message);
                    }

                    try
                    {
                        // The folder is switched to the contact container class only for the
                        // duration of the add below; a failure to switch is ignored and the add is
                        // still attempted.
                        asposeContactFolder.ChangeContainerClass("IPF.Contact");

                    }
                    catch
                    {

                    }

                    // This add is outside any inner try, so if it throws the outer catch logs it
                    // and the method returns false.
                    asposeContactFolder.AddMapiMessageItem(mapiContact);
                    try
                    {
                        // Puts back the class read on entry, so after the add the folder reports
                        // the class it had before; a failure to restore is ignored.
                        asposeContactFolder.ChangeContainerClass(ContractFolderClass);

                    }
                    catch
                    {

                    }
                }

                // The relative file name is resolved against the process's current directory, and
                // a file by that name is removed if present on both the vCard and the
                // field-by-field paths.
                if (File.Exists("MapiContactWithOptions.msg"))
                {
                    File.Delete("MapiContactWithOptions.msg");
                }

            }
            catch (Exception ex)
            {
                // Catches the null-folder case, vCard loading errors and failures of the final
                // add, and reports them all as false.
                ErrorLog.LogError("ASPOSEWriter", "saveContactItemToPST", "Error while adding personal imformation due to :- " + ex.Message);
                return false;
            }
            finally
            {
                // Runs on every exit, including the early return for a null item and the return
                // after an error.
                mapiContact = null;
            }
            // Reached only when the outer block completed, which means the contact was added to
            // the folder.
            return true;
        }
    }
}
