namespace Torritix.Tuning.SQLSvr.Business.Common
{
    /// <summary>
    /// [Enum]Classification type of a SQL event. None is the value of a new Classification; the
    /// other names are the ones that Classification.ToClassificationType reads back.
    /// </summary>
    public enum TClassificationType
    {
        None,
        Invalid,
        Problematic,
        Complex,
        Simple
    }
}
