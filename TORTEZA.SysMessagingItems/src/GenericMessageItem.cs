using System;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// What every message item holds: its class, by which the writers tell the kinds apart.
    /// </summary>
    [Serializable]
    public class GenericMessageItem
    {
        public IPMClassType m_objIPMClassType;
    }
}
