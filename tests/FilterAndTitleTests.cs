/*
 * xUnit tests for how Classification.Title follows the type and what HtmlSQLInfoHelp writes when
 * there is no classification. They also cover how root and child FilterCriteria relate and
 * compare, and how SSCommonUtil turns filter enum values into display text and back.
 */
using System.Linq;
using System.Xml.Linq;
using Torritix.Tuning.SQLSvr.Business.Common;
using Torritix.Tuning.SQLSvr.Domain.Common;
using Xunit;

public class FilterAndTitleTests
{
    [Fact]
    public void TitleFollowsTheType()
    {
        // A new classification has type None, which gives an empty title, and Invalid is titled
        // Not Available.
        Classification classification = new Classification();
        Assert.Equal("", classification.Title);

        classification.ClassificationType = TClassificationType.Problematic;
        Assert.Equal("Problematic", classification.Title);
        classification.ClassificationType = TClassificationType.Complex;
        Assert.Equal("Complex", classification.Title);
        classification.ClassificationType = TClassificationType.Simple;
        Assert.Equal("Simple", classification.Title);
        classification.ClassificationType = TClassificationType.Invalid;
        Assert.Equal("Not Available", classification.Title);
    }

    [Fact]
    public void NoClassificationWritesTheDefaultHelpText()
    {
        // Even with null, a full document is written, with a placeholder ID, an empty Type and the
        // help text in TypeString.
        XElement sql = XDocument.Parse(HtmlSQLInfoHelp.ToClassification(null)).Root;

        Assert.Equal("<not available>", sql.Attribute("ID").Value);
        XElement classification = sql.Element("SQLClassification");
        Assert.Equal("", classification.Attribute("Type").Value);
        string help = classification.Element("TypeString").Value;
        Assert.StartsWith("The execution or performance tuning contents of source SQL event are analyzed > ", help);
        Assert.EndsWith("\n3) Otherwise classifies it as Problematic or Complex, based on the rest of the rules.", help);
    }

    [Fact]
    public void RootAndChildCriteriaListTheirOptionsInDeclarationOrder()
    {
        FilterCriteria root = new FilterCriteria("And");
        FilterCriteria child = new FilterCriteria("Host Name", "Contains", "web01");

        Assert.True(root.IsRootNood);
        Assert.Equal("", root.ParentID);
        // The child is built without any reference to root, yet it reports root's ID as its
        // parent.
        Assert.Equal(root.ID, child.ParentID);
        Assert.False(child.IsRootNood);
        Assert.Equal("Contains", child.OperatorType.ToString());
        // Two roots compare equal even with different operators, while two children with the same
        // name, type and value do not; the HashSet lookup shows that hashing agrees with this for
        // roots.
        Assert.True(root.Equals(new FilterCriteria("Or")));
        Assert.False(child.Equals(new FilterCriteria("Host Name", "Contains", "web01")));
        Assert.Contains(new FilterCriteria("Or"), new System.Collections.Generic.HashSet<FilterCriteria> { root });

        Assert.Equal(new[] { "And", "Or" }, root.ActionNames.Select(d => d.DisplayName));
        Assert.Equal(new[] { "Application Name", "Database Name", "Host Name", "Login Name" },
            root.OperatorNames.Select(d => d.DisplayName));
        // Options come in declaration order, so Equals comes last here, after Not Equal.
        Assert.Equal(new[] { "Contains", "Not Contains", "Not Equal", "Equals" },
            root.OperatorTypes.Select(d => d.DisplayName));
    }

    [Fact]
    public void DisplayNamesTurnBackIntoTheirValuesAndUnknownTextFallsBack()
    {
        // Each enum value survives a trip to its display text and back.
        foreach (Operator each in System.Enum.GetValues<Operator>())
            Assert.Equal(each, SSCommonUtil.StringToOperator(SSCommonUtil.OperatorToString(each)));
        foreach (OperatorName each in System.Enum.GetValues<OperatorName>())
            Assert.Equal(each, SSCommonUtil.StringToOperatorName(SSCommonUtil.OperatorNameToString(each)));
        foreach (OperatorType each in System.Enum.GetValues<OperatorType>())
            Assert.Equal(each, SSCommonUtil.StringToOperatorType(SSCommonUtil.OperatorTypeToString(each)));

        // Unrecognized text or null falls back to And, ApplicationName or Equals.
        Assert.Equal(Operator.And, SSCommonUtil.StringToOperator("Xor"));
        Assert.Equal(OperatorName.ApplicationName, SSCommonUtil.StringToOperatorName(null));
        Assert.Equal(OperatorType.Equals, SSCommonUtil.StringToOperatorType("Like"));
    }
}
