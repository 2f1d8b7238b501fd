/*
 * Identifies a distribution list, the key that IReader2.GetDistributionList takes; it adds nothing
 * to GenericItemID.
 */
using System;

namespace TORTEZA.SysMessagingItems
{
    [Serializable]
    public class DistributionListID : GenericItemID
    {
    }
}
