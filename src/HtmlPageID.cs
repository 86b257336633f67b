/*
 * Gives each HTML page an identifier with fixed values 0 to 4.
 */
namespace Torritix.Tuning.SQLSvr.Domain.Common
{
    public enum HtmlPageID
    {
        Classification = 0,
        Conversion = 1,
        PARepository = 2,
        TempTable = 3,
        BindVar = 4
    }
}
