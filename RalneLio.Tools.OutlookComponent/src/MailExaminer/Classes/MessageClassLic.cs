/*
 * Holds shared text and mail settings for requesting and registering a full-version license, as
 * public static fields. None of them is readonly or const, so any code may reassign them at
 * runtime, and every later reader in the process sees the new value.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace MailExaminer.Classes
{
	/// <summary>
	/// This Class Provides A Facility To Have A Common  Display Messages In The Application.
	/// </summary>
	public class MessageClassLic
	{
		/// <summary>
		/// These Are Some of the Common Messages in This Software. These are Common To 
		/// The Select Source Files And Scanning Part.
		/// </summary>		
        public static string m_strErrorMessgae = "Please enter all information.";
        public static string FromAddress = "license@mailhost.example";        
        /// <summary>
        /// Holds two recipients in one comma-separated string; this Testing pair and the Release
        /// pair below are alternative recipient sets.
        /// </summary>
        public static string ToAddress_Testing = "tester.one@mailhost.example,tester.two@mailhost.example";
        public static string CCAddress_Testing = "tester.three@mailhost.example";
        public static string ToAddress_Release = "support@vendor.example";
        public static string CCAddress_Release = "support@vendor.example";
        public static string Password = "<SMTP_PASSWORD>";
        public static string SmtpHostName = "smtp.mailhost.example";
        /// <summary>
        /// Ends with a newline, so any text appended after it starts on its own line.
        /// </summary>
        public static string BodyMessage = "Please send the full version license file.Following are details of purchase Order ID and Purchase Email ID.\n";
        public static string Subject = "Required License File For Full Version...";
        public static string MailSendSuccessMsg = "Request for full version License has been sent successfully. We will send you the license shortly after verification.";
        /// <summary>
        /// Tells the user to send the .Lic file from the startup path by hand when sending fails.
        /// </summary>
        public static string FailingMessage = "Unable to send demo license file.Please send the all above details along with demo license file which is present in application startup path extention with .Lic to support@vendor.example";
        public static string ErrorMsg = "Please enter all details!!! ";
        public static string HeaderCaption = "PrinoVex License Generator";
        public static string RegisterSuccessMsg = "License Register Successfully!!! ";
        public static string ErrorForSelectLicenseFile = "Please select the license file first";
        public static string Cancel_Prev = "Are you sure to cancel the current activity and close the application,Click Yes to close else No to continue.";
        /// <summary>
        /// Starts false; since it is static and writable, its value is shared by all readers.
        /// </summary>
        public static bool ActivalteLic = false;
        public static string CompanyName = "PrinoVex";   
	}
}
