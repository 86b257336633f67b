/*
 * Models filter rows: one root row carries the And/Or action, and child rows each hold a field, a
 * comparison and a value, linked to the root by a fixed parent ID. The picker lists are built
 * lazily from the Operator, OperatorName and OperatorType enums through SSCommonUtil's to-string
 * methods. FilterDisplay wraps the text shown for each choice, and equality and hashing go by ID
 * alone.
 */
namespace Torritix.Tuning.SQLSvr.Domain.Common
{
    using System;
    using System.Collections.ObjectModel;

    public class FilterCriteria
    {
        /// <summary>
        /// Every root row gets this ID and every child uses it as ParentID, so any two root rows
        /// compare equal.
        /// </summary>
        private const string C_Root_ID = "00001";
        private string FID;
        private bool FIsRootNood;
        private string FParentID;

        private FilterDisplay FActionName;
        private FilterDisplay FOperatorName;
        private FilterDisplay FOperatorType;
        private string FOperatorValue;

        private ObservableCollection<FilterDisplay> FActionNames;
        private ObservableCollection<FilterDisplay> FOperatorNames;
        private ObservableCollection<FilterDisplay> FOperatorTypes;

        /// <summary>
        /// Leaves every field null; the other constructors chain here and then set what they need.
        /// </summary>
        public FilterCriteria()
            : base()
        {
        }

        public FilterCriteria(string aActionName)
            : this()
        {
            // The root has an empty parent and only an action; its operator fields stay null.
            this.FIsRootNood = true;
            this.ParentID = string.Empty;
            this.ID = C_Root_ID;
            this.ActionName = new FilterDisplay(aActionName);
        }

        public FilterCriteria(string aOperatorName, string aOperatorType, string aOperatorValue)
            : this()
        {
            this.FIsRootNood = false;
            this.ParentID = C_Root_ID;
            // A new GUID per child keeps child IDs distinct, so Equals treats children with
            // identical operator values as separate rows.
            this.ID = Guid.NewGuid().ToString();
            this.OperatorName = new FilterDisplay(aOperatorName);
            this.OperatorType = new FilterDisplay(aOperatorType);
            this.OperatorValue = aOperatorValue;
        }


        public string ID
        {
            get
            {
                return this.FID;
            }

            set
            {
                // The inequality check only skips writing an equal value; nothing else happens on
                // change.
                if (this.FID != value)
                {
                    this.FID = value;
                }
            }
        }

        public bool IsRootNood
        {
            get
            {
                return this.FIsRootNood;
            }

            set
            {
                if (this.FIsRootNood != value)
                {
                    this.FIsRootNood = value;
                }
            }
        }

        public string ParentID
        {
            get
            {
                return this.FParentID;
            }

            set
            {
                if (this.FParentID != value)
                {
                    this.FParentID = value;
                }
            }
        }

        public FilterDisplay ActionName
        {
            get
            {
                return this.FActionName;
            }

            set
            {
                // FilterDisplay does not overload the operator, so this compares references, and a
                // new object with the same text still replaces the old one.
                if (this.FActionName != value)
                {
                    this.FActionName = value;
                }
            }
        }
        public FilterDisplay OperatorName
        {
            get
            {
                return this.FOperatorName;
            }

            set
            {
                if (this.FOperatorName != value)
                {
                    this.FOperatorName = value;
                }
            }
        }

        public FilterDisplay OperatorType
        {
            get
            {
                return this.FOperatorType;
            }

            set
            {
                if (this.FOperatorType != value)
                {
                    this.FOperatorType = value;
                }
            }
        }

        public string OperatorValue
        {
            get
            {
                return this.FOperatorValue;
            }

            set
            {
                if (this.FOperatorValue != value)
                {
                    this.FOperatorValue = value;
                }
            }
        }

        public ObservableCollection<FilterDisplay> ActionNames
        {
            get
            {
                // Built on first access and cached, so later calls return the same collection. It
                // holds one entry per Operator member, in Enum.GetNames order.
                if (null == FActionNames)
                {
                    FActionNames = new ObservableCollection<FilterDisplay>();
                    foreach (string eachItem in Enum.GetNames(typeof(Operator)))
                    {
                        Operator eachOperator = (Operator)Enum.Parse(typeof(Operator), eachItem);
                        FilterDisplay eachCriteria = new FilterDisplay(SSCommonUtil.OperatorToString(eachOperator));
                        FActionNames.Add(eachCriteria);
                    }
                }

                return FActionNames;
            }
        }

        public ObservableCollection<FilterDisplay> OperatorNames
        {
            get
            {
                if (null == FOperatorNames)
                {
                    FOperatorNames = new ObservableCollection<FilterDisplay>();
                    foreach (string eachItem in Enum.GetNames(typeof(OperatorName)))
                    {
                        OperatorName eachOperator = (OperatorName)Enum.Parse(typeof(OperatorName), eachItem);
                        FilterDisplay eachCriteria = new FilterDisplay(SSCommonUtil.OperatorNameToString(eachOperator));
                        FOperatorNames.Add(eachCriteria);
                    }
                }

                return FOperatorNames;
            }
        }

        public ObservableCollection<FilterDisplay> OperatorTypes
        {
            get
            {
                if (null == FOperatorTypes)
                {
                    FOperatorTypes = new ObservableCollection<FilterDisplay>();
                    // Enum.GetNames orders by underlying value, which gives the texts for
                    // Contains, NotContains, NotEqual, then Equals.
                    foreach (string eachItem in Enum.GetNames(typeof(OperatorType)))
                    {
                        OperatorType eachOperator = (OperatorType)Enum.Parse(typeof(OperatorType), eachItem);
                        FilterDisplay eachCriteria = new FilterDisplay(SSCommonUtil.OperatorTypeToString(eachOperator));
                        FOperatorTypes.Add(eachCriteria);
                    }
                }

                return FOperatorTypes;
            }
        }

        /// <summary>
        /// Hashes the ID, as Equals compares by ID.
        /// </summary>
        public override int GetHashCode()
        {
            return (this.ID ?? string.Empty).GetHashCode();
        }

        /// <summary>
        /// Null or an object of another type is unequal; two rows with null IDs compare equal and
        /// hash alike.
        /// </summary>
        public override bool Equals(object obj)
        {
            FilterCriteria filterCriteria = obj as FilterCriteria;
            if (null == filterCriteria)
            {
                return false;
            }

            return filterCriteria.ID == this.ID;
        }
    }

    /// <summary>
    /// Wraps display text. ToString returns it so list controls show the text, and returns null
    /// when none was set.
    /// </summary>
    public class FilterDisplay
    {
        private string FDisplayName;

        public FilterDisplay()
            : base()
        {
        }

        public FilterDisplay(string aDisplayName)
            : this()
        {
            this.DisplayName = aDisplayName;
        }

        public string DisplayName
        {
            get
            {
                return this.FDisplayName;
            }

            set
            {
                this.FDisplayName = value;
            }
        }

        public override string ToString()
        {
            return this.DisplayName;
        }
    }
}
