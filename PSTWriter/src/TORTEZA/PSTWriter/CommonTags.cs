/*
 * Declares an internal class that has no members at all.
 */
namespace TORTEZA.PSTWriter
{
    internal class CommonTags
    {
    }
}
