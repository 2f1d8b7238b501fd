/*
 * Writes one contact from the source messaging model into a PST folder through Aspose.Email, as a
 * partial piece of the PST writer class. The target folder is resolved first. If the contact
 * carries a vCard path, it is imported directly. Otherwise a MapiContact is filled field by field
 * in independent groups, photos and attachments are added, and the contact is round-tripped
 * through an in-memory MSG so follow-up flag options can be applied. The folder's container class
 * is switched to the contact class only around the add and then restored. Errors are mostly logged
 * or swallowed per group, so one bad field does not stop the rest of the contact from being
 * written.
 */
using System;
using System.IO;
using Aspose.Email.Mapi;
using TORTEZA.SysMessagingItems;

namespace PSTWriter
{
    internal partial class ASPOSEWriter : PSTWriter
    {
        /// <summary>
        /// Returns true once the contact has been added to the folder. It returns false when the
        /// item is null or when an exception reaches the outer catch, which logs it. Field-level
        /// failures inside the manual-build path are logged or ignored without changing the result.
        /// </summary>
        private bool saveContactItemToPST(ContactItem p_ContactItemObj, String p_FolderPath, FolderType p_FolderType)
        {
            // This default contact is the target of the manual-build path. The vCard path replaces
            // it with the parsed contact, and the follow-up round trip replaces it again with a
            // converted copy.
            MapiContact obj = new MapiContact();

            // tempImageFileName is handed to CreateEmbeddedAttachment for each embedded attachment
            // and overwritten with the path it returns. tempContactImagePath actually holds the
            // vCard path, not an image.
            string tempImageFileName = null, tempContactImagePath = string.Empty;
            Aspose.Email.Storage.Pst.FolderInfo objFolder = null;
            // The folder's container class as it was before this method touched it, so it can be
            // put back after the contact is added.
            string actualFolderContainerClass = null;
            try
            {
                // A failure here is only logged and leaves objFolder null; execution then
                // continues into the main try block.
                objFolder = createAsposeFolder(p_FolderPath, p_FolderType);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("ASPOSEWriter", "saveContactItemToPST", "Error while reading contact folder from PST file due to :- " + ex.Message, ex);
            }
            try
            {
                // A null contact skips all work and returns false through the else branch below.
                if (p_ContactItemObj != null)
                {
                    // Captured before ChangeContainerClass("IPF.Contact") runs further down, so
                    // the restore step writes back the folder's own class rather than the
                    // temporary one.
                    actualFolderContainerClass = objFolder.ContainerClass;
                    tempContactImagePath = p_ContactItemObj.VCardPath;
                    // A non-empty vCard path takes priority over every other property. The contact
                    // is built only from that file, and none of the field mapping, attachments,
                    // follow-up flags or container class switch below is applied.
                    if (!string.IsNullOrEmpty(tempContactImagePath))
                    {
                        obj = MapiContact.FromVCard(tempContactImagePath);
                        objFolder.AddMapiMessageItem(obj);
                    }
                    else
                    {
                        // Each property group below sits in its own try/catch. An exception in one
                        // group logs a message and abandons only that group's remaining
                        // assignments; values already set stay on the contact, and the next group
                        // still runs.
                        try
                        {
                            // NameInfo is created here so the name properties below have a target;
                            // every other group writes into property sets the contact already
                            // exposes.
                            obj.NameInfo = new MapiContactNamePropertySet();

                            // Throughout the mapping, a source value is copied only when it is
                            // non-null and non-empty, so empty strings leave the contact's default
                            // value in place.
                            if (!string.IsNullOrEmpty(p_ContactItemObj.FullName))
                                obj.NameInfo.DisplayName = p_ContactItemObj.FullName;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.Title))
                                obj.NameInfo.DisplayNamePrefix = p_ContactItemObj.Title;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.Suffix))
                                obj.NameInfo.Generation = p_ContactItemObj.Suffix;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.FirstName))
                                obj.NameInfo.GivenName = p_ContactItemObj.FirstName;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.Initials))
                                obj.NameInfo.Initials = p_ContactItemObj.Initials;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.MiddleName))
                                obj.NameInfo.MiddleName = p_ContactItemObj.MiddleName;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.NickName))
                                obj.NameInfo.Nickname = p_ContactItemObj.NickName;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.LastName))
                                obj.NameInfo.Surname = p_ContactItemObj.LastName;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.FileAs))
                                obj.NameInfo.FileUnder = p_ContactItemObj.FileAs;
                            // FileUnderId is copied even when zero, with no emptiness check. A
                            // negative value is reinterpreted by the uint cast in an unchecked
                            // context, so -1 becomes 4294967295.
                            obj.NameInfo.FileUnderID = (uint)p_ContactItemObj.FileUnderId;
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError("ASPOSEWriter", "saveContactItemToPST", "Error while adding Name values due to :- " + ex.Message);
                        }
                        try
                        {
                            // WebPage is written to PersonalInfo.Html. The later HTMLBody mapping
                            // writes the same property, so when both are present HTMLBody wins.
                            if (!string.IsNullOrEmpty(p_ContactItemObj.WebPage))
                                obj.PersonalInfo.Html = p_ContactItemObj.WebPage;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.OfficeLocation))
                                obj.ProfessionalInfo.OfficeLocation = p_ContactItemObj.OfficeLocation;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.AssistantName))
                                obj.ProfessionalInfo.Assistant = p_ContactItemObj.AssistantName;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.CompanyName))
                                obj.ProfessionalInfo.CompanyName = p_ContactItemObj.CompanyName;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.Department))
                                obj.ProfessionalInfo.DepartmentName = p_ContactItemObj.Department;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.ManagerName))
                                obj.ProfessionalInfo.ManagerName = p_ContactItemObj.ManagerName;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.Profession))
                                obj.ProfessionalInfo.Profession = p_ContactItemObj.Profession;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.JobTitle))
                                obj.ProfessionalInfo.Title = p_ContactItemObj.JobTitle;
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError("ASPOSEWriter", "saveContactItemToPST", "Error while adding PersonalInfo  due to :- " + ex.Message);
                        }
                        try
                        {
                            // Telephone numbers map one-to-one onto the contact's telephone
                            // property set. Pager and TTY/TDD fields change spelling between
                            // source and target, but each still maps to a single slot.
                            if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessTelephoneNumber))
                                obj.Telephones.BusinessTelephoneNumber = p_ContactItemObj.BusinessTelephoneNumber;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.Business2TelephoneNumber))
                                obj.Telephones.Business2TelephoneNumber = p_ContactItemObj.Business2TelephoneNumber;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.AssistantTelephoneNumber))
                                obj.Telephones.AssistantTelephoneNumber = p_ContactItemObj.AssistantTelephoneNumber;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.CallbackTelephoneNumber))
                                obj.Telephones.CallbackTelephoneNumber = p_ContactItemObj.CallbackTelephoneNumber;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.CarTelephoneNumber))
                                obj.Telephones.CarTelephoneNumber = p_ContactItemObj.CarTelephoneNumber;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.CompanyMainTelephoneNumber))
                                obj.Telephones.CompanyMainTelephoneNumber = p_ContactItemObj.CompanyMainTelephoneNumber;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.HomeTelephoneNumber))
                                obj.Telephones.HomeTelephoneNumber = p_ContactItemObj.HomeTelephoneNumber;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.Home2TelephoneNumber))
                                obj.Telephones.Home2TelephoneNumber = p_ContactItemObj.Home2TelephoneNumber;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.MobileTelephoneNumber))
                                obj.Telephones.MobileTelephoneNumber = p_ContactItemObj.MobileTelephoneNumber;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.OtherTelephoneNumber))
                                obj.Telephones.OtherTelephoneNumber = p_ContactItemObj.OtherTelephoneNumber;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.PagerNumber))
                                obj.Telephones.PagerTelephoneNumber = p_ContactItemObj.PagerNumber;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.PrimaryTelephoneNumber))
                                obj.Telephones.PrimaryTelephoneNumber = p_ContactItemObj.PrimaryTelephoneNumber;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.RadioTelephoneNumber))
                                obj.Telephones.RadioTelephoneNumber = p_ContactItemObj.RadioTelephoneNumber;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.TelexNumber))
                                obj.Telephones.TelexNumber = p_ContactItemObj.TelexNumber;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.TTYTDDTelephoneNumber))
                                obj.Telephones.TtyTddPhoneNumber = p_ContactItemObj.TTYTDDTelephoneNumber;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.ISDNNumber))
                                obj.Telephones.IsdnNumber = p_ContactItemObj.ISDNNumber;
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError("ASPOSEWriter", "saveContactItemToPST", "Error while adding Telephone  due to :- " + ex.Message);
                        }
                        try
                        {
                            // Home, work and other addresses are filled in three separate groups,
                            // so a failure while setting one address type does not prevent the
                            // other two.
                            if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddress))
                                obj.PhysicalAddresses.HomeAddress.Address = p_ContactItemObj.HomeAddress;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddressCity))
                                obj.PhysicalAddresses.HomeAddress.City = p_ContactItemObj.HomeAddressCity;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddressCountry))
                                obj.PhysicalAddresses.HomeAddress.Country = p_ContactItemObj.HomeAddressCountry;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddressCountryCode))
                                obj.PhysicalAddresses.HomeAddress.CountryCode = p_ContactItemObj.HomeAddressCountryCode;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddressPostalCode))
                                obj.PhysicalAddresses.HomeAddress.PostalCode = p_ContactItemObj.HomeAddressPostalCode;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddressPostOfficeBox))
                                obj.PhysicalAddresses.HomeAddress.PostOfficeBox = p_ContactItemObj.HomeAddressPostOfficeBox;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddressState))
                                obj.PhysicalAddresses.HomeAddress.StateOrProvince = p_ContactItemObj.HomeAddressState;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddressStreet))
                                obj.PhysicalAddresses.HomeAddress.Street = p_ContactItemObj.HomeAddressStreet;
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError("ASPOSEWriter", "saveContactItemToPST", "Error while adding HomeAddress  due to :- " + ex.Message);
                        }
                        try
                        {
                            if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddress))
                                obj.PhysicalAddresses.WorkAddress.Address = p_ContactItemObj.BusinessAddress;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddressCity))
                                obj.PhysicalAddresses.WorkAddress.City = p_ContactItemObj.BusinessAddressCity;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddressCountry))
                                obj.PhysicalAddresses.WorkAddress.Country = p_ContactItemObj.BusinessAddressCountry;
                            // Unlike its sibling fields, the work country code is read from
                            // WorkAddressCountryCode rather than a Business-prefixed property.
                            if (!string.IsNullOrEmpty(p_ContactItemObj.WorkAddressCountryCode))
                                obj.PhysicalAddresses.WorkAddress.CountryCode = p_ContactItemObj.WorkAddressCountryCode;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddressPostalCode))
                                obj.PhysicalAddresses.WorkAddress.PostalCode = p_ContactItemObj.BusinessAddressPostalCode;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddressPostOfficeBox))
                                obj.PhysicalAddresses.WorkAddress.PostOfficeBox = p_ContactItemObj.BusinessAddressPostOfficeBox;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddressState))
                                obj.PhysicalAddresses.WorkAddress.StateOrProvince = p_ContactItemObj.BusinessAddressState;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddressStreet))
                                obj.PhysicalAddresses.WorkAddress.Street = p_ContactItemObj.BusinessAddressStreet;
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError("ASPOSEWriter", "saveContactItemToPST", "Error while adding WorkAddress  due to :- " + ex.Message);
                        }
                        try
                        {
                            if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddress))
                                obj.PhysicalAddresses.OtherAddress.Address = p_ContactItemObj.OtherAddress;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddressCity))
                                obj.PhysicalAddresses.OtherAddress.City = p_ContactItemObj.OtherAddressCity;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddressCountry))
                                obj.PhysicalAddresses.OtherAddress.Country = p_ContactItemObj.OtherAddressCountry;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddressCountryCode))
                                obj.PhysicalAddresses.OtherAddress.CountryCode = p_ContactItemObj.OtherAddressCountryCode;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddressPostalCode))
                                obj.PhysicalAddresses.OtherAddress.PostalCode = p_ContactItemObj.OtherAddressPostalCode;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddressPostOfficeBox))
                                obj.PhysicalAddresses.OtherAddress.PostOfficeBox = p_ContactItemObj.OtherAddressPostOfficeBox;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddressState))
                                obj.PhysicalAddresses.OtherAddress.StateOrProvince = p_ContactItemObj.OtherAddressState;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddressStreet))
                                obj.PhysicalAddresses.OtherAddress.Street = p_ContactItemObj.OtherAddressStreet;
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError("ASPOSEWriter", "saveContactItemToPST", "Error while adding OtherAddress  due to :- " + ex.Message);
                        }
                        try
                        {
                            // The first email slot is mirrored into DefaultEmailAddress for
                            // address, address type and display name. Only Email1 feeds the
                            // default address; Email2 and Email3 fill their own slots only.
                            if (!string.IsNullOrEmpty(p_ContactItemObj.Email1Address))
                            {
                                obj.ElectronicAddresses.Email1.EmailAddress = p_ContactItemObj.Email1Address;
                                obj.ElectronicAddresses.DefaultEmailAddress.EmailAddress = p_ContactItemObj.Email1Address;
                            }
                            if (!string.IsNullOrEmpty(p_ContactItemObj.Email1AddressType))
                            {
                                obj.ElectronicAddresses.Email1.AddressType = p_ContactItemObj.Email1AddressType;
                                obj.ElectronicAddresses.DefaultEmailAddress.AddressType = p_ContactItemObj.Email1AddressType;
                            }
                            if (!string.IsNullOrEmpty(p_ContactItemObj.Email1DisplayName))
                            {
                                obj.ElectronicAddresses.Email1.DisplayName = p_ContactItemObj.Email1DisplayName;
                                obj.ElectronicAddresses.DefaultEmailAddress.DisplayName = p_ContactItemObj.Email1DisplayName;
                                // OriginalDisplayName of the default address also takes the Email1
                                // display name; no other slot sets an original display name.
                                obj.ElectronicAddresses.DefaultEmailAddress.OriginalDisplayName = p_ContactItemObj.Email1DisplayName;
                            }
                            if (!string.IsNullOrEmpty(p_ContactItemObj.Email2Address))
                                obj.ElectronicAddresses.Email2.EmailAddress = p_ContactItemObj.Email2Address;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.Email2AddressType))
                                obj.ElectronicAddresses.Email2.AddressType = p_ContactItemObj.Email2AddressType;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.Email2DisplayName))
                                obj.ElectronicAddresses.Email2.DisplayName = p_ContactItemObj.Email2DisplayName;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.Email3Address))
                                obj.ElectronicAddresses.Email3.EmailAddress = p_ContactItemObj.Email3Address;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.Email3AddressType))
                                obj.ElectronicAddresses.Email3.AddressType = p_ContactItemObj.Email3AddressType;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.Email3DisplayName))
                                obj.ElectronicAddresses.Email3.DisplayName = p_ContactItemObj.Email3DisplayName;
                            // Business and home fax numbers are stored under ElectronicAddresses
                            // alongside the email slots rather than under Telephones.
                            if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessFaxNumber))
                                obj.ElectronicAddresses.BusinessFax.FaxNumber = p_ContactItemObj.BusinessFaxNumber;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.HomeFaxNumber))
                                obj.ElectronicAddresses.HomeFax.FaxNumber = p_ContactItemObj.HomeFaxNumber;
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError("ASPOSEWriter", "saveContactItemToPST", "Error while adding adding Email address due to :- " + ex.Message);
                        }
                        try
                        {
                            if (!string.IsNullOrEmpty(p_ContactItemObj.ContactAccount))
                                obj.PersonalInfo.Account = p_ContactItemObj.ContactAccount;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.IMAddress))
                                obj.PersonalInfo.InstantMessagingAddress = p_ContactItemObj.IMAddress;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.InternetFreeBusyAddress))
                                obj.PersonalInfo.FreeBusyLocation = p_ContactItemObj.InternetFreeBusyAddress;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.FTPSite))
                                obj.PersonalInfo.FtpSite = p_ContactItemObj.FTPSite;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessHomePage))
                                obj.PersonalInfo.BusinessHomePage = p_ContactItemObj.BusinessHomePage;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.ComputerNetworkName))
                                obj.PersonalInfo.ComputerNetworkName = p_ContactItemObj.ComputerNetworkName;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.CustomerID))
                                obj.PersonalInfo.CustomerId = p_ContactItemObj.CustomerID;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.Gender.ToString()))
                                obj.PersonalInfo.Gender = (MapiContactGender)p_ContactItemObj.Gender;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.GovernmentIDNumber))
                                obj.PersonalInfo.GovernmentIdNumber = p_ContactItemObj.GovernmentIDNumber;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.Hobby))
                                obj.PersonalInfo.Hobbies = p_ContactItemObj.Hobby;
                            // Overwrites any Html value set earlier from WebPage.
                            if (!string.IsNullOrEmpty(p_ContactItemObj.HTMLBody))
                                obj.PersonalInfo.Html = p_ContactItemObj.HTMLBody;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.Language))
                                obj.PersonalInfo.Language = p_ContactItemObj.Language;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.Location))
                                obj.PersonalInfo.Location = p_ContactItemObj.Location;
                            // Body and Notes both target PersonalInfo.Notes. Notes is assigned
                            // second, so a contact with Body "a" and Notes "b" ends up with "b";
                            // Body survives only when Notes is empty.
                            if (!string.IsNullOrEmpty(p_ContactItemObj.Body))
                                obj.PersonalInfo.Notes = p_ContactItemObj.Body;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.Notes))
                                obj.PersonalInfo.Notes = p_ContactItemObj.Notes;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.OrganizationalIDNumber))
                                obj.PersonalInfo.OrganizationalIdNumber = p_ContactItemObj.OrganizationalIDNumber;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.PersonalHomePage))
                                obj.PersonalInfo.PersonalHomePage = p_ContactItemObj.PersonalHomePage;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.ReferredBy))
                                obj.PersonalInfo.ReferredByName = p_ContactItemObj.ReferredBy;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.Spouse))
                                obj.PersonalInfo.SpouseName = p_ContactItemObj.Spouse;
                            // Birthday and Anniversary are copied onto the contact's Events set
                            // after the textual check passes.
                            if (!string.IsNullOrEmpty(p_ContactItemObj.Birthday.ToString()))
                                obj.Events.Birthday = p_ContactItemObj.Birthday;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.Anniversary.ToString()))
                                obj.Events.WeddingAnniversary = p_ContactItemObj.Anniversary;
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError("ASPOSEWriter", "saveContactItemToPST", "Error while adding personal imformation due to :- " + ex.Message);
                        }

                        try
                        {
                            // Attachments fall into three cases. A contact photo becomes the
                            // contact's picture. An attachment with bytes is added as a regular
                            // attachment. An embedded attachment without bytes is materialised to
                            // a temporary file, attached and removed. Anything else is skipped.
                            if (p_ContactItemObj.Attachments != null)
                            {
                                foreach (TORTEZA.SysMessagingItems.Attachment objAttachment in p_ContactItemObj.Attachments)
                                {
                                    // The per-attachment try swallows errors, so one unreadable
                                    // attachment is skipped silently and the loop moves on to the
                                    // next.
                                    try
                                    {
                                        if (objAttachment.AttachmentContactPhoto)
                                        {
                                            string ext = null;
                                            // The explicit Extension wins. Otherwise the extension
                                            // is taken from the last dot in the file name, so
                                            // "me.photo.JPG" yields ".JPG".
                                            if (!string.IsNullOrEmpty(objAttachment.Extension))
                                                ext = objAttachment.Extension;
                                            else if (!string.IsNullOrEmpty(objAttachment.FileName) && objAttachment.FileName.Contains("."))
                                                ext = objAttachment.FileName.Substring(objAttachment.FileName.LastIndexOf('.'));

                                            MapiContactPhoto photo = null;
                                            // Matching ignores case, so ".JPG" maps to the Jpeg
                                            // format. The recognised extensions are .jpg, .jpeg,
                                            // .bmp, .gif, .tiff and .wmf; any other extension,
                                            // including ".tif", leaves photo null.
                                            if (ext.Equals(".jpg", StringComparison.OrdinalIgnoreCase) || ext.Equals(".jpeg", StringComparison.OrdinalIgnoreCase))
                                                photo = new MapiContactPhoto(objAttachment.AsArray, MapiContactPhotoImageFormat.Jpeg);
                                            else if (ext.Equals(".bmp", StringComparison.OrdinalIgnoreCase))
                                                photo = new MapiContactPhoto(objAttachment.AsArray, MapiContactPhotoImageFormat.Bmp);
                                            else if (ext.Equals(".gif", StringComparison.OrdinalIgnoreCase))
                                                photo = new MapiContactPhoto(objAttachment.AsArray, MapiContactPhotoImageFormat.Gif);
                                            else if (ext.Equals(".tiff", StringComparison.OrdinalIgnoreCase))
                                                photo = new MapiContactPhoto(objAttachment.AsArray, MapiContactPhotoImageFormat.Tiff);
                                            else if (ext.Equals(".wmf", StringComparison.OrdinalIgnoreCase))
                                                photo = new MapiContactPhoto(objAttachment.AsArray, MapiContactPhotoImageFormat.Wmf);

                                            // An unrecognised image format leaves any existing
                                            // photo untouched, and the attachment is not added as
                                            // a regular file either.
                                            if (photo != null)
                                            {
                                                obj.Photo = photo;
                                            }

                                        }
                                        else if (objAttachment.AsArray != null)
                                        {
                                            // Regular attachments are added under their original
                                            // file name with their byte content.
                                            obj.Attachments.Add(objAttachment.FileName, objAttachment.AsArray);
                                        }
                                        else if (objAttachment.AsArray == null && objAttachment.IsEmbeded)
                                        {
                                            // CreateEmbeddedAttachment returns the path of a file
                                            // holding the embedded item. Its bytes are read into
                                            // the contact before the file is deleted.
                                            tempImageFileName = CreateEmbeddedAttachment(tempImageFileName, objAttachment);

                                            // Only the file name part of the temporary path
                                            // becomes the attachment name.
                                            string strFileName = Path.GetFileName(tempImageFileName);
                                            obj.Attachments.Add(strFileName, File.ReadAllBytes(tempImageFileName));
                                            File.Delete(tempImageFileName);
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
                        // The contact is serialised to MSG in memory and reloaded as a
                        // MapiMessage, because the follow-up options are applied to a message
                        // object and then converted back into a contact.
                        try
                        {
                            MemoryStream memStrm = new MemoryStream();
                            obj.Save(memStrm, ContactSaveFormat.Msg);
                            // Rewinding is required because Save leaves the stream positioned at
                            // its end, and FromStream would otherwise read nothing.
                            memStrm.Position = 0;
                            MapiMessage objMessage = MapiMessage.FromStream(memStrm);
                            // The flag request, creation time, due date and reminder time from the
                            // source item are passed in the order the constructor takes. The flag
                            // request and reminder time are then mirrored into the recipient-side
                            // properties.
                            FollowUpOptions objFollowUp = new FollowUpOptions(p_ContactItemObj.FlagRequest, p_ContactItemObj.CreationTime, p_ContactItemObj.FlagDueBy, p_ContactItemObj.ReminderTime);
                            objFollowUp.RecipientsFlagRequest = p_ContactItemObj.FlagRequest;
                            objFollowUp.RecipientsReminderTime = p_ContactItemObj.ReminderTime;
                            try
                            {
                                // Categories are set on obj after it has already been serialised,
                                // so they are not in objMessage. They are carried across the
                                // conversion by hand below.
                                if (!string.IsNullOrEmpty(p_ContactItemObj.Categories))
                                {
                                    char[] delimiter = { ',', ';' };
                                    // Both ',' and ';' act as separators and empty pieces are
                                    // dropped, but entries are not trimmed. For example, "Work;
                                    // Family,,VIP" becomes ["Work", " Family", "VIP"].
                                    string[] arstrCategories = p_ContactItemObj.Categories.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
                                    obj.Categories = arstrCategories;
                                }
                            }
                            catch (Exception exp)
                            {
                                m_objLogFile.LogError("ASPOSEWriter", "saveContactItemToPST", "Error while adding categories to Contacts :- " + exp.Message);
                            }
                            // Writes the follow-up flag properties onto the reloaded message, not
                            // onto obj.
                            FollowUpManager.SetOptions(objMessage, objFollowUp);
                            // Saved before obj is replaced, because the converted contact comes
                            // from the serialised message and would not carry the categories
                            // assigned above.
                            string[] arstrContactCategories = obj.Categories;
                            // From here on obj is the converted contact carrying the follow-up
                            // options. If anything in this block throws, the empty catch leaves
                            // obj as the contact built before the round trip, and that contact is
                            // still added.
                            obj = (MapiContact)objMessage.ToMapiMessageItem();
                            obj.Categories = arstrContactCategories;
                        }
                        catch
                        {

                        }

                        try
                        {
                            // The folder is switched to the contact container class only for the
                            // duration of the add. A failure to switch is ignored, and the add
                            // still goes ahead.
                            objFolder.ChangeContainerClass("IPF.Contact");
                        }
                        catch
                        {

                        }
                        // Adds the final contact, either the follow-up-enriched copy or the
                        // pre-round-trip contact, to the folder.
                        objFolder.AddMapiMessageItem(obj);
                        try
                        {
                            // Restores the container class captured at the start so the folder
                            // keeps its original type after the contact is written.
                            objFolder.ChangeContainerClass(actualFolderContainerClass);
                        }
                        catch
                        {

                        }
                    }
                    // Runs for both the vCard and manual paths. It removes a file with this fixed
                    // name from the process's current directory if one exists.
                    if (System.IO.File.Exists("MapiContactWithOptions.msg"))
                    {
                        System.IO.File.Delete("MapiContactWithOptions.msg");
                    }
                }
                else
                    return false;
                // Reached only for a non-null contact whose add did not throw.
                return true;
            }
            catch (Exception ex)
            {
                // Any exception escaping the inner handlers is logged under the same message as
                // the personal-information group, and the method reports failure.
                m_objLogFile.LogError("ASPOSEWriter", "saveContactItemToPST", "Error while adding personal imformation due to :- " + ex.Message);
                return false;
            }
            finally
            {
                // Only the local reference is cleared; the contact already added to the folder is
                // unaffected.
                obj = null;
            }
        }
    }
}
