/*
 * Edits the settings held in the static ConfigManager. On load, the controls are filled from its
 * current values. Save copies them back, writes config.xml through ConfigManager.Save and closes
 * with true, while Cancel closes without touching ConfigManager. ConfigManager.Load must have run
 * first so that GcamKeywords holds an entry for every keyword box.
 */
using System.Windows;
using System.Windows.Controls;

namespace Gartetia
{
    /// <summary>
    /// Interaction logic for ConfigDlg.xaml
    /// </summary>
    public partial class ConfigDlg : Window
    {
        public ConfigDlg()
        {
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if(ConfigManager.SortingOrder==ConfigManager.SortingOrderEnum.Ascending)
            {
                radioAscending.IsChecked = true;
            }
            else
            {
                radioDesending.IsChecked = true;
            }
            tbChartTitle.Text = ConfigManager.ChartTitle;
            tbAxisX.Text = ConfigManager.AxisXLable;
            tbAxisY.Text = ConfigManager.AxisYLable;
            // The n-th TextBox child of gridKeywords, counted in child order rather than by grid
            // row, shows GcamKeywords[n]; children of other types are skipped and don't advance
            // the index.
            int count = 0;
            foreach (UIElement child in gridKeywords.Children)
            {
                if (child.GetType() != typeof(TextBox)) continue;
                TextBox tb = child as TextBox;
                tb.Text = ConfigManager.GcamKeywords[count++];
            }
        }

        private void buttonSave_Click(object sender, RoutedEventArgs e)
        {
            if (radioAscending.IsChecked == true)
            {
                ConfigManager.SortingOrder = ConfigManager.SortingOrderEnum.Ascending;
            }
            else
            {
                ConfigManager.SortingOrder = ConfigManager.SortingOrderEnum.Descending;
            }
            ConfigManager.ChartTitle = tbChartTitle.Text;
            ConfigManager.AxisXLable = tbAxisX.Text;
            ConfigManager.AxisYLable = tbAxisY.Text;
            int count = 0;
            // This uses the same child order as OnLoaded, so each box writes back to the slot it
            // was filled from.
            foreach (UIElement child in gridKeywords.Children)
            {
                if (child.GetType() != typeof(TextBox)) continue;
                TextBox tb = child as TextBox;
                ConfigManager.GcamKeywords[count++] = tb.Text;
            }

            // Runs only after every value above is set, so the file is rewritten once with all the
            // edits.
            ConfigManager.Save();
            DialogResult = true;
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
