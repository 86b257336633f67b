/*
 * Parses a classification XML fragment into a Classification, its TClassificationCriteria entries
 * and each criterion's TDatabaseObject list. Each FillDataFromXML walks a forward-only XmlReader
 * and matches element names against the C_Classification constants. For a nested element, it
 * passes the string from TBaseXMLOperator.readNodeTreeString to the child type's constructor,
 * which parses it with a fresh reader of its own. Rules are loaded only once the classification
 * type is known, so the SQLClassification Type attribute has to be read before the rules element
 * is reached. Numeric fields left unset by the XML stay at -1, and unknown rule codes stay
 * NotAssigned.
 */
using System;
using System.Collections.Generic;
using Torritix.Tuning.SQLSvr.Business.Common;
using Torritix.Tuning.Common.Foundation;
using System.Xml;
using Torritix.Tuning.SQLSvr.Business.Common.SQLClassification;
namespace Torritix.Tuning.SQLSvr.Domain.Common
{
    public class Classification
    {
        /// <summary>
        /// Set from the Type attribute while parsing; until then it holds the enum's default value.
        /// </summary>
        TClassificationType FClassificationType;
        string FDesc = string.Empty;
        /// <summary>
        /// Created in the parameterless constructor, which the XML constructor chains to, so
        /// parsing can add to it; it is not replaced afterwards.
        /// </summary>
        List<TClassificationCriteria> FCriteriaCollection;
        /// <summary>
        /// Starts as an empty list so Rules can be enumerated without a null check. A rules parse
        /// replaces the instance rather than adding to it.
        /// </summary>
        List<TSCRule> FRules = new List<TSCRule>();
        public Classification()
        {
            FDesc = string.Empty;
            FCriteriaCollection = new List<TClassificationCriteria>();
        }

        /// <summary>
        /// Chains to the parameterless constructor first so that the criteria list exists before
        /// FillDataFromXML adds to it.
        /// </summary>
        public Classification(string aXML)
            : this()
        {
            FillDataFromXML(aXML);
        }

        /// <summary>
        /// The finalizer drops the criteria list but leaves it whole, because a list handed out
        /// earlier through CriteriaCollection is the same instance.
        /// </summary>
        ~Classification()
        {
            FCriteriaCollection = null;
        }
        /// <summary>
        /// [ClassificationType<Classification.TClassificationType>] The classification type of SQL event 
        /// </summary>
        public TClassificationType ClassificationType
        {
            get { return FClassificationType; }
            set { FClassificationType = value; }
        }
        /// <summary>
        /// [string] the unique ID of the SQL Event
        /// </summary>
        public String SQLID
        {
            // FillDataFromXML never sets this; callers assign it, and
            // HtmlSQLInfoHelp.ToClassification writes it as the ID attribute.
            get;
            set;
        }
        public List<TClassificationCriteria> CriteriaCollection
        {
            get
            {
                // Returns the live list, so changes a caller makes show up in this instance.
                return FCriteriaCollection;
            }
        }
        internal List<TSCRule> Rules
        {
            get
            {
                // Internal so that HtmlSQLInfoHelp in the same assembly can read it. It returns
                // whichever list the last successful rules parse installed.
                return FRules;
            }
        }
        public String Title
        {
            get
            {
                string Result = "";

                // Maps the four named types to resource strings; any other value, including None,
                // gives an empty string.
                switch (FClassificationType)
                {
                    case TClassificationType.Problematic:
                        Result = rcClassification.CLASSIFICATION_TITLE_PROBLEMATIC;
                        break;
                    case TClassificationType.Complex:
                        Result = rcClassification.CLASSIFICATION_TITLE_COMPLEX;
                        break;
                    case TClassificationType.Simple:
                        Result = rcClassification.CLASSIFICATION_TITLE_SIMPLE;
                        break;
                    case TClassificationType.Invalid:
                        Result = rcClassification.CLASSIFICATION_TITLE_INVALID;
                        break;
                }
                return Result;
            }
        }

        public String Description
        {
            get
            {
                // Text from the last RuleDesc element read, or empty if none was read.
                return FDesc;
            }
        }

        /// <summary>
        /// Walks forward from the first content node, and each Element branch ends in break, so at
        /// most one branch handles a node. The walk stops at the end tag whose name matches the
        /// first element, or when Read returns false. Example: &lt;SQLClassification
        /// Type="P"&gt;&lt;RuleDesc&gt;x&lt;/RuleDesc&gt;&lt;/SQLClassification&gt; sets the type
        /// to Problematic and FDesc to whatever readNodeValue returns for RuleDesc.
        /// </summary>
        public void FillDataFromXML(string aXML)
        {
            // StringReader throws ArgumentNullException when aXML is null, so a null argument
            // fails here before any field changes.
            XmlReader reader = XmlReader.Create(new System.IO.StringReader(aXML));
            reader.MoveToContent();
            // Remembers the root element's name so the matching end tag ends the walk, even when
            // the root is not SQLClassification.
            string name = reader.Name;
            do
            {

                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:

                        #region <SQLClassification/>

                        // Only the Type attribute is used. MoveToNextAttribute leaves the reader
                        // on the last attribute, and the next Read continues from there to the
                        // following node.
                        if (reader.Name == C_Classification.SQLClassification)
                        {
                            //---move to Attribute node
                            while (reader.MoveToNextAttribute())
                            {
                                if (reader.Name == C_Classification.Type)
                                {
                                    // If Type appears more than once, the later value wins.
                                    this.ClassificationType = ToClassificationType(reader.Value);
                                }
                            }
                            break;
                        }
                        #endregion

                        #region <Criteria/>

                        // Each Criteria element becomes one entry, kept in document order.
                        if (reader.Name == C_Classification.Criteria)
                        {
                            this.FCriteriaCollection.Add(new TClassificationCriteria(TBaseXMLOperator.readNodeTreeString(reader)));
                            break;
                        }
                        #endregion

                        #region <Rules/>

                        if (reader.Name == C_Classification.SQLClassificationRules)
                        {
                            // For Simple, Invalid, None, or a type not yet read, the element is
                            // not consumed. The next Read then goes into its children, where a
                            // nested RuleDesc sets FDesc.
                            if (this.FClassificationType == TClassificationType.Problematic
                                || this.FClassificationType == TClassificationType.Complex)
                            {
                                TSCRulesManager m = new TSCRulesManager();
                                m.LoadFromXml(TBaseXMLOperator.readNodeTreeString(reader));
                                // An empty result keeps the existing list, so this step never
                                // swaps in an empty rule list.
                                if (m.Rules.Count > 0)
                                {
                                    // Replaces the list instance, so a reference taken earlier
                                    // through Rules still points at the old list.
                                    this.FRules = m.Rules;
                                }
                            }
                            break;
                        }
                        #endregion

                        #region <RuleDesc/>
                        if (reader.Name == C_Classification.RuleDesc)
                        {
                            // The description comes only from RuleDesc, and any later RuleDesc
                            // overwrites an earlier one.
                            FDesc = TBaseXMLOperator.readNodeValue(reader);
                            break;
                        }
                        #endregion

                        // Elements with other names are passed over, but their children are still
                        // visited by the following Reads.
                        break;

                    case XmlNodeType.EndElement:

                        // Only an end tag with the root's name stops the walk; nested end tags
                        // with other names are passed over.
                        if (reader.Name == name)
                        {
                            return;
                        }
                        break;
                }
            } while (reader.Read());
        }

        /// <summary>
        /// Comparison is case-insensitive through ToUpper and accepts a one-letter code or the full
        /// name. For example, "p" or "Problematic" gives Problematic, and "n" or "INVALID" gives
        /// Invalid. Null, empty or any other text gives None.
        /// </summary>
        public static TClassificationType ToClassificationType(string aType)
        {
            TClassificationType Result = TClassificationType.None;

            if (!string.IsNullOrEmpty(aType))
            {
                if (aType.ToUpper() == "N" || aType.ToUpper() == "INVALID")
                    Result = TClassificationType.Invalid;
                else if (aType.ToUpper() == "P" || aType.ToUpper() == "PROBLEMATIC")
                    Result = TClassificationType.Problematic;

                else if (aType.ToUpper() == "C" || aType.ToUpper() == "COMPLEX")
                    Result = TClassificationType.Complex;

                else if (aType.ToUpper() == "S" || aType.ToUpper() == "SIMPLE")
                    Result = TClassificationType.Simple;
            }
            return Result;
        }
    }

    /// <summary>
    /// Holds one criterion: its rule type, the table count, threshold parameters and the database
    /// objects it names. Each number is -1 when its element is absent. If the element's text does
    /// not parse, the field becomes 0, because int.TryParse writes 0 on failure.
    /// </summary>
    public class TClassificationCriteria
    {
        List<TDatabaseObject> FDBObjs;
        int FNoofTables, FParamProblematicTableNo, FParamComplexTableNo, FParamFullTableScanSize,
            FParamFullTableScanRow, FParamNestedLoopSize, FParamNestedLoopRow;
        TClassificationRule FRuleType;

        public TClassificationCriteria()
        {
            FDBObjs = new List<TDatabaseObject>();
            FNoofTables = -1;
            FParamProblematicTableNo = -1;
            FParamComplexTableNo = -1;
            FParamFullTableScanSize = -1;
            FParamFullTableScanRow = -1;
            FParamNestedLoopSize = -1;
            FParamNestedLoopRow = -1;
            FRuleType = TClassificationRule.NotAssigned;
        }
        /// <summary>
        /// Chains to the parameterless constructor so the object list and the -1 defaults exist
        /// before parsing.
        /// </summary>
        public TClassificationCriteria(string aXML)
            : this()
        {
            FillDataFromXML(aXML);
        }

        ~TClassificationCriteria()
        {
            FDBObjs = null;
        }
        /// <summary>
        /// [List] Database objects
        /// </summary>
        public List<TDatabaseObject> DBObjCollection
        {
            get
            {
                return FDBObjs;
            }
        }
        /// <summary>
        /// [int] Number of Tables
        /// </summary>
        public int NoOfTables
        {
            get
            {
                return FNoofTables;
            }
        }
        /// <summary>
        /// [int] Parameter : Number of Table for Classification as Problematic Type
        /// </summary>
        public int ParamProblematicTableNo
        {
            get
            {
                return FParamProblematicTableNo;
            }
        }
        /// <summary>
        /// [int] Parameter : Number of Table for Classification as Complex Type
        /// </summary>
        public int ParamComplexTableNo
        {
            get
            {
                return FParamComplexTableNo;
            }
        }
        /// <summary>
        /// [int] Parameters: Table size can be defined for Full Tabl Scan
        /// </summary>
        public int ParamFullTableScanSize
        {
            get
            {
                return FParamFullTableScanSize;
            }
        }
        /// <summary>
        /// [int] Parameters: Table row number can be defined for FUll Table Scan
        /// </summary>
        public int ParamFullTableScanRow
        {
            get
            {
                return FParamFullTableScanRow;
            }
        }
        /// <summary>
        /// [int] Parameters: Table size can be defined for Neast Loop Join
        /// </summary>
        public int ParamNestedLoopSize
        {
            get
            {
                return FParamNestedLoopSize;
            }
        }
        /// <summary>
        /// [int] Parameters: Table row can be defined for Neast Loop Join
        /// </summary>
        public int ParamNestedLoopRow
        {
            get
            {
                return FParamNestedLoopRow;
            }
        }
        /// <summary>
        /// [TClassificationRule] Rule name
        /// </summary>
        public TClassificationRule RuleType
        {
            get
            {
                return FRuleType;
            }
        }
        /// <summary>
        /// Fill data from xml string
        /// </summary>
        /// <param name="aXML"></param>
        public void FillDataFromXML(string aXML)
        {
            // Follows the same walk as Classification.FillDataFromXML, except that it stops on an
            // end tag with the fixed name Criteria rather than the first element's name.
            XmlReader reader = XmlReader.Create(new System.IO.StringReader(aXML));
            reader.MoveToContent();
            do
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        #region <Criteria/>

                        if (reader.Name == C_Classification.Criteria)
                        {
                            // GetAttribute returns null when the attribute is absent; the rule
                            // type then stays NotAssigned.
                            string StrType = reader.GetAttribute(C_Classification.Type);

                            if (StrType != null)
                            {
                                FRuleType = this.TranslateRule(StrType);
                            }
                            break;

                        }
                        #endregion

                        #region <NumberOfTables/>

                        if (reader.Name == C_Classification.NumberOfTables)
                        {
                            // The TryParse result is ignored. Example:
                            // <NumberOfTables>abc</NumberOfTables> gives NoOfTables 0, while no
                            // element at all leaves -1.
                            int.TryParse(TBaseXMLOperator.readNodeValue(reader), out FNoofTables);
                            break;

                        }
                        #endregion

                        #region <Object/>
                        if (reader.Name == C_Classification.Object)
                        {
                            // Each Object element becomes one TDatabaseObject, kept in document
                            // order.
                            this.FDBObjs.Add(new TDatabaseObject(TBaseXMLOperator.readNodeTreeString(reader)));
                            break;
                        }
                        #endregion

                        #region <PFTRow>
                        // PFTRow feeds ParamFullTableScanRow, PFTSize feeds
                        // ParamFullTableScanSize, PNLRow feeds ParamNestedLoopRow and PNLSize
                        // feeds ParamNestedLoopSize. All four follow the same 0-on-bad-text rule.
                        if (reader.Name == C_Classification.PFTRow)
                        {
                            int.TryParse(TBaseXMLOperator.readNodeValue(reader), out FParamFullTableScanRow);
                            break;
                        }
                        #endregion

                        #region <PFTSize>
                        if (reader.Name == C_Classification.PFTSize)
                        {
                            int.TryParse(TBaseXMLOperator.readNodeValue(reader), out FParamFullTableScanSize);
                            break;
                        }
                        #endregion

                        #region <PNLRow>
                        if (reader.Name == C_Classification.PNLRow)
                        {
                            int.TryParse(TBaseXMLOperator.readNodeValue(reader), out FParamNestedLoopRow);
                            break;
                        }
                        #endregion

                        #region <PNLSize>
                        if (reader.Name == C_Classification.PNLSize)
                        {
                            int.TryParse(TBaseXMLOperator.readNodeValue(reader), out FParamNestedLoopSize);
                            break;
                        }
                        #endregion

                        #region < PTableNumber>
                        if (reader.Name == C_Classification.PTableNumber)
                        {
                            // PTableNumber feeds ParamProblematicTableNo and CTableNumber feeds
                            // ParamComplexTableNo.
                            int.TryParse(TBaseXMLOperator.readNodeValue(reader), out FParamProblematicTableNo);
                            break;
                        }
                        #endregion

                        #region <CTableNumber>
                        if (reader.Name == C_Classification.CTableNumber)
                        {
                            int.TryParse(TBaseXMLOperator.readNodeValue(reader), out FParamComplexTableNo);
                            break;
                        }
                        #endregion

                        break;

                    case XmlNodeType.EndElement:
                        #region End<Criteria>
                        // Returns at the first Criteria end tag; without one, parsing ends when
                        // the reader runs out of nodes.
                        if (reader.Name == C_Classification.Criteria)
                        {
                            return;
                        }
                        #endregion

                        break;
                }

            } while (reader.Read());
        }

        /// <summary>
        /// Exact, case-sensitive match on short codes. For example, "TBRow" gives
        /// FullTableScanWithRowExceed, while "tbrow" or any unlisted code gives NotAssigned.
        /// </summary>
        private TClassificationRule TranslateRule(string aRuleType)
        {
            TClassificationRule Result = TClassificationRule.NotAssigned;

            if (aRuleType == "PTBNum")
                Result = TClassificationRule.ProblematicTableNumber;

            else if (aRuleType == "TBRow")
                Result = TClassificationRule.FullTableScanWithRowExceed;

            else if (aRuleType == "TBSize")
                Result = TClassificationRule.FullTableScanWithSizeExceed;

            else if (aRuleType == "TBInit")
                Result = TClassificationRule.FullTableScanWithInitialExtentExceed;

            else if (aRuleType == "TBNoSize")
                Result = TClassificationRule.FullTableScanWithUnavailableSize;

            else if (aRuleType == "NestedRow")
                Result = TClassificationRule.NestedLoopWithRowExceed;

            else if (aRuleType == "NestedSize")
                Result = TClassificationRule.NestedLoopWithSizeExcceed;

            else if (aRuleType == "NestedInit")
                Result = TClassificationRule.NestedLoopWithInitialExtentExceed;

            else if (aRuleType == "NestedNoSize")
                Result = TClassificationRule.NestedLoopWithUnavailbleSize;

            else if (aRuleType == "CTBNum")
                Result = TClassificationRule.ComplexTableNumber;

            else if (aRuleType == "FullIdx")
                Result = TClassificationRule.FullTableScan;

            else if (aRuleType == "STBNum")
                Result = TClassificationRule.SimpleTableNumber;

            else if (aRuleType == "NoPlan")
                Result = TClassificationRule.NoPlan;

            else Result = TClassificationRule.NotAssigned;

            return Result;
        }
    }

    /// <summary>
    /// One database object named by a criterion. Its strings default to empty and Size to -1 until
    /// parsed.
    /// </summary>
    public class TDatabaseObject
    {
        string FDatabase, FSchema, FName;
        int FSize;
        public TDatabaseObject()
        {
            FDatabase = "";
            FSchema = "";
            FName = "";
            FSize = -1;
        }
        public TDatabaseObject(string aXML)
            : this()
        {
            FillDataFromXML(aXML);
        }
        /// <summary>
        /// [string] Database 
        /// </summary>
        public string Database
        {
            get { return FDatabase; }

        }
        /// <summary>
        /// [string] Schema
        /// </summary>
        public string Schema
        {
            get { return FSchema; }

        }
        /// <summary>
        /// [string] Table Name or Index nAME
        /// </summary>
        public string Name
        {
            get { return FName; }

        }
        /// <summary>
        /// [int] size of the object
        /// </summary>
        public int Size
        {
            get { return FSize; }

        }

        /// <summary>
        /// Reads the four Object child values and stops at the Object end tag. An ObjectSize that
        /// does not parse sets Size to 0.
        /// </summary>
        public void FillDataFromXML(string aXML)
        {
            XmlReader reader = XmlReader.Create(new System.IO.StringReader(aXML));
            reader.MoveToContent();
            do
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        #region <ObjectDatabase/>
                        if (reader.Name == C_Classification.ObjectDatabase)
                        {
                            FDatabase = TBaseXMLOperator.readNodeValue(reader);
                            break;
                        }
                        #endregion
                        #region <ObjectSchema/>
                        if (reader.Name == C_Classification.ObjectSchema)
                        {
                            FSchema = TBaseXMLOperator.readNodeValue(reader);
                            break;
                        }
                        #endregion
                        #region <ObjectName/>
                        if (reader.Name == C_Classification.ObjectName)
                        {
                            FName = TBaseXMLOperator.readNodeValue(reader);
                            break;
                        }
                        #endregion
                        #region <ObjectSize/> 
                        if (reader.Name == C_Classification.ObjectSize)
                        {
                            int.TryParse(TBaseXMLOperator.readNodeValue(reader), out FSize);
                            break;
                        }
                        #endregion
                        break;

                    case XmlNodeType.EndElement:
                        #region End</Object"/>
                        if (reader.Name == C_Classification.Object)
                        {
                            return;
                        }
                        #endregion
                        break;
                }

            } while (reader.Read());
        }
    }

    /// <summary>
    /// Element and attribute names used by the parsers here and by HtmlSQLInfoHelp's writer.
    /// Changing a value changes both what the parsers match and what the writer emits.
    /// </summary>
    public static class C_Classification
    {
        public static string Name { get { return "Name"; } }
        public static string Desc { get { return "Desc"; } }

        public static string ClassificationDesc { get { return "ClassificationDesc"; } }
        public static string Rule { get { return "Rule"; } }
        public static string SQLClassificationRules { get { return "SQLClassificationRules"; } }


        public static string SQLClassification { get { return "SQLClassification"; } }
        public static string Criteria { get { return "Criteria"; } }
        public static string Type { get { return "Type"; } }

        public static string TypeString { get { return "TypeString"; } }


        public static string NumberOfTables { get { return "NumberOfTables"; } }


        public static string Object { get { return "Object"; } }
        public static string ObjectDatabase { get { return "ObjectDatabase"; } }
        public static string ObjectSchema { get { return "ObjectSchema"; } }
        public static string ObjectName { get { return "ObjectName"; } }
        public static string ObjectSize { get { return "ObjectSize"; } }
        public static string Param { get { return "Param"; } }
        public static string PTableNumber { get { return "PTableNumber"; } }
        public static string CTableNumber { get { return "CTableNumber"; } }
        public static string PFTSize { get { return "PFTSize"; } }
        public static string PFTRow { get { return "PFTRow"; } }
        public static string PNLSize { get { return "PNLSize"; } }
        public static string PNLRow { get { return "PNLRow"; } }


        public static string RuleTitle { get { return "RuleTitle"; } }
        public static string RuleDesc { get { return "RuleDesc"; } }

        public static string SQL { get { return "SQL"; } }
        /// <summary>
        /// Yields "ID", the attribute name, not an identifier value.
        /// </summary>
        public static string SQLID { get { return "ID"; } }

        /// <summary>
        /// Written as the ID attribute when there is no classification to report.
        /// </summary>
        public const string C_NotAvailable = "<not available>";
        public const string C_Custom = "Custom";


    }
}
