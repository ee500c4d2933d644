/*
 * The main window: a menu over one YealyAbetementChart. Each Paste entry stores the clipboard's
 * column under its DataIndex, MaccManager turns the columns into MaccUnit rows, and each unit is
 * drawn as a bar of the cap scenario with its reference bar beside it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Gartetia
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            // The chart's constructor reads IsDevMode, so the settings are loaded first.
            ConfigManager.Load();
            InitializeComponent();
            chart.MaccMgr = new MaccManager();
            foreach (DataIndex index in Enum.GetValues(typeof(DataIndex)))
            {
                var item = new MenuItem { Header = index.ToString(), Tag = index };
                item.Click += menuPaste_Click;
                menuPaste.Items.Add(item);
            }
            if (ConfigManager.IsDevMode)
            {
                menuDev.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// keyword1 to name5 are text, where a blank row repeats the row above as merged cells
        /// copy; the others are numbers, where a blank row is 0.
        /// </summary>
        private void menuPaste_Click(object sender, RoutedEventArgs e)
        {
            var index = (DataIndex)((MenuItem)sender).Tag;
            if (index <= DataIndex.name5)
            {
                chart.MaccMgr.AddStringIntoMaccInfoTable((int)index, Util.ClipboardData);
            }
            else
            {
                chart.MaccMgr.AddNumericIntoMaccInfoTalbe((int)index, Util.OriginalClipboardData);
            }
            chart.MaccMgr.CreateMaccData();
            Draw();
        }

        /// <summary>
        /// Nothing is drawn while MaccManager holds no unit.
        /// </summary>
        private void Draw()
        {
            var units = chart.MaccMgr.MaccUnitData;
            if (units.Count == 0) return;

            // AddKeywordButton refreshes the list of a button that has the same title.
            foreach (CheckBoxWithComboBox cc in chart.stackRadioKeyword.Children)
            {
                chart.AddKeywordButton(cc._radioButton.Content.ToString(), cc.KeywordIndex);
            }

            List<ChartData> data = new List<ChartData>();
            foreach (var unit in units)
            {
                data.Add(ToChartData(unit, false));
                data.Add(ToChartData(unit, true));
            }
            data.Sort();
            chart.DrawChart(data, ConfigManager.ChartTitle, ConfigManager.AxisXLable, ConfigManager.AxisYLable);
            // DrawChart makes the labels visible each time.
            chart.IsLabelVisible = menuShowLabels.IsChecked;
            chart.ShowTechLabels();
        }

        /// <summary>
        /// A bar of the cap scenario, or with isReference its reference bar, whose height is the
        /// reference carbon price.
        /// </summary>
        private static ChartData ToChartData(MaccUnit unit, bool isReference)
        {
            return new ChartData
            {
                IsReference = isReference,
                Keyword0 = unit.Keyword1,
                Keyword1 = unit.Keyword2,
                Keyword2 = unit.Keyword3,
                Keyword3 = unit.Keyword4,
                Label = unit.TechUserName,
                Tooltip = unit.Description,
                X = unit.AbatementPrice,
                Y = isReference ? unit.RefCarbonPrice : unit.CarbonPrice
            };
        }

        /// <summary>
        /// Show labels and Show cap scenario. The chart keeps its last data after Clear, so it is
        /// redrawn only while MaccManager holds units.
        /// </summary>
        private void menuShow_Click(object sender, RoutedEventArgs e)
        {
            chart.IsLabelVisible = menuShowLabels.IsChecked;
            chart.IsShowCapScenario = menuShowCapScenario.IsChecked;
            if (chart.MaccMgr.MaccUnitData.Count > 0)
            {
                chart.Redraw();
            }
        }

        private void menuSettings_Click(object sender, RoutedEventArgs e)
        {
            if (new ConfigDlg().ShowDialog() == true)
            {
                Draw();
            }
        }

        private void menuInfo_Click(object sender, RoutedEventArgs e)
        {
            new InfoDlg().ShowDialog();
        }

        private void menuExportImage_Click(object sender, RoutedEventArgs e)
        {
            chart.ExportImage();
        }

        private void menuCopyImage_Click(object sender, RoutedEventArgs e)
        {
            chart.ExportImageToClipBoard();
        }

        private void menuClear_Click(object sender, RoutedEventArgs e)
        {
            chart.MaccMgr.ClearMaccInfo();
            chart.Clear();
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            chart.ResizingCanvas(e.NewSize.Width);
            Draw();
        }

        private void menuIncludingElectTechEmis_Click(object sender, RoutedEventArgs e)
        {
            chart.MaccMgr.IncludingElectTechEmis = menuIncludingElectTechEmis.IsChecked;
            Draw();
        }

        /// <summary>
        /// GetKeywords serves keyword1 to keyword4, so a category is offered while there are
        /// fewer than four keyword buttons.
        /// </summary>
        private void menuDev_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            menuAddCategory.IsEnabled = chart.stackRadioKeyword.Children.Count < 4;
        }

        /// <summary>
        /// SelectedKeywordIndex takes a button's position as its keyword index, so the new button
        /// gets the number of buttons already there.
        /// </summary>
        private void menuAddCategory_Click(object sender, RoutedEventArgs e)
        {
            var dlg = new AddCategoryDlg(this);
            if (dlg.ShowDialog() == true)
            {
                chart.AddKeywordButton(dlg.CategoryName, chart.stackRadioKeyword.Children.Count);
            }
        }
    }
}
