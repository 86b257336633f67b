/*
 * Collects classification rules from SQLClassificationRules XML into a list, and Rules hands out
 * that same list instance. LoadFromXml walks the reader forward from the first element. It opens a
 * new rule at each Rule element and fills the most recent one from the Name and RuleDesc elements
 * that follow it. It stops at the closing SQLClassificationRules tag or at the end of the input.
 */
using System.Collections.Generic;
using System.Xml;
using Torritix.Tuning.Common.Foundation;
using Torritix.Tuning.SQLSvr.Domain.Common;
namespace Torritix.Tuning.SQLSvr.Business.Common.SQLClassification
{
    /// <summary>
    /// Holds the rules of a SQL event's classification as read from its SQLClassificationRules
    /// element.
    /// </summary>
    public class TSCRulesManager
    {
        /// <summary>
        /// Rules from every LoadFromXml call are appended here, and nothing in this class clears
        /// the list.
        /// </summary>
        List<TSCRule> FRules = new List<TSCRule>();

        public List<TSCRule> Rules
        {
            get
            {
                return FRules;
            }
        }

        /// <summary>
        /// Adds one rule for each Rule element of the SQLClassificationRules XML. Name and RuleDesc
        /// fill the rule opened last.
        /// </summary>
        public void LoadFromXml(string aXML)
        {
            XmlReader reader = XmlReader.Create(new System.IO.StringReader(aXML));
            reader.MoveToContent();
            // Null until the first Rule element is read, so a Name or RuleDesc element must come
            // after a Rule element.
            TSCRule rule = null;
            do
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        #region <Rule/>
                        if (reader.Name == C_Classification.Rule)
                        {
                            rule = new TSCRule();
                            FRules.Add(rule);
                            break;
                        }
                        #endregion

                        #region <Name/>
                        if (reader.Name == C_Classification.Name)
                        {
                            // readNodeValue leaves the reader on the end tag of Name, so the
                            // loop's next Read moves to the following sibling rather than into the
                            // text.
                            rule.Name = TBaseXMLOperator.readNodeValue(reader);
                            break;
                        }
                        #endregion

                        #region <RuleDesc/>
                        if (reader.Name == C_Classification.RuleDesc)
                        {
                            rule.Description = TBaseXMLOperator.readNodeValue(reader);
                            break;
                        }
                        #endregion

                        break;

                    case XmlNodeType.EndElement:
                        #region End<SQLClassificationRules>
                        if (reader.Name == C_Classification.SQLClassificationRules)
                        {
                            return;
                        }
                        #endregion

                        break;
                }

            } while (reader.Read());
        }
    }
}
