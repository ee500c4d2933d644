/*
 * Pastes columns by DataIndex as the main window does, calls CreateMaccData and reads the units,
 * keyword lists and sort orders that result. Every test that builds units calls Settings.Load
 * first, since the unit list and settings are static and an earlier test may have left dev mode or
 * descending order set.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Gartetia.Tests
{
    public class MaccManagerTests
    {
        [Fact]
        public void PastedColumnsGiveOneUnitARow()
        {
            Settings.Load(false);
            var mgr = new MaccManager();
            mgr.AddStringIntoMaccInfoTable((int)DataIndex.name1, new[] { "a", "b", "c" });
            // The blank middle cell becomes 0, as the second assert shows.
            mgr.AddNumericIntoMaccInfoTalbe((int)DataIndex.carbonPrice, new[] { "2", "", "-3" });
            mgr.CreateMaccData();
            Assert.Equal(new[] { "a", "b", "c" }, mgr.MaccUnitData.Select(u => u.Name1));
            Assert.Equal(new[] { 2.0, 0, -3 }, mgr.MaccUnitData.Select(u => u.CarbonPrice));

            // After this two-row column joins the three-row ones, CreateMaccData yields two units,
            // and the empty keyword1 column below brings the count to zero.
            mgr.AddNumericIntoMaccInfoTalbe((int)DataIndex.abatementPrice, new[] { "5", "6" });
            mgr.CreateMaccData();
            Assert.Equal(new[] { 5.0, 6 }, mgr.MaccUnitData.Select(u => u.AbatementPrice));

            mgr.AddStringIntoMaccInfoTable((int)DataIndex.keyword1, new string[0]);
            mgr.CreateMaccData();
            Assert.Empty(mgr.MaccUnitData);
        }

        /// <summary>
        /// Units a to e: a power sector unit, two H2 production units with and without electricity
        /// input, an H2 enduse unit and a unit with electricity input.
        /// </summary>
        [Fact]
        public void DevModeLeavesOutTheElectricityCountedElsewhere()
        {
            // With dev mode on, a (power sector) and H2 central production (no elect_td in
            // keyword3) are left out of the list.
            Settings.Load(true);
            var mgr = new MaccManager();
            mgr.AddStringIntoMaccInfoTable((int)DataIndex.keyword1, new[] { "power sector", "demand", "demand", "demand", "demand" });
            mgr.AddStringIntoMaccInfoTable((int)DataIndex.keyword3, new[] { "coal", "gas", "elect_td", "H2 enduse", "elect_td gas" });
            mgr.AddStringIntoMaccInfoTable((int)DataIndex.name1, new[] { "a", "H2 central production", "H2 forecourt production", "d", "e" });
            mgr.CreateMaccData();
            Assert.Equal(new[] { "H2 forecourt production", "d", "e" }, mgr.MaccUnitData.Select(u => u.Name1));

            mgr.IncludingElectTechEmis = false;
            // Setting the property alone changes MaccUnitData, with no new CreateMaccData call,
            // and the list then holds only the two units left out before.
            Assert.Equal(new[] { "a", "H2 central production" }, mgr.MaccUnitData.Select(u => u.Name1));
        }

        [Fact]
        public void KeywordListsHoldEachKeywordOnceInTheOrderFirstSeen()
        {
            Settings.Load(false);
            var mgr = new MaccManager();
            for (int i = 0; i < 4; i++)
            {
                // Indices 0 to 3 are passed as raw ints, and each column repeats "b", so
                // GetKeywords must drop the duplicate and keep b before a.
                mgr.AddStringIntoMaccInfoTable(i, new[] { i + "b", i + "a", i + "b" });
            }
            mgr.CreateMaccData();
            for (int i = 0; i < 4; i++)
            {
                Assert.Equal(new[] { i + "b", i + "a" }, mgr.GetKeywords(i));
            }
        }

        [Fact]
        public void ChartDataSortsBySortingOrder()
        {
            var data = new List<ChartData> { new ChartData { Y = 2 }, new ChartData { Y = -1 }, new ChartData { Y = 3 } };
            // Sort reads the static SortingOrder on each compare, so flipping it re-sorts the same
            // list by Y.
            ConfigManager.SortingOrder = ConfigManager.SortingOrderEnum.Ascending;
            data.Sort();
            Assert.Equal(new[] { -1.0, 2, 3 }, data.Select(d => d.Y));
            ConfigManager.SortingOrder = ConfigManager.SortingOrderEnum.Descending;
            data.Sort();
            Assert.Equal(new[] { 3.0, 2, -1 }, data.Select(d => d.Y));
        }

        [Fact]
        public void MaccUnitsSortByCarbonPriceWithNegativeEmissionsLastWhenAscending()
        {
            Settings.Load(false);
            var mgr = new MaccManager();
            mgr.AddStringIntoMaccInfoTable((int)DataIndex.name1, new[] { "a", "b", "c", "d" });
            mgr.AddNumericIntoMaccInfoTalbe((int)DataIndex.emission, new[] { "1", "-1", "2", "-2" });
            mgr.AddNumericIntoMaccInfoTalbe((int)DataIndex.carbonPrice, new[] { "3", "1", "2", "4" });
            mgr.CreateMaccData();
            var units = new List<MaccUnit>(mgr.MaccUnitData);
            // Ascending puts non-negative emissions first by carbon price (c 2, a 3), then
            // negative ones (b 1, d 4). Descending gives d 4, a 3, c 2, b 1.
            units.Sort();
            Assert.Equal(new[] { "c", "a", "b", "d" }, units.Select(u => u.Name1));
            ConfigManager.SortingOrder = ConfigManager.SortingOrderEnum.Descending;
            units.Sort();
            Assert.Equal(new[] { "d", "a", "c", "b" }, units.Select(u => u.Name1));
        }

        [Fact]
        public void BarLabelJoinsTheFirstThreeNamesAndSkipsEmptyOnes()
        {
            Settings.Load(false);
            var mgr = new MaccManager();
            mgr.AddStringIntoMaccInfoTable((int)DataIndex.name1, new[] { "a" });
            mgr.AddStringIntoMaccInfoTable((int)DataIndex.name2, new[] { "" });
            mgr.AddStringIntoMaccInfoTable((int)DataIndex.name3, new[] { "c" });
            mgr.AddStringIntoMaccInfoTable((int)DataIndex.name4, new[] { "d" });
            mgr.CreateMaccData();
            // name2 is empty and name4 is past the first three, so only a and c are joined with a
            // semicolon.
            Assert.Equal("a;c", mgr.MaccUnitData.Single().TechUserName);
        }
    }
}
