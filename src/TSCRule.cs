namespace Torritix.Tuning.SQLSvr.Business.Common.SQLClassification
{
    /// <summary>
    /// One classification rule of a SQL event: its name and its description.
    /// </summary>
    public class TSCRule
    {
        public string Name
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }
    }
}
