namespace GalneVan.Tools.SysMVPCommon
{
    /// <summary>
    /// Where a view goes: its navigation name and the name of the container that holds it, as read
    /// from the view's NavigationInfoAttribute.
    /// </summary>
    public class ViewAttributes
    {
        public string Name { get; set; }
        public string ParentContainer { get; set; }
    }
}
