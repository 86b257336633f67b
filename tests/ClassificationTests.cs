/*
 * xUnit tests that build a Classification from SQLClassification XML and check its type, criteria,
 * database objects and threshold values, then write it with HtmlSQLInfoHelp.ToClassification and
 * parse that output again. Further tests check that lists taken from a dropped Classification stay
 * intact after garbage collection, and that a Simple classification keeps no rules but does keep a
 * description. Others check that unknown or unparsable input gives NotAssigned or zero, and how
 * ToClassificationType maps codes and words.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using Torritix.Tuning.SQLSvr.Business.Common;
using Torritix.Tuning.SQLSvr.Domain.Common;
using Xunit;

public class ClassificationTests
{
    // Written with no whitespace between elements, as HtmlSQLInfoHelp writes its XML.
    const string C_Problematic =
        "<SQLClassification Type=\"P\">" +
        "<Criteria Type=\"TBRow\"><NumberOfTables>2</NumberOfTables>" +
        "<Object><ObjectDatabase>Sales</ObjectDatabase><ObjectSchema>dbo</ObjectSchema><ObjectName>Orders</ObjectName><ObjectSize>5120</ObjectSize></Object>" +
        "<Object><ObjectDatabase>Sales</ObjectDatabase><ObjectSchema>crm</ObjectSchema><ObjectName>Customers</ObjectName><ObjectSize>64</ObjectSize></Object>" +
        "<PFTRow>1000</PFTRow><PTableNumber>5</PTableNumber></Criteria>" +
        "<Criteria Type=\"NestedSize\"><NumberOfTables>1</NumberOfTables>" +
        "<Object><ObjectDatabase>Stock</ObjectDatabase><ObjectSchema>dbo</ObjectSchema><ObjectName>Items</ObjectName><ObjectSize>2048</ObjectSize></Object>" +
        "<PNLSize>1024</PNLSize><CTableNumber>3</CTableNumber></Criteria>" +
        "<SQLClassificationRules>" +
        "<Rule><Name>Full scan</Name><RuleDesc><![CDATA[Orders is read in full.]]></RuleDesc></Rule>" +
        "<Rule><Name>Nested loop</Name><RuleDesc>Items is too large for a nested loop.</RuleDesc></Rule>" +
        "</SQLClassificationRules></SQLClassification>";

    /// <summary>
    /// Renders an object as database.schema.name:size, so a whole object list can be compared as
    /// strings in one assertion.
    /// </summary>
    static string Describe(TDatabaseObject aObject)
    {
        return aObject.Database + "." + aObject.Schema + "." + aObject.Name + ":" + aObject.Size;
    }

    [Fact]
    public void ReadsCriteriaObjectsAndThresholdsAndWritesTheRules()
    {
        Classification classification = new Classification(C_Problematic);

        Assert.Equal(TClassificationType.Problematic, classification.ClassificationType);
        Assert.Equal(2, classification.CriteriaCollection.Count);

        TClassificationCriteria first = classification.CriteriaCollection[0];
        Assert.Equal(TClassificationRule.FullTableScanWithRowExceed, first.RuleType);
        Assert.Equal(2, first.NoOfTables);
        Assert.Equal(new[] { "Sales.dbo.Orders:5120", "Sales.crm.Customers:64" }, first.DBObjCollection.Select(Describe));
        Assert.Equal(1000, first.ParamFullTableScanRow);
        Assert.Equal(5, first.ParamProblematicTableNo);
        // The first criteria has no element for the full table scan size, so that value stays at
        // -1, while PFTRow 1000 and PTableNumber 5 were read.
        Assert.Equal(-1, first.ParamFullTableScanSize);

        TClassificationCriteria second = classification.CriteriaCollection[1];
        // Criteria Type NestedSize maps to this rule, just as TBRow mapped to
        // FullTableScanWithRowExceed.
        Assert.Equal(TClassificationRule.NestedLoopWithSizeExcceed, second.RuleType);
        Assert.Equal(1, second.NoOfTables);
        Assert.Equal(new[] { "Stock.dbo.Items:2048" }, second.DBObjCollection.Select(Describe));
        Assert.Equal(1024, second.ParamNestedLoopSize);
        Assert.Equal(3, second.ParamComplexTableNo);

        string xml = HtmlSQLInfoHelp.ToClassification(classification);
        // The written document nests SQLClassification under its root element, and the CDATA
        // description of the first rule comes back as plain text.
        XElement rules = XDocument.Parse(xml).Root.Element("SQLClassification").Element("SQLClassificationRules");
        Assert.Equal(new[] { "Full scan|Orders is read in full.", "Nested loop|Items is too large for a nested loop." },
            rules.Elements("Rule").Select(r => r.Element("Name").Value + "|" + r.Element("RuleDesc").Value));

        Assert.Equal(TClassificationType.Problematic, new Classification(xml).ClassificationType);
    }

    /// <summary>
    /// Not inlined, so the Classification built here is unreachable from the test once this method
    /// returns and can be collected.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static List<TClassificationCriteria> CriteriaOfADroppedClassification()
    {
        return new Classification(C_Problematic).CriteriaCollection;
    }

    [Fact]
    public void ListsHandedOutSurviveTheFinalizers()
    {
        List<TClassificationCriteria> criteria = CriteriaOfADroppedClassification();
        List<TDatabaseObject> objects = criteria[0].DBObjCollection;
        // Dropping the first criteria leaves its object list reachable only through the local
        // variable, so the asserts check that neither list is emptied by finalization: 2 criteria
        // minus 1 leaves 1, and the 2 objects remain.
        criteria.RemoveAt(0);
        GC.Collect();
        GC.WaitForPendingFinalizers();

        Assert.Single(criteria);
        Assert.Equal(2, objects.Count);
    }

    [Fact]
    public void SimpleKeepsNoRulesAndTakesTheLastRuleDescAsDescription()
    {
        // The lowercase word simple is accepted in place of the code P.
        Classification classification = new Classification(C_Problematic.Replace("Type=\"P\"", "Type=\"simple\""));

        Assert.Equal(TClassificationType.Simple, classification.ClassificationType);
        // Both rules have a RuleDesc, and the second one read is the one kept.
        Assert.Equal("Items is too large for a nested loop.", classification.Description);

        XElement written = XDocument.Parse(HtmlSQLInfoHelp.ToClassification(classification)).Root.Element("SQLClassification");
        Assert.Empty(written.Descendants("Rule"));
        Assert.Equal("Items is too large for a nested loop.", written.Element("ClassificationDesc").Value);
        // The written SQLClassification element alone parses back to the same type.
        Assert.Equal(TClassificationType.Simple, new Classification(written.ToString()).ClassificationType);
    }

    [Fact]
    public void UnknownRuleCodeAndUnparsableCountsAreNotAssignedAndZero()
    {
        // Lowercase tbrow matches no rule code, and the texts many and big are not numbers.
        TClassificationCriteria criteria = new TClassificationCriteria(
            "<Criteria Type=\"tbrow\"><NumberOfTables>many</NumberOfTables><Object><ObjectSize>big</ObjectSize></Object></Criteria>");

        Assert.Equal(TClassificationRule.NotAssigned, criteria.RuleType);
        Assert.Equal(0, criteria.NoOfTables);
        Assert.Equal(0, criteria.DBObjCollection[0].Size);
    }

    [Fact]
    public void ToClassificationTypeTakesCodesAndWordsInAnyCase()
    {
        Assert.Equal(TClassificationType.Problematic, Classification.ToClassificationType("p"));
        Assert.Equal(TClassificationType.Complex, Classification.ToClassificationType("COMPLEX"));
        Assert.Equal(TClassificationType.Simple, Classification.ToClassificationType("S"));
        Assert.Equal(TClassificationType.Invalid, Classification.ToClassificationType("Invalid"));
        // The word Invalid and the code n both give Invalid, while null and an unknown word such
        // as Problem give None.
        Assert.Equal(TClassificationType.Invalid, Classification.ToClassificationType("n"));
        Assert.Equal(TClassificationType.None, Classification.ToClassificationType(null));
        Assert.Equal(TClassificationType.None, Classification.ToClassificationType("Problem"));
    }
}
