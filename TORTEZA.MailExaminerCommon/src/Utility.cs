/*
 * Lists the names of installed printers in the order the system reports them, logging any failure
 * through a static logger shared by every Utility instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using Logger;

namespace TORTEZA.MailExaminerCommon
{
    public class Utility
    {
        #region " Variables "
        private const string CLASS_NAME = "Utility";
        public static ExceptionLogger m_objLogFile = new ExceptionLogger("");
        #endregion

        public List<string> GetPrinterList()
        {
            var printers = new List<string>();
            // The list is created before the try, so an exception still returns a non-null list,
            // empty or holding the names added before the failure.
            try
            {
                var pd = new PrintDocument();
                string strDefaultPrinter = pd.PrinterSettings.PrinterName;

                foreach (string printer in PrinterSettings.InstalledPrinters)
                {
                    printers.Add(printer);
                }
            }
            catch (Exception ex)
            {
                // The error is logged and swallowed here, so callers see no exception.
                m_objLogFile.LogError(CLASS_NAME, "GetPrinterList", ex);
            }
            return printers;
        }
    }
}
