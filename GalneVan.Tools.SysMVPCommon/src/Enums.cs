/*
 * Defines four enumerations of selectable modes used elsewhere in the common library.
 */
using GalneVan.Tools.SysMVPCommon;

namespace GalneVan.Tools.SysMVPCommon
{
    public enum SeachOptions
    {
        /// <summary>
        /// Listed first, so it is the default zero value.
        /// </summary>
        None,
        FastSearch,
        AdvanceSearch
    }
    public enum LicType
    {
        OLD,
        NEW
    } ;
    public enum HelpType
    {
        HELP_WITH_CHM,
        HELP_WITH_LINK
    }
    public enum ExportItemCondition
    {
        EXP_PER_FILE,
        EXP_PER_FOLDER
    }
}
