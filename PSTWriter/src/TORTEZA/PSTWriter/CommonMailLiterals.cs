/*
 * Supplies mail item names and a few fixed values as static strings, which the static constructor
 * sets on top of the names inherited from CommonItemLiterals. Most values equal their field names;
 * the exceptions are noted where they are assigned.
 */
using System.Reflection.Emit;
using System.Runtime.CompilerServices;

namespace TORTEZA.PSTWriter
{
    internal class CommonMailLiterals : CommonItemLiterals
    {
        internal static string SendTo;

        internal static string BlindCopyTo;

        internal static string CopyTo;

        internal static string Memo;

        internal static string DeliveryPriority;

        internal static string Importance;

        internal static string Importance_L;

        internal static string Importance_H;

        internal static string KeepPrivate;

        internal static string OrgConfidential;

        internal static string SENTITEMS;

        internal static string PostedDate;

        internal static string DRAFTS;

        internal static string DocCreatedDate;

        internal static string DisplayDate;

        internal static string DeliveredDate;

        static CommonMailLiterals()
        {
            SendTo = "SendTo";
            BlindCopyTo = "BlindCopyTo";
            CopyTo = "CopyTo";
            Memo = "Memo";
            DeliveryPriority = "DeliveryPriority";
            Importance = "Importance";
            // Importance_L and Importance_H hold the single letters "L" and "H" rather than names.
            Importance_L = "L";
            Importance_H = "H";
            // KeepPrivate keeps a leading "$", and SENTITEMS holds "SENT ITEMS" with a space, so
            // neither value equals its field name.
            KeepPrivate = "$KeepPrivate";
            OrgConfidential = "OrgConfidential";
            SENTITEMS = "SENT ITEMS";
            PostedDate = "PostedDate";
            DRAFTS = "DRAFTS";
            DocCreatedDate = "DocCreatedDate";
            DisplayDate = "DisplayDate";
            DeliveredDate = "DeliveredDate";
        }
    }
}
