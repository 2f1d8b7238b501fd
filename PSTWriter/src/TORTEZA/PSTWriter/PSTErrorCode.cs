/*
 * Integer error codes numbered from 1, each naming a null value.
 */
namespace TORTEZA.PSTWriter
{
    internal enum PSTErrorCode : int
    {
        SessionNull = 1,
        DatabaseNull = 2,
        DocumentNull = 3,
        VersionNull = 4,
        PathNull = 5,
        ObjectNull = 6,
    }
}
