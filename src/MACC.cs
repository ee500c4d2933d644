using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Gartetia
{
    /// <summary>
    /// Manager class for all MaccUnit list 
    /// </summary>
    internal class MaccManager
    {
        #region Const variable
        const double _carbonToCo2Factor = 44.0 / 12;
        private const string ElectricityInput = "elect_td";
        private const string HydrogenInput = "H2 enduse";
        private const string ElectricityOutput = "electricity";
        private const string PowerSector = "power sector";
        private const string H2CenteralProduction = "H2 central production";
        private const string H2ForecourtProduction = "H2 forecourt production";
        #endregion

        #region Member variable

        internal object[][] MaccInfoData;
        /// <summary>
        /// Global Equilibrium Carbon Price (USD/tCO2)
        /// </summary>
        public static double EquilibriumCarbonPrice { get; set; }

        private static List<MaccUnit> _maccUnitData = new List<MaccUnit>();

        #endregion

        #region Properties
        /// <summary>
        /// If display the technology of "Power sector" as well.
        /// </summary>
        internal bool IncludingElectTechEmis { get; set; }

        /// <summary>
        /// In DevMode, all demand sector will add elect emission, and remove ElectricityOutput between the demand sector and power sector
        /// </summary>
        internal List<MaccUnit> MaccUnitData
        {
            get
            {
                if (!ConfigManager.IsDevMode) return _maccUnitData;

                List<MaccUnit> result = new List<MaccUnit>();

                if (IncludingElectTechEmis)
                {
                    foreach (MaccUnit m in _maccUnitData)
                    {

                        if (m.Keyword1 == PowerSector) continue;
                        if (m.Name1 == H2CenteralProduction || m.Name1 == H2ForecourtProduction)
                        {
                            if (!m.Keyword3.Contains(ElectricityInput)) continue;                         
                        }
                        result.Add(m);
                    }
                }
                else
                {
                    foreach (MaccUnit m in _maccUnitData)
                    {
                        if (m.Keyword1 == PowerSector)
                        {
                            result.Add(m);
                            continue;
                        }
                        //---Name1 values are unique in the Adv Template, so no "m.Keyword3.Contains(HydrogenInput)" is OK.
                        //---Note that H2 enduse in STD template don't contains the elec emission part, the Name1 should be like "Industry H2"
                        if (m.Keyword3.Contains(ElectricityInput) || (m.Keyword3 == HydrogenInput))
                        {
                            continue;
                        }
                        result.Add(m);
                    }
                }
                return result;
            }
        }
        /// <summary>
        /// keywrod1: Demand, supply, offset
        /// </summary>
        internal List<string> Keywords1
        {
            get
            {
                List<string> result = new List<string>();
                List<MaccUnit> data = MaccUnitData;
                foreach (var item in data)
                {
                    if (!result.Contains(item.Keyword1))
                        result.Add(item.Keyword1);
                }
                return result;
            }
        }
        /// <summary>
        /// keyword2: Industry, Power sector, offset, etc
        /// </summary>
        internal List<string> Keywords2
        {
            get
            {
                List<string> result = new List<string>();
                List<MaccUnit> data = MaccUnitData;
                foreach (var item in data)
                {
                    if (!result.Contains(item.Keyword2))
                        result.Add(item.Keyword2);
                }
                return result;
            }
        }
        /// <summary>
        /// keyword3: Refinary
        /// </summary>
        internal List<string> Keywords3
        {
            get
            {
                List<string> result = new List<string>();
                List<MaccUnit> data = MaccUnitData;
                foreach (var item in data)
                {
                    if (!result.Contains(item.Keyword3))
                        result.Add(item.Keyword3);
                }
                return result;
            }
        }
        /// <summary>
        /// keyword4
        /// </summary>
        internal List<string> Keywords4
        {
            get
            {
                List<string> result = new List<string>();
                List<MaccUnit> data = MaccUnitData;
                foreach (var item in data)
                {
                    if (!result.Contains(item.Keyword4))
                        result.Add(item.Keyword4);
                }
                return result;
            }
        }

        /// <summary>
        /// The count of fields, maybe more in the future, that's why change the const DataLen to a variable
        /// </summary>
        internal int DataLen
        {
            get
            {
                return System.Enum.GetValues(typeof(DataIndex)).Length;
            }
        }
        #endregion

        #region Constructor
        internal MaccManager()
        {
            this.IncludingElectTechEmis = true;
        }
        #endregion

        #region Method
        /// <summary>
        /// Categories 1~4
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        internal List<string> GetKeywords(int index)
        {
            if (index == 0) return Keywords1;
            if (index == 1) return Keywords2;
            if (index == 2) return Keywords3;
            if (index == 3) return Keywords4;

            return null;
        }
        /// <summary>
        /// The core method, move it from ExcelLinker to GraphManager
        /// </summary>
        /// <param name="dataindex"></param>
        /// <param name="values"></param>
        internal void AddStringIntoMaccInfoTable(int dataindex, string[] values)
        {
            if (this.MaccInfoData == null)
                this.MaccInfoData = new object[this.DataLen][];
            this.MaccInfoData[dataindex] = new object[values.Length];

            for (int i = 0; i < values.Length; ++i)
            {
                this.MaccInfoData[dataindex][i] = values[i];
            }
        }

        internal void AddNumericIntoMaccInfoTalbe(int dataindex, string[] values)
        {
            if (this.MaccInfoData == null)
                this.MaccInfoData = new object[this.DataLen][];
            this.MaccInfoData[dataindex] = new object[values.Length];

            for (int i = 0; i < values.Length; ++i)
            {
                this.MaccInfoData[dataindex][i] = string.IsNullOrEmpty(values[i]) ? 0.0 : double.Parse(values[i]);
            }
        }

        internal void ClearMaccInfo()
        {
            if (MaccInfoData == null)
                return;

            for (int i = 0; i < this.DataLen; ++i )
            {
                MaccInfoData[i] = null;
            }
            _maccUnitData.Clear();

            EquilibriumCarbonPrice = 0;           
        }

        /// <summary>
        /// Method invoked by ExcelLinker for multiple time, call pt sector for debugging
        /// </summary>
        internal void CreateMaccData()
        {           
            _maccUnitData.Clear();
            int length = FindMinLength(this.MaccInfoData);

            for (int i = 0; i < length; ++i)
            {
                var term = new MaccUnit(MaccInfoData, i);
                _maccUnitData.Add(term);
            }
            double totalEmission = 0;
            //power sector total emission + direct emission of demand sector
            double totalOutput = 0;
            List<MaccUnit> candidates = GetMaccList(PowerSector, CategoryType.keyword2);
            foreach (var candidate in candidates)
            {
                if (candidate.Name5 == ElectricityOutput)
                    totalOutput += candidate.RefInputQuantity; //elec gen is the same between Base and Exe for offset technology, base one will be used for all
                totalEmission += candidate.RefEmission;
            }
        }
        /// <summary>
        /// MACC depends on this min value, kw1, kw2, kw3, kw4,tn1, tn2, tn3, tn4, tn5的长度应该相等
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private int FindMinLength(object[][] data)
        {

            int minLength = int.MaxValue;
            for (int i = 0; i < this.DataLen; ++i)
            {
                if (data[i] != null && data[i].Length < minLength)
                    minLength = data[i].Length;
            }

            return minLength;
        }
        /// <summary>
        /// Get MaccUnit list by combined kw1+kw2+kw3+kw4
        /// </summary>
        /// <param name="keyword"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        internal List<MaccUnit> GetMaccList(string keyword, CategoryType type)
        {
            List<MaccUnit> result = new List<MaccUnit>();

            foreach (var item in MaccUnitData)
            {
                if (item.Keyword1 == keyword && type == CategoryType.keyword1)
                    result.Add(item);
                else if (item.Keyword2 == keyword && type == CategoryType.keyword2)
                    result.Add(item);
                else if (item.Keyword3 == keyword && type == CategoryType.keyword3)
                    result.Add(item);
                else if (item.Keyword4 == keyword && type == CategoryType.keyword4)
                    result.Add(item);
            }

            return result;
        }
        
        /// <summary>
        /// Convert Emission to Co2 from C
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
       internal List<MaccUnit> ConvertCarbonToCo2(List<MaccUnit> list)
        {
            List<MaccUnit> result = new List<MaccUnit>();
            return result;
        }
        internal double CalcCarbonPrice(double inputP, double inputQ, double totalEmission)
        {
            return inputP * inputQ / totalEmission * 1000;
        }
        /// <summary>
        /// Convert Emission to Co2 from C
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        internal double ConvertCarbonToCo2(double value)
        {
            return value * _carbonToCo2Factor;
        }
        /// <summary>
        /// Convert carbon price, from CO2 to C 
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        internal double ConvertCarbonToCo2ForPrice(double value)
        {
            return value / _carbonToCo2Factor;
        }
        #endregion

    }

    /// <summary>
    /// Maintain a MaccUnit object, which keep all info for calculating, sortting, etc
    /// </summary>
    internal class MaccUnit : IComparable<MaccUnit>
    {
        #region CLR properties

        internal string PriceRank { get; set; }

        /// <summary>
        /// Keyword categories, they are correspond to the demand, supply, etc, VT sector, Region names
        /// </summary>
        internal string Keyword1 { get; private set; }
        internal string Keyword2 { get; private set; }
        internal string Keyword3 { get; private set; }
        internal string Keyword4 { get; private set; }

        /// <summary>
        ///  Indicate a certian technology uniquely
        /// </summary>
        internal string Name1 { get; private set; }
        internal string Name2 { get; private set; }
        internal string Name3 { get; private set; }
        internal string Name4 { get; private set; }
        internal string Name5 { get; private set; }


        #region Info categories
        /// <summary>
        /// input price, unitized with USD/unit
        /// </summary>
        internal double InputPrice { get; private set; }

        /// <summary>
        /// The input quantity of this technology, spec per Technology
        /// </summary>
        internal double InputQuantity { get; private set; }
        
        /// <summary>
        /// The output quantity of this technology, spec per Technology
        /// </summary>
        internal double OutputQuantity { get; private set; }
        
        /// <summary>
        /// Emission of this technology, spec per Technology
        /// </summary>
        internal double Emission { get; private set; }

        internal double AvoidedEmission { get; private set; }

        /// <summary>
        /// carbon price unitized with USD/tCO2
        /// </summary>
        internal double CarbonPrice { get; private set; }

        #endregion

        #region Reference info
        /// <summary>
        /// Input price unitized with USD/unit in reference
        /// </summary>
        internal double RefInputPrice { get; private set; }
        /// <summary>
        /// Input value in reference case
        /// </summary>
        internal double RefInputQuantity { get; private set; }
        internal double RefOutputQuantity { get; private set; }
        /// <summary>
        /// Emission in reference case
        /// </summary>
        internal double RefEmission { get; private set; }
        internal double RefAvoidedEmission { get; private set; }
        /// <summary>
        /// Carbon price in reference case
        /// </summary>
        internal double RefCarbonPrice { get; private set; }

        #endregion

        #region Calculated
        /// <summary>
        /// Abatement by this technology intervention
        /// </summary>
        internal double Abatement { get; private set; }
        /// <summary>
        /// Abatement price unitized with USD/tCO2
        /// </summary>
        internal double AbatementPrice { get; private set; }

        internal bool IsBelowEqbmCarbonPrice
        {
            get
            {
                return MaccManager.EquilibriumCarbonPrice >= CarbonPrice;
            }
        }
        #endregion

        #endregion

        #region CTOR
        /// <summary>
        /// Construct a MaccUnit with index of row.
        /// Note: Function assumes data will be correct.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="row"></param>
        public MaccUnit(object[][] data, int row)
        {
            if (data[(int)DataIndex.keyword1] != null) Keyword1 = Util.GetString(data[(int)DataIndex.keyword1][row]);
            if (data[(int)DataIndex.keyword2] != null) Keyword2 = Util.GetString(data[(int)DataIndex.keyword2][row]);
            if (data[(int)DataIndex.keyword3] != null) Keyword3 = Util.GetString(data[(int)DataIndex.keyword3][row]);
            if (data[(int)DataIndex.keyword4] != null) Keyword4 = Util.GetString(data[(int)DataIndex.keyword4][row]);
            if (data[(int)DataIndex.name1] != null) Name1 = Util.GetString(data[(int)DataIndex.name1][row]);

            if (data[(int)DataIndex.name2] != null) Name2 = Util.GetString(data[(int)DataIndex.name2][row]);
            if (data[(int)DataIndex.name3] != null) Name3 = Util.GetString(data[(int)DataIndex.name3][row]);
            if (data[(int)DataIndex.name4] != null) Name4 = Util.GetString(data[(int)DataIndex.name4][row]);
            if (data[(int)DataIndex.name5] != null) Name5 = Util.GetString(data[(int)DataIndex.name5][row]);
            if (data[(int)DataIndex.inputPrice] != null) InputPrice = Util.GetDouble(data[(int)DataIndex.inputPrice][row]);
            if (data[(int)DataIndex.inputQuantity] != null) InputQuantity = Util.GetDouble(data[(int)DataIndex.inputQuantity][row]);
            if (data[(int)DataIndex.outputQuantity] != null) OutputQuantity = Util.GetDouble(data[(int)DataIndex.outputQuantity][row]);
            if (data[(int)DataIndex.emission] != null) Emission = Util.GetDouble(data[(int)DataIndex.emission][row]);
            if (data[(int)DataIndex.avoidedEmission] != null) AvoidedEmission = Util.GetDouble(data[(int)DataIndex.avoidedEmission][row]);
            
            if (data[(int)DataIndex.carbonPrice] != null) CarbonPrice = Util.GetDouble(data[(int)DataIndex.carbonPrice][row]);
            
            if (data[(int)DataIndex.refInputPrice] != null) RefInputPrice = Util.GetDouble(data[(int)DataIndex.refInputPrice][row]);
            if (data[(int)DataIndex.refInputQuantity] != null) RefInputQuantity = Util.GetDouble(data[(int)DataIndex.refInputQuantity][row]);
            if (data[(int)DataIndex.refOutputQuantity] != null) RefOutputQuantity = Util.GetDouble(data[(int)DataIndex.refOutputQuantity][row]);
            if (data[(int)DataIndex.refEmission] != null) RefEmission = Util.GetDouble(data[(int)DataIndex.refEmission][row]);
            if (data[(int)DataIndex.refAvoidedEmission] != null) RefAvoidedEmission = Util.GetDouble(data[(int)DataIndex.refAvoidedEmission][row]);
            if (data[(int)DataIndex.refCarbonPrice] != null) RefCarbonPrice = Util.GetDouble(data[(int)DataIndex.refCarbonPrice][row]);

            if (data[(int)DataIndex.abatement] != null) Abatement = Util.GetDouble(data[(int)DataIndex.abatement][row]);
            if (data[(int)DataIndex.abatementPrice] != null) AbatementPrice = Util.GetDouble(data[(int)DataIndex.abatementPrice][row]);
        }
        #endregion

        #region Method
        /// <summary>
        /// Name1
        /// Name1+Name2
        /// Name1+Name2+Name3
        /// </summary>
        internal string TechUserName 
        {
            get
            {
                string result = "";
                if(!string.IsNullOrEmpty(Name1))
                    result += string.Format("{0}", Name1);
                if(!string.IsNullOrEmpty(Name2))
                    result += string.Format(";{0}", Name2);
                if(!string.IsNullOrEmpty(Name3))
                    result += string.Format(";{0}", Name3);
                return result;
            }
        }
        
        /// <summary>
        /// Clone a MaccUnit for any processing in WideCell
        /// </summary>
        /// <returns></returns>
        public MaccUnit Clone()
        {
            return MemberwiseClone() as MaccUnit;
        }

        public string Description
        {
            get
            {
                string strResult = "";
                if (ConfigManager.IsDevMode)
                {
                    strResult = string.Format("keyword1: {0}{1}keyword2: {2}{3}keyword3: {4}{5}", 
                        this.Keyword1, System.Environment.NewLine,
                        this.Keyword2, System.Environment.NewLine,
                        this.Keyword3, System.Environment.NewLine);
                    strResult += string.Format("name1: {0}{1}name2: {2}{3}name3: {4}{5}",
                        this.Name1, System.Environment.NewLine,
                        this.Name2, System.Environment.NewLine,
                        this.Name3, System.Environment.NewLine);
                    strResult += string.Format("input price (ref): {0} ({1}){2}", this.InputPrice, this.RefInputPrice, System.Environment.NewLine);
                    strResult += string.Format("input qunatity (ref): {0} ({1}){2}", this.InputQuantity, this.RefInputQuantity, System.Environment.NewLine);
                    strResult += string.Format("output qunatity (ref): {0} ({1}){2}", this.OutputQuantity, this.RefOutputQuantity, System.Environment.NewLine);
                    strResult += string.Format("carbon cost (ref): {0} ({1}){2}", this.CarbonPrice, this.RefCarbonPrice, System.Environment.NewLine);
                    strResult += string.Format("emission (ref): {0} ({1}){2}", this.Emission, this.RefEmission, System.Environment.NewLine);
                    strResult += string.Format("avoided emission (ref): {0} ({1}){2}", this.AvoidedEmission, this.RefAvoidedEmission, System.Environment.NewLine);
                }
                else
                {
                    strResult = string.Format("keyword1: {0}{1}keyword2: {2}{3}keyword3: {4}{5}",
                        this.Keyword1, System.Environment.NewLine,
                        this.Keyword2, System.Environment.NewLine,
                        this.Keyword3, System.Environment.NewLine);
                    strResult += string.Format("name1: {0}{1}name2: {2}{3}name3: {4}{5}",
                        this.Name1, System.Environment.NewLine,
                        this.Name2, System.Environment.NewLine,
                        this.Name3, System.Environment.NewLine);
                    strResult += string.Format("carbon cost (ref): {0} ({1}){2}", this.CarbonPrice, this.RefCarbonPrice, System.Environment.NewLine);
                    strResult += string.Format("emission (ref): {0} ({1}){2}", this.Emission, this.RefEmission, System.Environment.NewLine);
                }
                return strResult;
            }
        }

        #endregion

        #region IComparable<MaccUnit> Members

        public int CompareTo(MaccUnit b)
        {
            if (ConfigManager.SortingOrder == ConfigManager.SortingOrderEnum.Descending)
                return b.CarbonPrice.CompareTo(this.CarbonPrice);

            // Ascending: units with negative emission go last, each group by carbon price.
            int number;
            if ((b.Emission < 0) != (this.Emission < 0))
                number = b.Emission < 0 ? -1 : 1;
            else
                number = this.CarbonPrice.CompareTo(b.CarbonPrice);

            return number;
        }

        #endregion
    }
}
