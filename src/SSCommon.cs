/*
 * Converts filter enums to and from resource-string display text for FilterCriteria's picker
 * lists, and defines those enums plus TraceTableProperty. The to-string methods return an empty
 * string for unlisted values, while the parse methods fall back to a default member. A round trip
 * therefore keeps the value only for text that exactly matches a resource string.
 */
namespace Torritix.Tuning.SQLSvr.Domain.Common
{
    public static class SSCommonUtil
    {
        /// <summary>
        /// Example: Operator.Or gives rcCommon.C_Or, and a value cast from an out-of-range integer
        /// gives an empty string.
        /// </summary>
        public static string OperatorToString(Operator aOperator)
        {
            string operatorName = string.Empty;
            switch(aOperator)
            {
                case Operator.And:
                    {
                        operatorName = rcCommon.C_And;
                        break;
                    }

                case Operator.Or:
                    {
                        operatorName = rcCommon.C_Or;
                        break;
                    }
            }

            return operatorName;
        }

        /// <summary>
        /// Each of the four names maps to one resource string; any other value gives an empty
        /// string.
        /// </summary>
        public static string OperatorNameToString(OperatorName aOperatorName)
        {
            string nameToDisplay = string.Empty;
            switch (aOperatorName)
            {
                case OperatorName.ApplicationName:
                    {
                        nameToDisplay = rcCommon.C_ApplicationName;
                        break;
                    }

                case OperatorName.DatabaseName:
                    {
                        nameToDisplay = rcCommon.C_DatabaseName;
                        break;
                    }

                case OperatorName.HostName:
                    {
                        nameToDisplay = rcCommon.C_HostName;
                        break;
                    }

                case OperatorName.LoginName:
                    {
                        nameToDisplay = rcCommon.C_LoginName;
                        break;
                    }
            }

            return nameToDisplay;
        }

        public static string OperatorTypeToString(OperatorType aOperatorType)
        {
            string operatorType = string.Empty;
            switch (aOperatorType)
            {
                case OperatorType.Equals:
                    {
                        operatorType = rcCommon.C_Equals;
                        break;
                    }

                case OperatorType.NotEqual:
                    {
                        operatorType = rcCommon.C_NotEquals;
                        break;
                    }

                case OperatorType.Contains:
                    {
                        operatorType = rcCommon.C_Contains;
                        break;
                    }

                case OperatorType.NotContains:
                    {
                        operatorType = rcCommon.C_NotContains;
                        break;
                    }
            }

            return operatorType;
        }

        /// <summary>
        /// Exact, case-sensitive comparison; text matching neither resource string returns And, the
        /// same result as a match on C_And.
        /// </summary>
        public static Operator StringToOperator(string aOperator)
        {
            if (aOperator == rcCommon.C_Or)
            {
                return Operator.Or;
            }
            else if (aOperator == rcCommon.C_And)
            {
                return Operator.And;
            }

            return Operator.And;
        }

        /// <summary>
        /// Text matching none of the four names returns ApplicationName, which cannot be told apart
        /// from a real match.
        /// </summary>
        public static OperatorName StringToOperatorName(string aOperatorName)
        {
            if (aOperatorName == rcCommon.C_ApplicationName)
            {
                return OperatorName.ApplicationName;
            }
            else if (aOperatorName == rcCommon.C_DatabaseName)
            {
                return OperatorName.DatabaseName;
            }
            else if (aOperatorName == rcCommon.C_HostName)
            {
                return OperatorName.HostName;
            }
            else if (aOperatorName == rcCommon.C_LoginName)
            {
                return OperatorName.LoginName;
            }

            return OperatorName.ApplicationName;
        }

        /// <summary>
        /// Unmatched text falls back to Equals.
        /// </summary>
        public static OperatorType StringToOperatorType(string aOperatorType)
        {
            if (aOperatorType == rcCommon.C_Equals)
            {
                return OperatorType.Equals;
            }
            else if (aOperatorType == rcCommon.C_NotEquals)
            {
                return OperatorType.NotEqual;
            }
            else if (aOperatorType == rcCommon.C_Contains)
            {
                return OperatorType.Contains;
            }
            else if (aOperatorType == rcCommon.C_NotContains)
            {
                return OperatorType.NotContains;
            }

            return OperatorType.Equals;
        }
    }

    public enum Operator
    {
        And,
        Or
    }

    public enum OperatorName
    {
        ApplicationName,
        DatabaseName,
        HostName,
        LoginName
    }

    /// <summary>
    /// Declaration order sets the underlying values and so the order of
    /// FilterCriteria.OperatorTypes, where Contains comes first.
    /// </summary>
    public enum OperatorType
    {
        Contains,
        NotContains,
        NotEqual,
        Equals
    }

    /// <summary>
    /// Plain data holder for a connection profile, database, schema, trace table name and a flag;
    /// the fields start null or false.
    /// </summary>
    public class TraceTableProperty
    {
        public string ConnProfile;
        public string Database;
        public string Schema;
        public string TraceTable;
        public bool IsTraceTable;
    }
}
