using System;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.SysReader2Helper
{
    /// <summary>Where a mail was found, for the filters that exclude some folders.</summary>
    public enum MailItemType
    {
        None
    }

    /// <summary>Helpers shared by the IReader2 readers.</summary>
    public class SysReader2CommanMethods
    {
        /// <summary>
        /// Leaves p_bApplyFilter true when the mail passes the filter of p_objGetParams, and sets
        /// it false when the filter leaves mails out, or leaves out this mail's date (received,
        /// else sent) through its mail date range.
        /// </summary>
        public void applyFilter(ref bool p_bApplyFilter, GetParams p_objGetParams, Mail p_objMail, MailItemType p_objMailItemType)
        {
            FilterOption l_objFilter = p_objGetParams == null ? null : p_objGetParams.ObjectFilter;
            if (l_objFilter == null || p_objMail == null)
                return;
            if (l_objFilter.ObjChkItemType != null && !l_objFilter.ObjChkItemType.bChkAll && !l_objFilter.ObjChkItemType.bCkhMail)
            {
                p_bApplyFilter = false;
                return;
            }
            if (l_objFilter.bIsEmailFilter)
            {
                DateTime l_dtMail = p_objMail.ReceivedDateTime != DateTime.MinValue ? p_objMail.ReceivedDateTime : p_objMail.SentOn;
                if (l_objFilter.ObjDateMailFrom != DateTime.MinValue && l_dtMail < l_objFilter.ObjDateMailFrom)
                    p_bApplyFilter = false;
                if (l_objFilter.ObjDateMailTo != DateTime.MinValue && l_dtMail > l_objFilter.ObjDateMailTo)
                    p_bApplyFilter = false;
            }
        }
    }
}
