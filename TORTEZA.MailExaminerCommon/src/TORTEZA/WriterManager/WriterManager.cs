using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;

namespace TORTEZA.WriterManager
{
    /// <summary>
    /// Creates a writer through the factory class that the writer list names.
    /// </summary>
    public class WriterManager
    {
        /// <summary>
        /// Loads the assembly p_strDllPath (backslashes are taken as path separators), creates
        /// its factory class p_strClassName and returns the writer that the factory makes from
        /// the CreateWriterParams in p_objArgs.
        /// </summary>
        public object GetWriter(string p_strDllPath, string p_strClassName, object[] p_objArgs)
        {
            IWriterFactory objFactory = (IWriterFactory)ReaderManager.ReaderManager.CreateObject(p_strDllPath, p_strClassName, null);
            return objFactory.CreateInstance((CreateWriterParams)p_objArgs[0]);
        }
    }
}
