using System;
using System.IO;
using System.Reflection;

namespace TORTEZA.ReaderManager
{
    /// <summary>
    /// Creates a reader from the assembly and class that the reader list names.
    /// </summary>
    public class ReaderManager
    {
        /// <summary>
        /// Loads the assembly p_strDllPath (backslashes are taken as path separators) and
        /// creates its class p_strClassName with the arguments p_objArgs.
        /// </summary>
        public object GetReader(string p_strDllPath, string p_strClassName, object[] p_objArgs)
        {
            return CreateObject(p_strDllPath, p_strClassName, p_objArgs);
        }

        internal static object CreateObject(string p_strDllPath, string p_strClassName, object[] p_objArgs)
        {
            Assembly objAssembly = Assembly.LoadFrom(p_strDllPath.Replace('\\', Path.DirectorySeparatorChar));
            Type objType = objAssembly.GetType(p_strClassName, true);
            return Activator.CreateInstance(objType, p_objArgs);
        }
    }
}
