using System;
using System.IO;
using Torritix.Tuning.SQLSvr.Domain.Common;

namespace Example
{
    /// <summary>
    /// Reads the classification file named on the command line, prints its title and criteria and
    /// the SQL information XML written of it; with no file, the XML for no classification. Then the
    /// display names of a root filter criteria's options.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] aArgs)
        {
            Classification classification = null;
            if (aArgs.Length > 0)
            {
                classification = new Classification(File.ReadAllText(aArgs[0]));
                Console.WriteLine("Title: " + classification.Title);
                foreach (TClassificationCriteria criteria in classification.CriteriaCollection)
                {
                    Console.WriteLine("Criteria: " + criteria.RuleType + ", tables: " + criteria.NoOfTables);
                    foreach (TDatabaseObject dbObject in criteria.DBObjCollection)
                    {
                        Console.WriteLine("  " + dbObject.Database + "." + dbObject.Schema + "." + dbObject.Name + ", size: " + dbObject.Size);
                    }
                }
            }
            Console.WriteLine(HtmlSQLInfoHelp.ToClassification(classification));

            FilterCriteria root = new FilterCriteria(SSCommonUtil.OperatorToString(Operator.And));
            Console.WriteLine("Actions: " + string.Join(", ", root.ActionNames));
            Console.WriteLine("Names: " + string.Join(", ", root.OperatorNames));
            Console.WriteLine("Types: " + string.Join(", ", root.OperatorTypes));
        }
    }
}
