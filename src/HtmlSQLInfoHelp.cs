/*
 * Serializes a Classification into an XML string built in a StringBuilder, using the
 * C_Classification element names and TBaseXMLOperator's writer settings. A null classification
 * yields a placeholder document with a not-available ID and default text.
 */
using System;
using System.Text;
using Torritix.Tuning.Common.Foundation;
using Torritix.Tuning.SQLSvr.Business.Common.SQLClassification;
using Torritix.Tuning.SQLSvr.Business.Common;
using System.Xml;
namespace Torritix.Tuning.SQLSvr.Domain.Common
{
    public  static class HtmlSQLInfoHelp
    {
        /// <summary>
        /// The output has an SQL element with an ID attribute, holding SQLClassification with Type
        /// set to the enum name (for example "Complex", not "C"). Inside that come a TypeString
        /// CDATA, a rules element with one Rule per TSCRule, and ClassificationDesc only when there
        /// are no rules.
        /// </summary>
        static public string ToClassification(Classification aClassification)
        {
            StringBuilder builder = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(builder, TBaseXMLOperator.InterWriteSettings))
            {
                writer.WriteStartDocument();
                if (aClassification != null)
                {
                    writer.WriteStartElement(C_Classification.SQL);
                    writer.WriteAttributeString(C_Classification.SQLID, aClassification.SQLID);
                    writer.WriteStartElement(C_Classification.SQLClassification);
                    writer.WriteAttributeString(C_Classification.Type, aClassification.ClassificationType.ToString());

                    writer.WriteStartElement(C_Classification.TypeString);
                    writer.WriteCData(aClassification.ClassificationType.ToString());
                    writer.WriteEndElement();

                    //write rules
                    writer.WriteStartElement(C_Classification.SQLClassificationRules);

                    // An empty rule list still produces an empty rules element.
                    foreach (TSCRule objRule in aClassification.Rules)
                    {
                        writer.WriteStartElement(C_Classification.Rule);

                        writer.WriteStartElement(C_Classification.Name);
                        writer.WriteCData(objRule.Name);
                        writer.WriteEndElement();

                        writer.WriteStartElement(C_Classification.RuleDesc);
                        writer.WriteCData(objRule.Description);
                        writer.WriteEndElement();

                        writer.WriteEndElement();//<Rule>
                    }

                    writer.WriteEndElement();

                    // With at least one rule, the classification's Description is not written.
                    if (aClassification.Rules.Count < 1)
                    {
                        writer.WriteStartElement(C_Classification.ClassificationDesc);
                        writer.WriteCData(aClassification.Description);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();//<Classification> end
                    writer.WriteEndElement();//<SQL> end
                }
                else
                {
                    writer.WriteStartElement(C_Classification.SQL);
                    writer.WriteAttributeString(C_Classification.SQLID, C_Classification.C_NotAvailable);
                    writer.WriteStartElement(C_Classification.SQLClassification);
                    // Type is present but empty, and this branch writes no rules element.
                    writer.WriteAttributeString(C_Classification.Type, string.Empty);
                    writer.WriteStartElement(C_Classification.TypeString);
                    writer.WriteCData(rcClassification.SQLInformation_DefultText_TuningLab);
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
                writer.WriteEndDocument();
                writer.Flush();
                // Closing flushes the writer into builder before builder is read below.
                writer.Close();

            }
            return builder.ToString();

        }
    }
}
