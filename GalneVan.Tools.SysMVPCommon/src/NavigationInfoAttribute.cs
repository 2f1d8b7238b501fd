/*
 * Declares an attribute, usable once per class, that tags a class with a name and a parent
 * container string.
 */
using System;

namespace GalneVan.Tools.SysMVPCommon
{
    [AttributeUsage(AttributeTargets.Class)]
    public class NavigationInfoAttribute : Attribute
    {
        private string name;
        private string parentcontainer;

        public string Name { get => name; set => name = value; }
        public string ParentContainer { get => parentcontainer; set => parentcontainer = value; }

        /// <summary>
        /// Both arguments are stored unchanged, so null or empty strings are accepted.
        /// </summary>
        public NavigationInfoAttribute(string name, string parentcontainer)
        {
            Name = name;
            ParentContainer = parentcontainer;
        }
    }
}
