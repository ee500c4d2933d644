/*
 * A user control that pairs a check box with a combo box. Callers read or set the check state and
 * the combo's selected item through wrapper properties and fill the combo with AddItems. A title
 * and event handlers are handed to the inner controls by the change callbacks of the registered
 * dependency properties.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Gartetia
{
    /// <summary>
    /// Interaction logic for CheckBoxWithComboBox.xaml
    /// </summary>
    public partial class CheckBoxWithComboBox : UserControl
    {
        public string Title
        {
            get
            {
                return (string)GetValue(_titelProperty);
            }
            set
            {
                SetValue(_titelProperty, value);
            }
        }
        public int KeywordIndex
        {
            get;set;
        }
        public RoutedEventHandler Click
        {
            get
            {
                return (RoutedEventHandler)GetValue(_clickProperty);
            }
            set
            {
                SetValue(_clickProperty, value);
            }
        }
        public SelectionChangedEventHandler SelectionChanged
        {
            get
            {
                return (SelectionChangedEventHandler)GetValue(_selectionChangedProperty);
            }
            set
            {
                SetValue(_selectionChangedProperty, value);
            }
        }
        public object SelectedItem
        {
            get
            {
                return _comboBox.SelectedItem;
            }
            set
            {
                _comboBox.SelectedItem = value;
            }
        }

        /// <summary>
        /// A null (indeterminate) state reads as false.
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return _radioButton.IsChecked==true;
            }
            set
            {
                _radioButton.IsChecked = value;
            }
        }

        public CheckBoxWithComboBox()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Each registration carries a change callback that forwards the new value to an inner
        /// control, as shown below.
        /// </summary>
        public static readonly DependencyProperty _titelProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(CheckBoxWithComboBox),
            new FrameworkPropertyMetadata(
                new PropertyChangedCallback(OnTitleChanged)));
        public static readonly DependencyProperty _clickProperty =
            DependencyProperty.Register("Click", typeof(RoutedEventHandler), typeof(CheckBoxWithComboBox),
            new FrameworkPropertyMetadata(
                new PropertyChangedCallback(OnClickChanged)));
        public static readonly DependencyProperty _selectionChangedProperty =
            DependencyProperty.Register("SelectionChanged", typeof(SelectionChangedEventHandler), typeof(CheckBoxWithComboBox),
            new FrameworkPropertyMetadata(
                new PropertyChangedCallback(OnSelectionChanged)));

        /// <summary>
        /// The title becomes the check box's Content, so it shows as the box's caption.
        /// </summary>
        private static void OnTitleChanged(DependencyObject d,DependencyPropertyChangedEventArgs e)
        {
            CheckBoxWithComboBox checkBox = (CheckBoxWithComboBox)d;
            checkBox._radioButton.Content = e.NewValue;
        }
        /// <summary>
        /// The previous handler is removed before the new one is added, so only the latest handler
        /// set through this property stays attached to the check box's Click.
        /// </summary>
        private static void OnClickChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CheckBoxWithComboBox checkBox = (CheckBoxWithComboBox)d;
            if (e.OldValue != null)
            {
                checkBox._radioButton.Click -= (RoutedEventHandler)e.OldValue;
            }
            checkBox._radioButton.Click += (RoutedEventHandler)e.NewValue;
        }
        /// <summary>
        /// Performs the same handler swap as OnClickChanged, for the combo box's SelectionChanged.
        /// </summary>
        private static void OnSelectionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CheckBoxWithComboBox checkBox = (CheckBoxWithComboBox)d;
            if (e.OldValue != null)
            {
                checkBox._comboBox.SelectionChanged -= (SelectionChangedEventHandler)e.OldValue;
            }

            checkBox._comboBox.SelectionChanged += (SelectionChangedEventHandler)e.NewValue;
        }

        private void _radioButton_Checked(object sender, RoutedEventArgs e)
        {
        }
        private void _radioButton_Unchecked(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// Clearing the items also leaves SelectedItem null.
        /// </summary>
        public void ComboItemsClear()
        {
            _comboBox.Items.Clear();
        }
        /// <summary>
        /// Replaces the items rather than appending to them. Selecting index 0 then raises
        /// SelectionChanged when the list isn't empty, so a handler supplied through
        /// SelectionChanged runs during this call.
        /// </summary>
        public void AddItems(IEnumerable<object> list)
        {
            _comboBox.Items.Clear();
            foreach (var item in list)
            {
                _comboBox.Items.Add(item);
            }
            _comboBox.SelectedIndex = 0;
        }

    }
}
