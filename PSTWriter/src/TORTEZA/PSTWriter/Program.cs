/*
 * Main has an empty body, so starting the program returns immediately.
 */
namespace TORTEZA.PSTWriter
{
    internal class Program
    {
        internal static void Main()
        {
        }
    }
}
