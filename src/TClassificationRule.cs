using System;

namespace Torritix.Tuning.SQLSvr.Domain.Common
{
    /// <summary>
    /// [Enum]Rule type used for classification
    /// </summary>
   public enum TClassificationRule
    {
        /// <summary>
        /// 0
        /// </summary>
        NotAssigned,
        /// <summary>
        /// 1
        /// </summary>
        ProblematicTableNumber,
        /// <summary>
        /// 2
        /// </summary>
        FullTableScanWithRowExceed,
        /// <summary>
        /// 3
        /// </summary>
        FullTableScanWithSizeExceed,
        /// <summary>
        /// 4
        /// </summary>
        FullTableScanWithInitialExtentExceed,
        /// <summary>
        /// 5
        /// </summary>
        FullTableScanWithUnavailableSize,
        /// <summary>
        /// 6
        /// </summary>
        NestedLoopWithRowExceed,
        /// <summary>
        /// 7
        /// </summary>
        NestedLoopWithSizeExcceed,
        /// <summary>
        /// 8
        /// </summary>
        NestedLoopWithInitialExtentExceed,
        /// <summary>
        /// 9
        /// </summary>
        NestedLoopWithUnavailbleSize,
        /// <summary>
        /// 10
        /// </summary>
        ComplexTableNumber,
        /// <summary>
        /// 11
        /// </summary>
        FullTableScan , 
        /// <summary>
        /// 12
        /// </summary>
        SimpleTableNumber,
        /// <summary>
        /// 13
        /// </summary>
        NoPlan
    }
}
