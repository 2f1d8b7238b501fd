/*
 * Identifies an appointment, the key that IReader2.GetCalendar takes; it adds nothing to
 * GenericItemID.
 */
using System;

namespace TORTEZA.SysMessagingItems
{
    [Serializable]
    public class AppointmentID : GenericItemID
    {
    }
}
