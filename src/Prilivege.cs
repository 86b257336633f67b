/*
 * Holds a privilege entry as four strings: module, function, privilege text and an HTML file name.
 * Each setter writes only when the value differs, and nothing validates or combines the fields.
 */
namespace Torritix.Tuning.SQLSvr.Domain.Common
{
    /// <summary>
    /// The privilege class can be extended based on the module +FunctionName+privilege
    /// </summary>
    public class Prilivege
    {
        /// <summary>
        /// All four fields start null until set.
        /// </summary>
        private string FModuleName;
        private string FFunctionName;
        private string FPrivilegeStr;
        private string FHtmlFile;

        public string HtmlFile
        {
            get { return FHtmlFile; }
            set
            {
                if (FHtmlFile != value) { FHtmlFile = value; }
            }
        }

        public string FunctionName
        {
            get { return FFunctionName; }
            set
            {
                if (FFunctionName != value) { FFunctionName = value; }
            }
        }

        public string ModuleName
        {
            get { return FModuleName; }
            set
            {
                if (FModuleName != value) { FModuleName = value; }
            }
        }

        public string PrivilegeStr
        {
            get { return FPrivilegeStr; }
            set
            {
                if (FPrivilegeStr != value) { FPrivilegeStr = value; }
            }
        }
    }
}
