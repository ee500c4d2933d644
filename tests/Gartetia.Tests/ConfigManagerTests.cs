/*
 * Checks that the shipped config.xml loads with ascending order, dev mode off and eight blank GCAM
 * keywords. It then checks that values written by Save come back through Load.
 */
using Xunit;

namespace Gartetia.Tests
{
    public class ConfigManagerTests
    {
        [Fact]
        public void ShippedSettingsLoadAndSavedSettingsLoadBack()
        {
            Settings.Load(false);
            Assert.Equal(ConfigManager.SortingOrderEnum.Ascending, ConfigManager.SortingOrder);
            Assert.False(ConfigManager.IsDevMode);
            Assert.Equal("Carbon price (USD/tCO2)", ConfigManager.AxisYLable);
            Assert.Equal(new string[8] { "", "", "", "", "", "", "", "" }, ConfigManager.GcamKeywords);

            ConfigManager.SortingOrder = ConfigManager.SortingOrderEnum.Descending;
            ConfigManager.ChartTitle = "title";
            ConfigManager.AxisXLable = "x";
            ConfigManager.AxisYLable = "y";
            ConfigManager.GcamKeywords[2] = "keyword";
            ConfigManager.Save();
            // The values are overwritten after Save so that the asserts after Load can pass only
            // if the saved file supplied them.
            ConfigManager.SortingOrder = ConfigManager.SortingOrderEnum.Ascending;
            ConfigManager.ChartTitle = ConfigManager.AxisXLable = ConfigManager.AxisYLable = "";
            ConfigManager.GcamKeywords = new string[8];

            ConfigManager.Load();
            Assert.Equal(ConfigManager.SortingOrderEnum.Descending, ConfigManager.SortingOrder);
            // IsDevMode is never changed before Save, so it reloads as the false that
            // Settings.Load(false) wrote into the file.
            Assert.False(ConfigManager.IsDevMode);
            Assert.Equal(new[] { "title", "x", "y" }, new[] { ConfigManager.ChartTitle, ConfigManager.AxisXLable, ConfigManager.AxisYLable });
            Assert.Equal(new[] { "", "", "keyword", "", "", "", "", "" }, ConfigManager.GcamKeywords);
        }
    }
}
