/*
 * An informational window with no behaviour of its own beyond loading its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Gartetia
{
    /// <summary>
    /// InfoDlg.xaml の相互作用ロジック
    /// </summary>
    public partial class InfoDlg : Window
    {
        public InfoDlg()
        {
            InitializeComponent();
        }
    }
}
