/*
 * Asks for one category name in a modal window. OK or the Return key sets DialogResult to true and
 * Cancel sets it to false, which closes the window when it is shown with ShowDialog, and the
 * caller then reads CategoryName.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Gartetia
{
    /// <summary>
    /// AddCategoryDlg.xaml の相互作用ロジック
    /// </summary>
    public partial class AddCategoryDlg : Window
    {
        public string CategoryName { get { return _textbox.Text; } }
        public AddCategoryDlg(Window owner)
        {
            InitializeComponent();
            // Setting Owner lets CenterOwner place the dialog over the calling window.
            Owner = owner;
        }

        private void buttonOk_click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void buttonCancel_click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void _textbox_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.Key == Key.Return)
            {
                DialogResult = true;
            }
        }
    }
}
