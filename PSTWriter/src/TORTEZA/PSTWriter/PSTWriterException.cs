/*
 * Carries a message and a numeric error code for the writer's failures. The values come either
 * from free text or from a PSTErrorCode mapped to a fixed text in CommonMessageLiterals. Both
 * values are exposed through read-only properties.
 */
using System;

namespace TORTEZA.PSTWriter
{
    internal class PSTWriterException : Exception
    {
        private string f_Message;

        private int f_ErrorCode;

        public string WriterMessage
        {
            get
            {
                return this.f_Message;
            }
        }

        public int ErrorCode
        {
            get
            {
                return this.f_ErrorCode;
            }
        }

        /// <summary>
        /// Free-text errors keep ErrorCode at 0. The text is stored only in WriterMessage, so the
        /// Exception base class's Message stays at its default.
        /// </summary>
        internal PSTWriterException(string p_Message)
        {
            this.f_Message = null;
            this.f_ErrorCode = 0;
            this.f_Message = p_Message;
        }

        internal PSTWriterException(PSTErrorCode p_objErrorCode)
        {
            this.f_Message = null;
            this.f_ErrorCode = 0;
            // Known codes map to 1, 2, 5 and 6. Any other PSTErrorCode value matches no case and
            // leaves the message null and the code 0.
            switch (p_objErrorCode)
            {
                case PSTErrorCode.SessionNull:
                    this.f_Message = CommonMessageLiterals.SessionNull;
                    this.f_ErrorCode = 1;
                    break;
                case PSTErrorCode.DatabaseNull:
                    this.f_Message = CommonMessageLiterals.DBNull;
                    this.f_ErrorCode = 2;
                    break;
                case PSTErrorCode.PathNull:
                    this.f_Message = CommonMessageLiterals.PathNull;
                    this.f_ErrorCode = 5;
                    break;
                case PSTErrorCode.ObjectNull:
                    this.f_Message = CommonMessageLiterals.ObjectNull;
                    this.f_ErrorCode = 6;
                    break;
            }
        }
    }
}
