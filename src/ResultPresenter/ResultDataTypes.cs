using System.Collections.Generic;

namespace LANNOLOR.ResultPresenter.ResultDataService.Interface
{
    /// <summary>
    /// Kinds of network elements a result refers to.
    /// </summary>
    public enum NetElementType
    {
        Node,
        Reach,
        Area
    }

    /// <summary>
    /// Helpers on <see cref="NetElementType"/>.
    /// </summary>
    public static class NetElementTypeEx
    {
        /// <summary>
        /// Tells whether the elements are reaches, drawn as lines.
        /// </summary>
        public static bool IsReach(this NetElementType type)
        {
            return type == NetElementType.Reach;
        }
    }

    /// <summary>
    /// A physical quantity.
    /// </summary>
    public class EumQuantity
    {
        /// <summary>
        /// Gets or sets the quantity's name.
        /// </summary>
        public string Item { get; set; }
    }

    /// <summary>
    /// The quantity of a time series.
    /// </summary>
    public class TsQuantity
    {
        /// <summary>
        /// Gets or sets the quantity.
        /// </summary>
        public EumQuantity EumQuantity { get; set; }
    }

    /// <summary>
    /// One quantity on one kind of element: the series a result layer shows.
    /// </summary>
    public class TsItemSet
    {
        /// <summary>
        /// Gets or sets the element kind.
        /// </summary>
        public NetElementType NetType { get; set; }

        /// <summary>
        /// Gets or sets the quantity.
        /// </summary>
        public TsQuantity Q { get; set; }
    }

    /// <summary>
    /// Names one time series: file, item set and element.
    /// </summary>
    public class TsDataId
    {
        /// <summary>
        /// Gets or sets the source id of the file.
        /// </summary>
        public int DsId { get; set; }

        /// <summary>
        /// Gets or sets the item set.
        /// </summary>
        public TsItemSet TsItemType { get; set; }

        /// <summary>
        /// Gets or sets the element id.
        /// </summary>
        public string EId { get; set; }
    }

    /// <summary>
    /// What is known of an open result file.
    /// </summary>
    public class TsFileProperties
    {
        /// <summary>
        /// Gets or sets the file path.
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// Gets or sets the source id the container gave the file.
        /// </summary>
        public int SourceId { get; set; }

        /// <summary>
        /// Gets or sets, for each item set, whether the file still contains it.
        /// </summary>
        public Dictionary<TsItemSet, bool> DataTypesContained { get; set; }
    }

    /// <summary>
    /// States of the animation.
    /// </summary>
    public enum AnimateState
    {
        Stopped,
        Running,
        Paused
    }

    /// <summary>
    /// The frame an animation shows.
    /// </summary>
    public class AnimateInfo
    {
        /// <summary>
        /// Gets or sets the index of the time step shown.
        /// </summary>
        public int StepNo1 { get; set; }
    }

    /// <summary>
    /// Holds the animation that plays, if any.
    /// </summary>
    public class AnimateService
    {
        /// <summary>
        /// Gets the one service.
        /// </summary>
        public static AnimateService Instance { get; } = new AnimateService();

        /// <summary>
        /// Gets or sets the frame shown; null when nothing plays.
        /// </summary>
        public AnimateInfo CurrentAnimateInfo { get; set; }
    }
}

namespace LANNOLOR.ResultPresenter.ResultTocControl.Interface
{
    using System;
    using LANNOLOR.ResultPresenter.ResultDataService.Interface;

    /// <summary>
    /// Asks for the given time series to be shown.
    /// </summary>
    public class NewTsPlotArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NewTsPlotArgs"/> class.
        /// </summary>
        public NewTsPlotArgs(List<TsDataId> tsIds)
        {
            TsIds = tsIds;
        }

        /// <summary>
        /// Gets the ids of the series.
        /// </summary>
        public List<TsDataId> TsIds { get; private set; }
    }
}
