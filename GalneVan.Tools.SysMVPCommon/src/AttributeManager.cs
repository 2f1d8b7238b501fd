using System;

namespace GalneVan.Tools.SysMVPCommon
{
    /// <summary>
    /// Reads the NavigationInfoAttribute that a view's class carries.
    /// </summary>
    public class AttributeManager
    {
        public AttributeManager()
        {
        }

        /// <summary>
        /// Returns the view's navigation name and parent container, or null when the view is null
        /// or its class carries no NavigationInfoAttribute.
        /// </summary>
        public ViewAttributes GetViewAttributes(IView p_View)
        {
            if (p_View == null)
                return null;
            NavigationInfoAttribute l_Attr = (NavigationInfoAttribute)Attribute.GetCustomAttribute(p_View.GetType(), typeof(NavigationInfoAttribute));
            if (l_Attr == null)
                return null;
            return new ViewAttributes { Name = l_Attr.Name, ParentContainer = l_Attr.ParentContainer };
        }
    }
}
