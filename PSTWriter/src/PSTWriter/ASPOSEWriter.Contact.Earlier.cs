/*
 * Writes one contact item into a PST folder through the Aspose.Email library, as part of the
 * writer's partial class. The target folder is looked up first. A contact that carries a vCard
 * path is imported from that file as it is; otherwise a MapiContact is built field by field from
 * the source item, in sections that each log or swallow their own errors. The built contact is
 * then round-tripped through an in-memory MSG so that follow-up flag, reminder and category
 * settings can be applied to a MapiMessage. That message is filed while the folder's container
 * class is switched to IPF.Contact, and the class is restored afterwards. The method returns false
 * only for a null item or when an exception reaches the outermost handler.
 */
using System;

namespace PSTWriter
{
    internal partial class ASPOSEWriter : PSTWriter
    {
        /// <summary>
        /// Returns false when the item is null or when an exception reaches the outer catch, for
        /// example because the folder could not be obtained. Otherwise it returns true, even if
        /// some sections below logged errors and were left partly filled. Source strings that are
        /// null or empty are skipped, so the library's defaults stand for those fields.
        /// </summary>
        private bool saveContactItemToPST(TORTEZA.SysMessagingItems.ContactItem p_ContactItemObj, string p_FolderPath, TORTEZA.SysMessagingItems.FolderType p_FolderType)
        {
            // Created up front so the field-mapping branch can fill it; the vCard branch replaces
            // it with the instance read from the file.
            Aspose.Email.Mapi.MapiContact objMapiContact = new Aspose.Email.Mapi.MapiContact();
            // Holds the path of the last embedded attachment written to disk. It is passed back
            // into CreateEmbeddedAttachment for each embedded attachment, so the value from a
            // previous attachment carries over to the next call.
            string tmpSaveTo = null;
            string vCardpath = string.Empty;
            // Stays null if the folder call below throws; the first use of it then throws inside
            // the main try, which logs and returns false.
            Aspose.Email.Storage.Pst.FolderInfo objFolder = null;
            // Captured before any container class change so the folder can be given its own class
            // back after the contact is added.
            string strOriginalContainerclass = null;

            try
            {
                // This runs before the null check on the item, so the folder lookup happens even
                // for a null contact.
                objFolder = createAsposeFolder(p_FolderPath, p_FolderType);
            }
            catch (Exception ex)
            {
                // The error is only logged here, and execution continues with objFolder still
                // null.
                m_objLogFile.LogError("ASPOSEWriter", "saveContactItemToPST", "Error while reading contact folder from PST file due to :- " + ex.Message, ex);
            }
            try
            {
                if (p_ContactItemObj == null)
                {
                    return false;
                }
                // With objFolder null this dereference throws, and the outer catch turns that into
                // a logged error and a false result.
                strOriginalContainerclass = objFolder.ContainerClass;
                vCardpath = p_ContactItemObj.VCardPath;
                // A vCard path takes priority. The contact is read from that file and added
                // directly, and none of the field mapping, follow-up options, categories or
                // container class switching below is applied to it.
                if (!string.IsNullOrEmpty(vCardpath))
                {
                    objMapiContact = Aspose.Email.Mapi.MapiContact.FromVCard(vCardpath);
                    // The vCard contact goes into the folder under its existing container class,
                    // since the switch to IPF.Contact happens only in the other branch.
                    objFolder.AddMapiMessageItem(objMapiContact);
                }
                else
                {

                    // Add NameInfo
                    try
                    {
                        // A fresh name property set is assigned before any of its members are
                        // written. Each section from here on has its own try, so an exception
                        // stops only the rest of that section, and the later sections still run.
                        objMapiContact.NameInfo = new Aspose.Email.Mapi.MapiContactNamePropertySet();
                        if (!string.IsNullOrEmpty(p_ContactItemObj.FullName))
                            objMapiContact.NameInfo.DisplayName = p_ContactItemObj.FullName;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Title))
                            objMapiContact.NameInfo.DisplayNamePrefix = p_ContactItemObj.Title;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Suffix))
                            objMapiContact.NameInfo.Generation = p_ContactItemObj.Suffix;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.FirstName))
                            objMapiContact.NameInfo.GivenName = p_ContactItemObj.FirstName;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Initials))
                            objMapiContact.NameInfo.Initials = p_ContactItemObj.Initials;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.MiddleName))
                            objMapiContact.NameInfo.MiddleName = p_ContactItemObj.MiddleName;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.NickName))
                            objMapiContact.NameInfo.Nickname = p_ContactItemObj.NickName;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.LastName))
                            objMapiContact.NameInfo.Surname = p_ContactItemObj.LastName;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.FileAs))
                            objMapiContact.NameInfo.FileUnder = p_ContactItemObj.FileAs;
                        // Unlike the string fields, this value is written unconditionally, cast to
                        // uint.
                        objMapiContact.NameInfo.FileUnderID = (uint)p_ContactItemObj.FileUnderId;
                    }
                    catch (Exception ex)
                    {
                        // Only the message text is logged here, not the exception object, unlike
                        // the folder error above.
                        m_objLogFile.LogError("ASPOSEWriter", "saveContactItemToPST", "Error while adding Name values due to :- " + ex.Message);
                    }

                    // Add PersonalInfo and ProfessionalInfo
                    try
                    {
                        // WebPage is stored in PersonalInfo.Html. The HTMLBody mapping in the
                        // later personal section writes the same property and wins when both are
                        // non-empty.
                        if (!string.IsNullOrEmpty(p_ContactItemObj.WebPage))
                            objMapiContact.PersonalInfo.Html = p_ContactItemObj.WebPage;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.OfficeLocation))
                            objMapiContact.ProfessionalInfo.OfficeLocation = p_ContactItemObj.OfficeLocation;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.AssistantName))
                            objMapiContact.ProfessionalInfo.Assistant = p_ContactItemObj.AssistantName;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.CompanyName))
                            objMapiContact.ProfessionalInfo.CompanyName = p_ContactItemObj.CompanyName;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Department))
                            objMapiContact.ProfessionalInfo.DepartmentName = p_ContactItemObj.Department;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.ManagerName))
                            objMapiContact.ProfessionalInfo.ManagerName = p_ContactItemObj.ManagerName;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Profession))
                            objMapiContact.ProfessionalInfo.Profession = p_ContactItemObj.Profession;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.JobTitle))
                            objMapiContact.ProfessionalInfo.Title = p_ContactItemObj.JobTitle;

                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError("ASPOSEWriter", "saveContactItemToPST", "Error while adding PersonalInfo  due to :- " + ex.Message);
                    }

                    //Add Telephones
                    try
                    {
                        // Each source number goes to the telephone slot of matching meaning.
                        // PagerNumber, TTYTDDTelephoneNumber and ISDNNumber land in slots whose
                        // names are spelled differently from the source.
                        if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessTelephoneNumber))
                            objMapiContact.Telephones.BusinessTelephoneNumber = p_ContactItemObj.BusinessTelephoneNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Business2TelephoneNumber))
                            objMapiContact.Telephones.Business2TelephoneNumber = p_ContactItemObj.Business2TelephoneNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.AssistantTelephoneNumber))
                            objMapiContact.Telephones.AssistantTelephoneNumber = p_ContactItemObj.AssistantTelephoneNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.CallbackTelephoneNumber))
                            objMapiContact.Telephones.CallbackTelephoneNumber = p_ContactItemObj.CallbackTelephoneNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.CarTelephoneNumber))
                            objMapiContact.Telephones.CarTelephoneNumber = p_ContactItemObj.CarTelephoneNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.CompanyMainTelephoneNumber))
                            objMapiContact.Telephones.CompanyMainTelephoneNumber = p_ContactItemObj.CompanyMainTelephoneNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.HomeTelephoneNumber))
                            objMapiContact.Telephones.HomeTelephoneNumber = p_ContactItemObj.HomeTelephoneNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Home2TelephoneNumber))
                            objMapiContact.Telephones.Home2TelephoneNumber = p_ContactItemObj.Home2TelephoneNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.MobileTelephoneNumber))
                            objMapiContact.Telephones.MobileTelephoneNumber = p_ContactItemObj.MobileTelephoneNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.OtherTelephoneNumber))
                            objMapiContact.Telephones.OtherTelephoneNumber = p_ContactItemObj.OtherTelephoneNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.PagerNumber))
                            objMapiContact.Telephones.PagerTelephoneNumber = p_ContactItemObj.PagerNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.PrimaryTelephoneNumber))
                            objMapiContact.Telephones.PrimaryTelephoneNumber = p_ContactItemObj.PrimaryTelephoneNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.RadioTelephoneNumber))
                            objMapiContact.Telephones.RadioTelephoneNumber = p_ContactItemObj.RadioTelephoneNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.TelexNumber))
                            objMapiContact.Telephones.TelexNumber = p_ContactItemObj.TelexNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.TTYTDDTelephoneNumber))
                            objMapiContact.Telephones.TtyTddPhoneNumber = p_ContactItemObj.TTYTDDTelephoneNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.ISDNNumber))
                            objMapiContact.Telephones.IsdnNumber = p_ContactItemObj.ISDNNumber;
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError("ASPOSEWriter", "saveContactItemToPST", "Error while adding Telephone  due to :- " + ex.Message);
                    }

                    //Add HomeAddress
                    try
                    {
                        // The three address sections have the same shape and write to HomeAddress,
                        // WorkAddress and OtherAddress of PhysicalAddresses; a missing piece
                        // leaves that part of the address at its default.
                        if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddress))
                            objMapiContact.PhysicalAddresses.HomeAddress.Address = p_ContactItemObj.HomeAddress;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddressCity))
                            objMapiContact.PhysicalAddresses.HomeAddress.City = p_ContactItemObj.HomeAddressCity;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddressCountry))
                            objMapiContact.PhysicalAddresses.HomeAddress.Country = p_ContactItemObj.HomeAddressCountry;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddressCountryCode))
                            objMapiContact.PhysicalAddresses.HomeAddress.CountryCode = p_ContactItemObj.HomeAddressCountryCode;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddressPostalCode))
                            objMapiContact.PhysicalAddresses.HomeAddress.PostalCode = p_ContactItemObj.HomeAddressPostalCode;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddressPostOfficeBox))
                            objMapiContact.PhysicalAddresses.HomeAddress.PostOfficeBox = p_ContactItemObj.HomeAddressPostOfficeBox;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddressState))
                            objMapiContact.PhysicalAddresses.HomeAddress.StateOrProvince = p_ContactItemObj.HomeAddressState;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddressStreet))
                            objMapiContact.PhysicalAddresses.HomeAddress.Street = p_ContactItemObj.HomeAddressStreet;
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError("ASPOSEWriter", "saveContactItemToPST", "Error while adding HomeAddress  due to :- " + ex.Message);
                    }

                    //Add BusinessAddress
                    try
                    {
                        if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddress))
                            objMapiContact.PhysicalAddresses.WorkAddress.Address = p_ContactItemObj.BusinessAddress;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddressCity))
                            objMapiContact.PhysicalAddresses.WorkAddress.City = p_ContactItemObj.BusinessAddressCity;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddressCountry))
                            objMapiContact.PhysicalAddresses.WorkAddress.Country = p_ContactItemObj.BusinessAddressCountry;
                        // The work country code comes from WorkAddressCountryCode, while the other
                        // work fields use the Business prefix.
                        if (!string.IsNullOrEmpty(p_ContactItemObj.WorkAddressCountryCode))
                            objMapiContact.PhysicalAddresses.WorkAddress.CountryCode = p_ContactItemObj.WorkAddressCountryCode;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddressPostalCode))
                            objMapiContact.PhysicalAddresses.WorkAddress.PostalCode = p_ContactItemObj.BusinessAddressPostalCode;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddressPostOfficeBox))
                            objMapiContact.PhysicalAddresses.WorkAddress.PostOfficeBox = p_ContactItemObj.BusinessAddressPostOfficeBox;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddressState))
                            objMapiContact.PhysicalAddresses.WorkAddress.StateOrProvince = p_ContactItemObj.BusinessAddressState;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddressStreet))
                            objMapiContact.PhysicalAddresses.WorkAddress.Street = p_ContactItemObj.BusinessAddressStreet;
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError("ASPOSEWriter", "saveContactItemToPST", "Error while adding WorkAddress  due to :- " + ex.Message);
                    }

                    //Add OtherAddress
                    try
                    {
                        if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddress))
                            objMapiContact.PhysicalAddresses.OtherAddress.Address = p_ContactItemObj.OtherAddress;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddressCity))
                            objMapiContact.PhysicalAddresses.OtherAddress.City = p_ContactItemObj.OtherAddressCity;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddressCountry))
                            objMapiContact.PhysicalAddresses.OtherAddress.Country = p_ContactItemObj.OtherAddressCountry;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddressCountryCode))
                            objMapiContact.PhysicalAddresses.OtherAddress.CountryCode = p_ContactItemObj.OtherAddressCountryCode;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddressPostalCode))
                            objMapiContact.PhysicalAddresses.OtherAddress.PostalCode = p_ContactItemObj.OtherAddressPostalCode;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddressPostOfficeBox))
                            objMapiContact.PhysicalAddresses.OtherAddress.PostOfficeBox = p_ContactItemObj.OtherAddressPostOfficeBox;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddressState))
                            objMapiContact.PhysicalAddresses.OtherAddress.StateOrProvince = p_ContactItemObj.OtherAddressState;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddressStreet))
                            objMapiContact.PhysicalAddresses.OtherAddress.Street = p_ContactItemObj.OtherAddressStreet;
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError("ASPOSEWriter", "saveContactItemToPST", "Error while adding OtherAddress  due to :- " + ex.Message);
                    }

                    //Add Email Address
                    try
                    {
                        // Email1 is also copied into DefaultEmailAddress, so the first address
                        // doubles as the default. Email2 and Email3 are written only to their own
                        // slots.
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Email1Address))
                        {
                            objMapiContact.ElectronicAddresses.Email1.EmailAddress = p_ContactItemObj.Email1Address;
                            objMapiContact.ElectronicAddresses.DefaultEmailAddress.EmailAddress = p_ContactItemObj.Email1Address;
                        }
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Email1AddressType))
                        {
                            objMapiContact.ElectronicAddresses.Email1.AddressType = p_ContactItemObj.Email1AddressType;
                            objMapiContact.ElectronicAddresses.DefaultEmailAddress.AddressType = p_ContactItemObj.Email1AddressType;
                        }
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Email1DisplayName))
                        {
                            objMapiContact.ElectronicAddresses.Email1.DisplayName = p_ContactItemObj.Email1DisplayName;
                            objMapiContact.ElectronicAddresses.DefaultEmailAddress.DisplayName = p_ContactItemObj.Email1DisplayName;
                            // The first address's display name is also stored as the default
                            // address's original display name.
                            objMapiContact.ElectronicAddresses.DefaultEmailAddress.OriginalDisplayName = p_ContactItemObj.Email1DisplayName;
                        }
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Email2Address))
                            objMapiContact.ElectronicAddresses.Email2.EmailAddress = p_ContactItemObj.Email2Address;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Email2AddressType))
                            objMapiContact.ElectronicAddresses.Email2.AddressType = p_ContactItemObj.Email2AddressType;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Email2DisplayName))
                            objMapiContact.ElectronicAddresses.Email2.DisplayName = p_ContactItemObj.Email2DisplayName;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Email3Address))
                            objMapiContact.ElectronicAddresses.Email3.EmailAddress = p_ContactItemObj.Email3Address;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Email3AddressType))
                            objMapiContact.ElectronicAddresses.Email3.AddressType = p_ContactItemObj.Email3AddressType;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Email3DisplayName))
                            objMapiContact.ElectronicAddresses.Email3.DisplayName = p_ContactItemObj.Email3DisplayName;
                        // The fax numbers are set in this electronic-addresses section, not in the
                        // telephone section.
                        if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessFaxNumber))
                            objMapiContact.ElectronicAddresses.BusinessFax.FaxNumber = p_ContactItemObj.BusinessFaxNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.HomeFaxNumber))
                            objMapiContact.ElectronicAddresses.HomeFax.FaxNumber = p_ContactItemObj.HomeFaxNumber;
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError("ASPOSEWriter", "saveContactItemToPST", "Error while adding adding Email address due to :- " + ex.Message);
                    }
                    //Add Personal Info
                    try
                    {
                        // Most values here go to PersonalInfo, which already holds any WebPage
                        // value set earlier; the birthday and anniversary at the end go to Events
                        // instead.
                        if (!string.IsNullOrEmpty(p_ContactItemObj.ContactAccount))
                            objMapiContact.PersonalInfo.Account = p_ContactItemObj.ContactAccount;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.IMAddress))
                            objMapiContact.PersonalInfo.InstantMessagingAddress = p_ContactItemObj.IMAddress;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.InternetFreeBusyAddress))
                            objMapiContact.PersonalInfo.FreeBusyLocation = p_ContactItemObj.InternetFreeBusyAddress;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.FTPSite))
                            objMapiContact.PersonalInfo.FtpSite = p_ContactItemObj.FTPSite;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessHomePage))
                            objMapiContact.PersonalInfo.BusinessHomePage = p_ContactItemObj.BusinessHomePage;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.ComputerNetworkName))
                            objMapiContact.PersonalInfo.ComputerNetworkName = p_ContactItemObj.ComputerNetworkName;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.CustomerID))
                            objMapiContact.PersonalInfo.CustomerId = p_ContactItemObj.CustomerID;
                        // The check tests the text form of Gender rather than the value itself.
                        // The cast then carries the value into the library's gender enumeration by
                        // its underlying number.
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Gender.ToString()))
                            objMapiContact.PersonalInfo.Gender = (Aspose.Email.Mapi.MapiContactGender)p_ContactItemObj.Gender;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.GovernmentIDNumber))
                            objMapiContact.PersonalInfo.GovernmentIdNumber = p_ContactItemObj.GovernmentIDNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Hobby))
                            objMapiContact.PersonalInfo.Hobbies = p_ContactItemObj.Hobby;
                        // When HTMLBody is non-empty, it overwrites any WebPage value written to
                        // the same Html property earlier.
                        if (!string.IsNullOrEmpty(p_ContactItemObj.HTMLBody))
                            objMapiContact.PersonalInfo.Html = p_ContactItemObj.HTMLBody;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Language))
                            objMapiContact.PersonalInfo.Language = p_ContactItemObj.Language;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Location))
                            objMapiContact.PersonalInfo.Location = p_ContactItemObj.Location;
                        // Body fills Notes first, and Notes overwrites it when it is also
                        // non-empty. For example, with Body "a" and Notes "b", the result is "b".
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Body))
                            objMapiContact.PersonalInfo.Notes = p_ContactItemObj.Body;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Notes))
                            objMapiContact.PersonalInfo.Notes = p_ContactItemObj.Notes;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.OrganizationalIDNumber))
                            objMapiContact.PersonalInfo.OrganizationalIdNumber = p_ContactItemObj.OrganizationalIDNumber;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.PersonalHomePage))
                            objMapiContact.PersonalInfo.PersonalHomePage = p_ContactItemObj.PersonalHomePage;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.ReferredBy))
                            objMapiContact.PersonalInfo.ReferredByName = p_ContactItemObj.ReferredBy;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Spouse))
                            objMapiContact.PersonalInfo.SpouseName = p_ContactItemObj.Spouse;
                        // As with Gender, the test is on the text form of the value, and the value
                        // itself is assigned to the event.
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Birthday.ToString()))
                            objMapiContact.Events.Birthday = p_ContactItemObj.Birthday;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Anniversary.ToString()))
                            objMapiContact.Events.WeddingAnniversary = p_ContactItemObj.Anniversary;
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError("ASPOSEWriter", "saveContactItemToPST", "Error while adding personal imformation due to :- " + ex.Message);
                    }
                    //Add Attachments
                    try
                    {
                        // Attachments are handled one at a time, each in its own try with an empty
                        // catch. A failing attachment is skipped without logging, and the rest are
                        // still processed.
                        if (p_ContactItemObj.Attachments != null)
                        {
                            foreach (TORTEZA.SysMessagingItems.Attachment objAttach in p_ContactItemObj.Attachments)
                            {
                                try
                                {
                                    //Check for Image as attachment
                                    if (objAttach.AttachmentContactPhoto)
                                    {
                                        string strExtention = null;
                                        // The extension comes from Extension when it is set;
                                        // otherwise it is taken from the file name from its last
                                        // dot onward, dot included. For "me.photo.JPG" this gives
                                        // ".JPG", which matches the jpeg case below because the
                                        // comparison ignores case.
                                        if (!string.IsNullOrEmpty(objAttach.Extension))
                                            strExtention = objAttach.Extension;
                                        else if (!string.IsNullOrEmpty(objAttach.FileName) && objAttach.FileName.Contains("."))
                                            strExtention = objAttach.FileName.Substring(objAttach.FileName.LastIndexOf('.'));
                                        Aspose.Email.Mapi.MapiContactPhoto objContactPhoto = null;
                                        // When no extension can be found, strExtention is null,
                                        // this call throws, and the empty catch skips the
                                        // attachment. An extension outside the five listed, such
                                        // as ".png", leaves objContactPhoto null. No photo is set,
                                        // and because of the else-if chain the file is not added
                                        // as a normal attachment either.
                                        if (strExtention.Equals(".jpg", StringComparison.OrdinalIgnoreCase) || strExtention.Equals(".jpeg", StringComparison.OrdinalIgnoreCase))
                                            objContactPhoto = new Aspose.Email.Mapi.MapiContactPhoto(objAttach.AsArray, Aspose.Email.Mapi.MapiContactPhotoImageFormat.Jpeg);
                                        else if (strExtention.Equals(".bmp", StringComparison.OrdinalIgnoreCase))
                                            objContactPhoto = new Aspose.Email.Mapi.MapiContactPhoto(objAttach.AsArray, Aspose.Email.Mapi.MapiContactPhotoImageFormat.Bmp);
                                        else if (strExtention.Equals(".gif", StringComparison.OrdinalIgnoreCase))
                                            objContactPhoto = new Aspose.Email.Mapi.MapiContactPhoto(objAttach.AsArray, Aspose.Email.Mapi.MapiContactPhotoImageFormat.Gif);
                                        else if (strExtention.Equals(".tiff", StringComparison.OrdinalIgnoreCase))
                                            objContactPhoto = new Aspose.Email.Mapi.MapiContactPhoto(objAttach.AsArray, Aspose.Email.Mapi.MapiContactPhotoImageFormat.Tiff);
                                        else if (strExtention.Equals(".wmf", StringComparison.OrdinalIgnoreCase))
                                            objContactPhoto = new Aspose.Email.Mapi.MapiContactPhoto(objAttach.AsArray, Aspose.Email.Mapi.MapiContactPhotoImageFormat.Wmf);
                                        // Setting Photo replaces any earlier one, so with several
                                        // photo attachments the last recognised one is kept.
                                        if (objContactPhoto != null)
                                            objMapiContact.Photo = objContactPhoto;
                                    }

                                    //Add normal Attachments
                                    else if (objAttach.AsArray != null)
                                        objMapiContact.Attachments.Add(objAttach.FileName, objAttach.AsArray);

                                    //Embedded Attachment
                                    else if (objAttach.AsArray == null && objAttach.IsEmbeded)
                                    {
                                        // An embedded item without bytes is written out by
                                        // CreateEmbeddedAttachment and read back into memory under
                                        // that file's name. The file is deleted once its bytes
                                        // have been attached.
                                        tmpSaveTo = CreateEmbeddedAttachment(tmpSaveTo, objAttach);
                                        string strname = System.IO.Path.GetFileName(tmpSaveTo);
                                        objMapiContact.Attachments.Add(strname, System.IO.File.ReadAllBytes(tmpSaveTo));
                                        System.IO.File.Delete(tmpSaveTo);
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
                    // The contact is written to MSG in memory and loaded back as a message. The
                    // follow-up flag and reminder options are then applied to that loaded message,
                    // which is the item filed below when this block succeeds.
                    Aspose.Email.Mapi.MapiMessage objOptionsMessage = null;
                    // Any exception in this block leaves objOptionsMessage null. The code below
                    // then falls back to adding objMapiContact without follow-up options.
                    try
                    {
                        // The whole contact is held in memory as MSG bytes; no file is written for
                        // this round trip.
                        System.IO.MemoryStream objStream = new System.IO.MemoryStream();
                        objMapiContact.Save(objStream, Aspose.Email.Mapi.ContactSaveFormat.Msg);
                        // The stream is rewound after Save so that Load reads the MSG from its
                        // first byte instead of from the end of the written data.
                        objStream.Position = 0;
                        Aspose.Email.Mapi.MapiMessage message = Aspose.Email.Mapi.MapiMessage.Load(objStream);
                        // The options are built from the item's flag request, creation time, due
                        // date and reminder time. The same flag request and reminder time are also
                        // set as the recipients' values.
                        Aspose.Email.Mapi.FollowUpOptions options = new Aspose.Email.Mapi.FollowUpOptions(p_ContactItemObj.FlagRequest, p_ContactItemObj.CreationTime, p_ContactItemObj.FlagDueBy, p_ContactItemObj.ReminderTime);
                        options.RecipientsFlagRequest = p_ContactItemObj.FlagRequest;
                        options.RecipientsReminderTime = p_ContactItemObj.ReminderTime;
                        //Add Categories
                        try
                        {
                            // Categories are split on commas and semicolons, and empty pieces are
                            // dropped. For example, "Work;;Friends, VIP" gives "Work", "Friends"
                            // and " VIP", keeping the leading space. This runs after the MSG save,
                            // so the categories are set on both objMapiContact and the loaded
                            // message.
                            if (!string.IsNullOrEmpty(p_ContactItemObj.Categories))
                            {
                                char[] sep = { ',', ';' };
                                string[] categories = p_ContactItemObj.Categories.Split(sep, StringSplitOptions.RemoveEmptyEntries);
                                objMapiContact.Categories = categories;
                                message.Categories = categories;
                            }
                        }
                        catch (Exception ex)
                        {
                            // A category failure is logged but does not stop the follow-up options
                            // from being applied.
                            m_objLogFile.LogError("ASPOSEWriter", "saveContactItemToPST", "Error while adding categories to Contacts :- " + ex.Message);
                        }
                        // The options are applied to the loaded message, not to objMapiContact.
                        // The message is handed to objOptionsMessage only after this call
                        // succeeds.
                        Aspose.Email.Mapi.FollowUpManager.SetOptions(message, options);
                        objOptionsMessage = message;
                    }
                    catch { }
                    // The folder is switched to IPF.Contact before the add. An error here is
                    // ignored, and the add is still tried.
                    try
                    {
                        //Change Container class type for adding objMapiContact to folder
                        objFolder.ChangeContainerClass("IPF.Contact");
                    }
                    catch { }
                    // The add itself sits outside any inner try. If it throws, control goes to the
                    // outer catch, the method returns false, and the restore below does not run.
                    if (objOptionsMessage != null)
                        objFolder.AddMessage(objOptionsMessage);
                    else
                        objFolder.AddMapiMessageItem(objMapiContact);

                    //Change Container class type back
                    try
                    {
                        // Puts back the class captured at the start, whether the message with
                        // options or the bare contact was added.
                        objFolder.ChangeContainerClass(strOriginalContainerclass);
                    }
                    catch { }
                }

                // Removes a file of this name from the current working directory when one exists.
                // This runs after both the vCard path and the field-mapping path.
                if (System.IO.File.Exists("MapiContactWithOptions.msg"))
                {
                    System.IO.File.Delete("MapiContactWithOptions.msg");
                }
            }
            catch (Exception ex)
            {
                // The same message text is logged whatever step failed, and the exception object
                // is not passed to the logger.
                m_objLogFile.LogError("ASPOSEWriter", "saveContactItemToPST", "Error while adding personal imformation due to :- " + ex.Message);
                return false;
            }
            finally
            {
                // Clears the local reference on every exit path, including the early return for a
                // null item.
                objMapiContact = null;
            }
            // Reached only when no exception got to the outer catch, regardless of how many
            // sections logged errors.
            return true;
        }
    }
}
