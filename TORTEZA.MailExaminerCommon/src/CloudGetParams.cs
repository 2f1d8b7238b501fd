/*
 * Carries cloud download settings on top of GetParams: a headers-only switch, a date range held as
 * strings, throttle options and server deletion.
 */
using System;

namespace TORTEZA.MailExaminerCommon
{
    [Serializable]
    public class CloudGetParams : GetParams
    {
        public bool DownloadOnlyHeaders = false;
        public string FromFilterDate = string.Empty;
        public string ToFilterDate = string.Empty;
        public bool IsUseTimeSloatThrottleList = false;
        /// <summary>
        /// Null until a caller assigns throttle options.
        /// </summary>
        public ThrottleOptions[] ThrottleValueList = null;
        public bool IsDeleteTheServerMails = false;  // Delete the Server Email bool
    }
}
