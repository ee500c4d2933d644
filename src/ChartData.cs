using System;

namespace Gartetia
{
    /// <summary>
    /// Data type for chart
    /// </summary>
    public class ChartData : IComparable<ChartData>
    {
        /// <summary>
        /// Normally data, "F", for ref, the flag bit will adjust the draw location with Random
        /// </summary>
        public bool IsReference { get; set; }
        /// <summary>
        /// keyword1
        /// </summary>
        public string Keyword0 { get; set; }
        /// <summary>
        /// keyword2
        /// </summary>
        public string Keyword1 { get; set; }
        /// <summary>
        /// keyword3
        /// </summary>
        public string Keyword2 { get; set; }
        /// <summary>
        /// keyword4
        /// </summary>
        public string Keyword3 { get; set; }
        /// <summary>
        /// label name
        /// </summary>
        public string Label { get; set; }
        /// <summary>
        /// Tooltip
        /// </summary>
        public string Tooltip { get; set; }
        /// <summary>
        /// Value of axis X, "AbatementPrice"
        /// </summary>
        public double X { get; set; }
        /// <summary>
        /// Value of axis Y, "CarbonPrice"
        /// </summary>
        public double Y { get; set; }
        /// <summary>
        /// Compare function
        /// </summary>
        /// <param name="b"></param>
        /// <returns></returns>
        public int CompareTo(ChartData b)
        {
            if (ConfigManager.SortingOrder == ConfigManager.SortingOrderEnum.Descending)
                return b.Y.CompareTo(this.Y);
            return this.Y.CompareTo(b.Y);
        }
        /// <summary>
        /// Assigned it by use
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public string GetKeyword(int index)
        {
            if (index == 0) return Keyword0;
            if (index == 1) return Keyword1;
            if (index == 2) return Keyword2;
            if (index == 3) return Keyword3;
            return "";
        }
    }

}
