namespace GalneVan.Tools.SysMVPCommon
{
    /// <summary>
    /// Marks a control that the view manager creates, registers and places by its
    /// NavigationInfoAttribute.
    /// </summary>
    public interface IView
    {
    }
}
