using System.Globalization;
using System.Reflection;
using System.Resources;

namespace SYSLocalLibrary
{
    /// <summary>
    /// Reads the application's caption texts from the resources embedded under a base name.
    /// </summary>
    public class ClassResourceManager
    {
        private ResourceManager m_ResourceManager;

        public ClassResourceManager(string p_strBaseName, Assembly p_objAssembly)
        {
            m_ResourceManager = new ResourceManager(p_strBaseName, p_objAssembly);
        }

        public string GetString(string p_strKey, CultureInfo p_objCulture)
        {
            return m_ResourceManager.GetString(p_strKey, p_objCulture);
        }
    }
}
