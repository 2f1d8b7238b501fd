/*
 * Keeps shared static strings for error messages and for template, view and form names, plus a
 * numeric default.
 */
using System;

namespace MailStorage.Messages {
	internal class ArchiveMessages
	{
		/// <summary>
		/// Has no initializer, so it holds 0 until something assigns it.
		/// </summary>
		internal static double DefaultSize;

		
		/// <summary>
		/// Not readonly, so any assignment changes this text for every caller.
		/// </summary>
		internal static string LotusNotesNullDatabaseError = "Lotus Notes Database Null"; 

		
		internal static string PstSessionNullError = "PST Session Null";

		
		internal static string PathNullOrEmptyError = "Path Null or Empty";

		
		internal static string ObjectNullError = "Object Null";

		
		internal static string DefaultMailTemplateName = "DefaultMailTemplate";

		
		internal static string NamesViewName = "Names";

		
		internal static string JournalFormName = "JOURNAL";
	}
}
