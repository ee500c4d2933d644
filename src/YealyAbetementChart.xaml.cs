/*
 * A WPF chart control that draws one rectangle per ChartData item on a canvas: X is the bar's
 * width and Y its height, and bars are laid end to end outward from a zero axis. DrawChart and
 * OnDrawChart store the data and titles, then call CalcValueRange to set the extents and the
 * pixel-per-unit scales. After that they draw the legend, grid, titles and bars, and DrawChart
 * adds vertical reference lines. Everything that positions an element reads _minX…_maxY,
 * XScale/YScale and BaseActualX/BaseActualY, so CalcValueRange must run before any drawing. Redraw
 * rebuilds the canvas from the stored state and the stored reference lines. Mouse and keyboard
 * handlers pan, zoom and rescale the chart and tell listeners through two delegate fields.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Linq;

namespace Gartetia
{
    public partial class YealyAbetementChart : UserControl
    {
        /// <summary>
        /// Raised while the canvas is dragged, with the pointer position and the pixel shift of
        /// this move, so a listener can repeat the same pan on another chart through SetTransform.
        /// </summary>
        public delegate void TransformChangedHandler(YealyAbetementChart sender, Point pos, double deltaX, double deltaY);
        /// <summary>
        /// Raised on Ctrl+wheel with the pointer position and direction, and on double-click with
        /// (-1,-1) and false.
        /// </summary>
        public delegate void ScaleChangedHandler(YealyAbetementChart sender, Point pos, bool zoomIn);

        /// <summary>
        /// These are plain delegate fields, not events; they are invoked only when non-null.
        /// </summary>
        public TransformChangedHandler TransformChanged;
        public ScaleChangedHandler ScaleChanged;

        /// <summary>
        /// Drag state: set when the mouse is pressed on the bare canvas, updated on each move so
        /// deltas are per move, and cleared on release.
        /// </summary>
        private Point _lastMousePos;
        private bool _isCanvasDragging;

        /// <summary>
        /// Pixels per data unit. They stay -1 until CalcValueRange sets them from the available
        /// size and the value span.
        /// </summary>
        private double _yscale = -1;
        private double _xscale = -1;

        /// <summary>
        /// Each vertical line is kept as an (x, label) pair, so the same x may appear with
        /// different labels. The list order decides how far each line's label is stacked down.
        /// Horizontal lines are keyed by y, so only the first label stored for a y is replayed.
        /// </summary>
        private List<KeyValuePair<double, string>> _vLineList = new List<KeyValuePair<double, string>>();
        private Dictionary<double, string> _hLineList = new Dictionary<double, string>();
        private List<ChartData> _data;
        private Thickness _margin;
        private string _title, _axisXTitle, _axisYTitle;
        private bool _visibleLegend;

        /// <summary>
        /// Current plotted extents, after any padding. All axis, grid and bar positions derive from
        /// these.
        /// </summary>
        double _minY;
        double _maxY;
        double _minX;
        double _maxX;
        /// <summary>
        /// Range overrides: when non-zero, CalcValueRange uses them in place of the data-derived
        /// extent, so zero means "not set".
        /// </summary>
        double _rangeMinY;
        double _rangeMaxY;
        double _rangeMinX;
        double _rangeMaxX;

        /// <summary>
        /// Elements currently shown as highlighted; Highlight returns them to their normal look
        /// before it marks new ones.
        /// </summary>
        Rectangle _highlighttRect;
        Line _highlighttLine;
        TextBlock _highlighttText;
        /// <summary>
        /// Distinct keyword strings in sorted order; a keyword's position here picks its colour
        /// from ColorPalette.
        /// </summary>
        List<string> _keywordColors = new List<string>();

        internal MaccManager MaccMgr { get; set; }

        internal bool IsShowCapScenario { get; set; }

        /// <summary>
        /// When true, CalcValueRange keeps the current extents and only recomputes the scales.
        /// Clear resets it to false.
        /// </summary>
        internal bool FixRange { get; set; }

        /// <summary>
        /// Set true only for the length of a manual range change, so CalcValueRange does not pad
        /// values the user or the zoom chose.
        /// </summary>
        internal bool NoMargin { get; private set; }

        internal double RangeMinY
        {
            get
            {
                return _rangeMinY;
            }
        }

        internal double RangeMaxY
        {
            get
            {
                return _rangeMaxY;
            }
        }

        /// <summary>
        /// Width comes from the explicit _canvas.Width that ResizingCanvas sets, while the height
        /// uses the laid-out ActualHeight.
        /// </summary>
        private double AvailableWidth
        {
            get
            {
                return _canvas.Width - _margin.Left - _margin.Right;
            }
        }

        private double AvailableHeight
        {
            get
            {
                return _canvas.ActualHeight - _margin.Top - _margin.Bottom;
            }
        }

        private double YScale
        {
            get { return _yscale; }
            set { _yscale = value; }
        }

        private double XScale
        {
            get { return _xscale; }
            set { _xscale = value; }
        }

        /// <summary>
        /// Canvas x of data value zero. When _maxX is non-zero it is the left margin plus the pixel
        /// length of the negative part; for example _minX -20, XScale 5 and a left margin of 100
        /// give 200. With _maxX zero, zero sits at the right edge of the plot.
        /// </summary>
        private double BaseActualX
        {
            get
            {
                if (_maxX != 0)
                {
                    return -1 * _minX * XScale + _margin.Left;
                }
                else
                {
                    return _canvas.Width -  _margin.Right;
                }
            }
        }

        /// <summary>
        /// Canvas distance from the bottom to data value zero, used with Canvas.SetBottom. With
        /// mixed signs it is the bottom margin plus the negative span; for example _minY -10,
        /// YScale 4 and a bottom margin of 90 give 130. When all values are negative it is the top
        /// of the plot, and otherwise it is the bottom margin.
        /// </summary>
        private double BaseActualY
        {
            get
            {
                if (_maxY >= 0 && _minY < 0)
                {
                    return -1 * _minY * YScale + _margin.Bottom;
                }
                else if (_maxY < 0 && _minY < 0)
                {
                    return _canvas.ActualHeight - _margin.Top;
                }
                else
                {
                    return _margin.Bottom;
                }
            }
        }

        /// <summary>
        /// Five equal gridline steps over the plot height, in pixels.
        /// </summary>
        private double AxisYActualInterval
        {
            get
            {
                return AvailableHeight / 5;
            }
        }

        /// <summary>
        /// Normally a tenth of the plot width. When that step is one data unit or less, for example
        /// 90 px at XScale 100 (0.9 units), it switches to the pixel length of the larger side, so
        /// each side of zero gets at most one tick.
        /// </summary>
        private double AxisXActualInterval
        {
            get
            {
                double ret = AvailableWidth / 10;

                if (ret / XScale > 1)
                {
                    return ret;
                }
                else
                {
                    return Math.Max(-1 * _minX, _maxX) * XScale;
                }
            }
        }

        /// <summary>
        /// Index of the first checked keyword selector, or 0 when none is checked. GetKeyword uses
        /// it to choose which keyword colours and groups the bars.
        /// </summary>
        private int SelectedKeywordIndex
        {
            get
            {
                for(int i=0; i<stackRadioKeyword.Children.Count; i++)
                {
                    var obj = stackRadioKeyword.Children[i] as CheckBoxWithComboBox;
                    if (obj.IsChecked)
                    {
                        return i;
                    }
                }
                return 0;
            }
        }

        public bool IsLabelVisible { get; set; }

        /// <summary>
        /// Margins are left 100, top 90, right 10 and bottom 90 pixels. The keyword selector row is
        /// made visible only in dev mode.
        /// </summary>
        public YealyAbetementChart()
        {
            InitializeComponent();
            IsShowCapScenario = true;

            _margin = new Thickness(100, 90, 10, 90);

            if (ConfigManager.IsDevMode)
            {
                stackRadioKeyword.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Empties the canvas, the stored reference lines and the keyword controls, and resets
        /// FixRange and NoMargin. _data and the range overrides are left as they are.
        /// </summary>
        internal void Clear()
        {
            _canvas.Children.Clear();
            _hLineList.Clear();
            _vLineList.Clear();
            wrapPanelKeywords.Children.Clear();
            stackRadioKeyword.Children.Clear();
            FixRange = false;
            NoMargin = false;
        }

        /// <summary>
        /// Null data is ignored. Positive and non-positive widths are summed separately for
        /// reference and non-reference items, and the X override spans the wider of the two sets.
        /// For example, widths 3, 4, -2 give max 7 and min -2; reference widths 5, -6 give 5 and
        /// -6; the X range is then -6 to 7. The Y overrides are cleared so Y comes from the data.
        /// </summary>
        internal void DrawChart(List<ChartData> data, string title, string axisXTitle, string axisYTitle)
        {
            if (data == null)
            {
                return;
            }

            double max = 0;
            double ref_max = 0;
            double min = 0;
            double ref_min = 0;
            foreach (var d in data)
            {
                if (d.IsReference)
                {
                    if (d.X > 0)
                    {
                        ref_max += d.X;
                    }
                    else
                    {
                        ref_min += d.X;
                    }
                }
                else
                {
                    if (d.X > 0)
                    {
                        max += d.X;
                    }
                    else
                    {
                        min += d.X;
                    }
                }
            }

            _rangeMaxX = Math.Max(max, ref_max);
            _rangeMinX = Math.Min(min, ref_min);

            _rangeMaxY = 0;
            _rangeMinY = 0;

            // OnDrawChart empties _vLineList, so only the lines added below are kept for Redraw.
            OnDrawChart(data, title, axisXTitle, axisYTitle);

            // Lines are drawn only for a set whose widths are not all zero; the reference set's
            // labels carry a prime mark.
            var hasCapWidth = max != 0 || min != 0;
            var hasRefWidth = ref_max != 0 || ref_min != 0;
            if (hasCapWidth)
            {
                DisplayVerticalLine(max, string.Format("max: {0:f2}", max));
                DisplayVerticalLine(min, string.Format("min: {0:f2}", min));
            }
            if (hasRefWidth)
            {
                DisplayVerticalLine(ref_max, string.Format("max': {0:f2}", ref_max));
                DisplayVerticalLine(ref_min, string.Format("min': {0:f2}", ref_min));
            }
        }

        /// <summary>
        /// Stores everything Redraw needs, computes the extents (writing them into the range text
        /// boxes), then draws. Ranges must come first because the legend, grid and bars all read
        /// the scales. _hLineList is not cleared here.
        /// </summary>
        private void OnDrawChart(List<ChartData> data, string title, string axisXTitle, string axisYTitle, bool visibleLegend = true, bool visibleLabel = true)
        {
            _vLineList.Clear();
            _canvas.Children.Clear();
            _data = data;
            _title = title;
            _axisXTitle = axisXTitle;
            _axisYTitle = axisYTitle;
            _visibleLegend = visibleLegend;
            IsLabelVisible = visibleLabel;

            CalcValueRange(true);

            if (visibleLegend)
            {
                AddCategoryLegend();
            }

            DrawGrid();
            AddTitle();
            DrawRentangle();
        }

        /// <summary>
        /// Y extents come only from items with both X and Y non-zero; X extents are the sums of
        /// negative and non-negative widths. Unless FixRange is set, the Y minimum is held at or
        /// below 0 so the zero baseline shows, and the maximum becomes 0 when everything is
        /// negative. Non-zero overrides replace the derived values, then Y is padded 10% and X 5%
        /// unless NoMargin. For example, Y values 20 and -5 become -5.5 to 22; on a 300 px plot
        /// that gives YScale ≈ 10.9.
        /// </summary>
        private void CalcValueRange(bool writeValueText = false)
        {
            if (_data == null)
            {
                return;
            }

            double min = double.MaxValue;
            double max = double.MinValue;

            double rangeMinX = 0;
            double rangeMaxX = 0;

            foreach (var d in _data)
            {
                if (d.X != 0 && d.Y != 0)
                {
                    min = Math.Min(d.Y, min);
                    max = Math.Max(d.Y, max);
                }

                if (d.X < 0)
                {
                    rangeMinX += d.X;
                }
                else
                {
                    rangeMaxX += d.X;
                }
            }

            // With FixRange set this whole block is skipped, and only the scales below are
            // recomputed from the kept extents.
            if (!FixRange)
            {
                if (_rangeMinY > 0)
                {
                    _rangeMinY = 0;
                }
                if (min > 0)
                {
                    min = 0;
                }
                if (max < 0 && min < 0)
                {
                    max = 0;
                }

                _minY = (_rangeMinY != 0) ? _rangeMinY : min;
                _maxY = (_rangeMaxY != 0) ? _rangeMaxY : max;
                _minX = (_rangeMinX != 0) ? _rangeMinX : rangeMinX;
                _maxX = (_rangeMaxX != 0) ? _rangeMaxX : rangeMaxX;

                if (!NoMargin)
                {
                    _minY *= 1.1;
                    _maxY *= 1.1;
                    _minX *= 1.05;
                    _maxX *= 1.05;
                }
            }

            // Scales are the available pixels divided by the absolute span, so a change of canvas
            // size changes them even when the extents stay the same.
            var a = Math.Abs(_maxY - _minY);
            _yscale = this.AvailableHeight / a;

            a = Math.Abs(_maxX - _minX);
            _xscale = this.AvailableWidth / a;

            // Only callers that want the boxes refreshed pass true; the Apply handler passes false
            // so the typed values stay in the boxes.
            if (writeValueText)
            {
                textBoxMinY.Text = _minY.ToString("f1");
                textBoxMaxY.Text = _maxY.ToString("f1");
                textBoxMinX.Text = _minX.ToString("f1");
                textBoxMaxX.Text = _maxX.ToString("f1");
            }
        }

        /// <summary>
        /// Rebuilds from stored state without recomputing the extents, then replays the stored
        /// reference lines. Bars are drawn before the grid here, so gridlines sit above the bars,
        /// unlike in OnDrawChart.
        /// </summary>
        internal void Redraw()
        {
            _canvas.Children.Clear();
            if (_visibleLegend)
            {
                AddCategoryLegend();
            }
            AddTitle();
            DrawRentangle();
            DrawGrid();
            DisplayVerticalLine();
            DisplayHorizontalLine();
        }

        private void DisplayVerticalLine()
        {
            foreach (var vLine in _vLineList)
            {
                DisplayVerticalLine(vLine.Key, vLine.Value);
            }
        }

        private void DisplayHorizontalLine()
        {
            foreach (var hLine in _hLineList)
            {
                DisplayHorizontalLine(hLine.Key, hLine.Value);
            }
        }

        /// <summary>
        /// Matches on both x and label, so DisplayVerticalLine stores a pair once even when Redraw
        /// replays it.
        /// </summary>
        private bool ContainsKeyValue(double key, string value)
        {
            foreach (var keyValue in _vLineList)
            {
                if (keyValue.Key == key && keyValue.Value == value)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Records the line once, then counts the earlier entries on the same side of zero
        /// (positive, or zero and negative) that come before this one. Each counted entry lowers
        /// the label by 18 px and lengthens the line to match. For example, a third positive line
        /// gets offset -36: its bottom moves 36 px lower, its Y2 grows by 36 and its label drops by
        /// 36.
        /// </summary>
        internal void DisplayVerticalLine(double x, string label)
        {
            if(ContainsKeyValue(x, label) == false)
            { 
                _vLineList.Add(new KeyValuePair<double, string>(x, label));
            }

            // Pixel offset from the zero axis; negative x lands left of BaseActualX.
            var val = x * XScale;
            double offset = 0;

            foreach (var vLine in _vLineList)
            {
                if (vLine.Key == x && vLine.Value == label)
                {
                    break;
                }
                else if (x > 0 && vLine.Key > 0)
                {
                    offset++;
                }
                else if (x <= 0 && vLine.Key <= 0)
                {
                    offset++;
                }
            }

            offset *= -18;

            Line line = new Line();
            line.Style = (Style)this.FindResource("ReferenceLine");
            // Y2 extends 25 px past the plot height and by the stacking offset, so the line
            // reaches down to its lowered label.
            line.Y2 = this.AvailableHeight + 25 - offset;
            Canvas.SetBottom(line, _margin.Bottom - 30 + offset);
            Canvas.SetLeft(line, BaseActualX + val);
            _canvas.Children.Add(line);

            TextBlock label2 = new TextBlock
            {
                Text = label,
                Width = 80,
                Height = double.NaN,
                TextWrapping = TextWrapping.Wrap
            };
            label2.Style = (Style)this.FindResource("AxisXLabel");
            label2.Foreground = Brushes.Red;
            Canvas.SetLeft(label2, BaseActualX + val - 12);
            Canvas.SetBottom(label2, _margin.Bottom - 50 + offset);
            _canvas.Children.Add(label2);

        }

        /// <summary>
        /// Draws a full-width red line at BaseActualY + y·YScale with its caption. Only the first
        /// label for a y is stored for Redraw, but this call draws the label it was given.
        /// </summary>
        internal void DisplayHorizontalLine(double y, string lable)
        {
            if (_hLineList.ContainsKey(y) == false)
            {
                _hLineList.Add(y, lable);
            }

            var val = y * YScale;
            var baseActualY = BaseActualY + val;

            Line line2 = new Line();
            line2.Style = (Style)this.FindResource("ReferenceLine");
            line2.X2 = this.AvailableWidth + 10;
            Canvas.SetBottom(line2, baseActualY);
            Canvas.SetLeft(line2, _margin.Left - 5);
            _canvas.Children.Add(line2);

            TextBlock caption2 = new TextBlock
            {
                Text = lable,
                Width = 80,
                Height = double.NaN,
                TextWrapping = TextWrapping.Wrap
            };
            caption2.Style = (Style)this.FindResource("AxisXLabel");
            caption2.Foreground = Brushes.Red;
            // The caption's left position comes from the right margin plus 5 px.
            Canvas.SetLeft(caption2, _margin.Right + 5);
            Canvas.SetBottom(caption2, baseActualY);
            _canvas.Children.Add(caption2);
        }

        /// <summary>
        /// Draws the two zero axes, then steps gridlines outward from each axis in both directions
        /// until a plot edge. Each label shows the pixel distance from the axis converted to data
        /// units, with the steps below or left of zero labelled negative.
        /// </summary>
        internal void DrawGrid()
        {
            double vPadding = 6;

            Line line = new Line();
            line.Style = (Style)this.FindResource("BaseGridLine");
            line.X2 = this.AvailableWidth + vPadding;
            Canvas.SetLeft(line, _margin.Left - vPadding);
            Canvas.SetBottom(line, BaseActualY);
            _canvas.Children.Add(line);

            Line line2 = new Line();
            line2.Style = (Style)this.FindResource("BaseGridLine");
            line2.Y2 = this.AvailableHeight + vPadding * 2;
            Canvas.SetLeft(line2, BaseActualX);
            Canvas.SetBottom(line2, _margin.Bottom - vPadding);
            _canvas.Children.Add(line2);

            double ext = 0;
            // A step of zero or less would never move yPos toward the plot edge, so these loops
            // run only for a positive interval.
            if (AxisYActualInterval > 0)
            {
                ext = AxisYActualInterval;
                for (double yPos = BaseActualY - AxisYActualInterval; yPos >= _margin.Bottom; yPos -= AxisYActualInterval)
                {
                    Line line3 = new Line();
                    line3.Style = (Style)this.FindResource("GridLine");
                    line3.X2 = vPadding + this.AvailableWidth;
                    Canvas.SetLeft(line3, _margin.Left - vPadding / 2);
                    Canvas.SetBottom(line3, yPos);
                    _canvas.Children.Add(line3);
                    AddYAxisLabel(-1 * ext, BaseActualX, yPos);
                    ext += AxisYActualInterval;
                }

                ext = AxisYActualInterval;
                for (double yPos = BaseActualY + AxisYActualInterval; yPos <= _canvas.ActualHeight - _margin.Top; yPos += AxisYActualInterval)
                {
                    Line line3 = new Line();
                    line3.Style = (Style)this.FindResource("GridLine");
                    line3.X2 = vPadding + this.AvailableWidth;
                    Canvas.SetLeft(line3, _margin.Left - vPadding / 2);
                    Canvas.SetBottom(line3, yPos);
                    _canvas.Children.Add(line3);
                    AddYAxisLabel(ext, BaseActualX, yPos);
                    ext += AxisYActualInterval;
                }
            }

            ext = 0;
            // The origin gets a single 0 label before the outward X steps.
            AddXAxisLabel(-1 * ext, BaseActualX, BaseActualY);
            // Same guard as for Y. X marks are short ticks of vPadding height across the
            // horizontal axis, not full gridlines.
            if (AxisXActualInterval > 0)
            {
                ext = AxisXActualInterval;
                for (double xPos = BaseActualX - AxisXActualInterval; xPos >= _margin.Left; xPos -= AxisXActualInterval)
                {
                    Line line3 = new Line();
                    line3.Style = (Style)this.FindResource("GridLine");
                    line3.Y2 = vPadding;
                    Canvas.SetLeft(line3, xPos);
                    Canvas.SetBottom(line3, BaseActualY - vPadding / 2);
                    _canvas.Children.Add(line3);
                    AddXAxisLabel(-1 * ext, xPos, BaseActualY);
                    ext += AxisXActualInterval;
                }
                ext = AxisXActualInterval;
                for (double xPos = BaseActualX + AxisXActualInterval; xPos <= _canvas.Width - _margin.Right; xPos += AxisXActualInterval)
                {
                    Line line3 = new Line();
                    line3.Style = (Style)this.FindResource("GridLine");
                    line3.Y2 = vPadding;
                    Canvas.SetLeft(line3, xPos);
                    Canvas.SetBottom(line3, BaseActualY - vPadding / 2);
                    _canvas.Children.Add(line3);
                    AddXAxisLabel(ext, xPos, BaseActualY);
                    ext += AxisXActualInterval;
                }
            }
        }

        /// <summary>
        /// Places the chart title at the top centre, the Y title in the left margin and the X title
        /// below the plot. Positions are read from the labels' Width and Height before they are
        /// laid out, so they rely on the sizes the styles set.
        /// </summary>
        private void AddTitle()
        {
            TextBlock label = new TextBlock
            {
                Text = _title
            };
            label.Style = (Style)this.FindResource("ChartTitle");
            Canvas.SetLeft(label, (_canvas.Width - label.Width) / 2);
            Canvas.SetTop(label, (_margin.Top - label.Height) / 2);
            _canvas.Children.Add(label);

            TextBlock label1 = new TextBlock
            {
                Text = _axisYTitle
            };
            label1.Style = (Style)this.FindResource("AixsYTitle");
            Canvas.SetLeft(label1, _margin.Left - 80);
            Canvas.SetBottom(label1, (_canvas.ActualHeight - label1.Width) / 2);
            _canvas.Children.Add(label1);

            TextBlock label2 = new TextBlock
            {
                Text = _axisXTitle
            };
            label2.Style = (Style)this.FindResource("AixsXTitle");
            Canvas.SetLeft(label2, (_canvas.Width - label2.Width) / 2 - 10);
            Canvas.SetBottom(label2, _margin.Bottom - 50);
            _canvas.Children.Add(label2);
        }

        /// <summary>
        /// Collects the distinct keywords at the selected keyword index and sorts them. The sorted
        /// order fixes each keyword's colour index, so it must be rebuilt before the bars are
        /// drawn. When the legend is hidden the list keeps its old content, and unknown keywords
        /// fall back to the default colour.
        /// </summary>
        private void AddCategoryLegend()
        {
            _keywordColors.Clear();

            int index = SelectedKeywordIndex;
            foreach (var dat in _data)
            {
                var wd = dat.GetKeyword(index);
                if (_keywordColors.Contains(wd) == false)
                {
                    _keywordColors.Add(wd);
                }
            }
            _keywordColors.Sort();

            wrapPanelKeywords.Children.Clear();
            foreach (var c in _keywordColors)
            {
                var p = CreateLegend(c);
                wrapPanelKeywords.Children.Add(p);
            }
        }

        /// <summary>
        /// One legend entry: a swatch filled the way a positive, non-reference bar of that keyword
        /// is filled, next to its text.
        /// </summary>
        private StackPanel CreateLegend(string label)
        {
            StackPanel stack = new StackPanel();
            stack.Orientation = Orientation.Horizontal;
            stack.Background = Brushes.Transparent;

            Rectangle rect = new Rectangle();
            rect.Style = (Style)this.FindResource("LegendRect");
            rect.Fill = GetCategoryBrush(label, false, false);
            stack.Children.Add(rect);

            TextBlock label2 = new TextBlock
            {
                Text = label
            };
            label2.Style = (Style)this.FindResource("LegendLabel");
            stack.Children.Add(label2);

            return stack;
        }

        /// <summary>
        /// Converts a pixel offset to data units and prints it with no decimals; for example 60 px
        /// at YScale 2 prints "30". Both sign branches place the label 65 px left of the axis.
        /// </summary>
        private void AddYAxisLabel(double value, double x, double y)
        {
            value = value / YScale;

            TextBlock label = new TextBlock
            {
                Text = value.ToString("f0")
            };

            label.Style = (Style)this.FindResource("AxisYLabel");
            if (value > 0)
            {
                Canvas.SetLeft(label, x - 65);
            }
            else
            {
                Canvas.SetLeft(label, x - 65);
            }

            Canvas.SetBottom(label, y - 8);
            _canvas.Children.Add(label);
        }

        /// <summary>
        /// Same conversion on the X scale, with one decimal, placed just below the horizontal axis.
        /// </summary>
        private void AddXAxisLabel(double value, double x, double y)
        {
            value = value / XScale;

            TextBlock label = new TextBlock
            {
                Text = value.ToString("f1")
            };
            label.Style = (Style)this.FindResource("AxisXLabel");
            Canvas.SetLeft(label, x - 15);
            Canvas.SetBottom(label, y - 24);
            _canvas.Children.Add(label);
        }

        /// <summary>
        /// Splits the items into reference and non-reference lists. The reference list is sorted
        /// and drawn first, so the other bars are painted over it. The non-reference list keeps its
        /// given order and is drawn only when IsShowCapScenario is true.
        /// </summary>
        private void DrawRentangle()
        {
            if(_data == null)
            {
                return;
            }

            List<ChartData> refList = new List<ChartData>();
            List<ChartData> capList = new List<ChartData>();
            foreach(var d in _data)
            {
                if (d.IsReference)
                {
                    refList.Add(d);
                }
                else
                {
                    capList.Add(d);
                }
            }

            refList.Sort();
            DrawRentangle(refList);

            if (IsShowCapScenario)
            {
                DrawRentangle(capList);
            }
        }

        /// <summary>
        /// Lays the bars end to end: positive widths move a cursor right from BaseActualX and
        /// negative widths move a second cursor left. For example, at XScale 10, widths 2, 3 and -1
        /// put bars at base (20 px wide), base+20 (30 px wide) and base-10 (10 px wide). Items with
        /// zero width are skipped.
        /// </summary>
        private void DrawRentangle(List<ChartData> list)
        {
            double left = BaseActualX;
            double rleft = BaseActualX;
            double b_preTop = double.MaxValue;
            double b_preTop2 = 0;

            int lableOffset = 1;
            foreach (var dat in list)
            {
                if (dat.X != 0)
                {
                    double rectWidth = dat.X * XScale;

                    bool isMinus = rectWidth < 0;
                    if (isMinus)
                    {
                        rectWidth = Math.Abs(rectWidth);
                    }

                    double rectHeight = dat.Y * YScale;
                    bool isDown = rectHeight < 0;
                    // Clips heights to the plot. Upward bars taller than the space above the
                    // baseline are cut to that space, and downward bars longer than the space
                    // below it are cut to that space. A downward bar that is not clipped falls to
                    // the last branch, which only makes its height positive.
                    if (rectHeight + BaseActualY - _margin.Bottom > AvailableHeight && !isDown)
                    {
                        rectHeight = _canvas.ActualHeight - _margin.Top - BaseActualY;
                    }
                    else if (-1 * rectHeight > BaseActualY - _margin.Bottom && isDown != false)
                    {
                        rectHeight = BaseActualY - _margin.Bottom;
                    }
                    else if (isDown)
                    {
                        rectHeight = Math.Abs(rectHeight);
                    }

                    // The cursor values from before this bar is added are kept, so the label is
                    // centred on this bar and not on the next slot.
                    double prevRLeft = rleft;
                    double prevLeft = left;

                    Rectangle rect = new Rectangle();
                    rect.ToolTip = dat.Tooltip;
                    rect.Height = rectHeight;
                    rect.Width = rectWidth;
                    rect.Fill = GetCategoryBrush(dat.GetKeyword(SelectedKeywordIndex), dat.IsReference, isMinus);
                    rect.DataContext = dat;

                    // Canvas bottom coordinates: a downward bar's bottom edge sits its height
                    // below the baseline.
                    if (isDown)
                    {
                        Canvas.SetBottom(rect, BaseActualY - rectHeight);
                    }
                    else
                    {
                        Canvas.SetBottom(rect, BaseActualY);
                    }

                    if (isMinus)
                    {
                        Canvas.SetLeft(rect, rleft - rectWidth);
                        rleft -= rectWidth;
                    }
                    else
                    {
                        Canvas.SetLeft(rect, left);
                        left += rectWidth;
                    }

                    _canvas.Children.Add(rect);

                    // Only non-reference bars get movable labels. baseTop becomes the label's line
                    // length, and labels are staggered so neighbouring bars' labels do not
                    // overlap.
                    if (IsLabelVisible && !dat.IsReference)
                    {
                        double top = rectHeight + BaseActualY;
                        double baseTop;

                        // In descending order baseTop starts as the gap between the bar top and
                        // the plot top. If this label would end within 15 px of the previous
                        // label's end, it is pulled down by 15 px per step of the offset. Example:
                        // plot top 500 and bar top 300 give 200; if the previous end was also 500,
                        // 500 ≥ 485, so baseTop becomes 185 and the offset becomes 2. Falling
                        // below the bottom margin resets it.
                        if (ConfigManager.SortingOrder == ConfigManager.SortingOrderEnum.Descending)
                        {
                            baseTop = _canvas.ActualHeight - _margin.Top - top;
                            if (baseTop + top >= b_preTop + b_preTop2 - 15)
                            {
                                baseTop -= 15 * lableOffset;
                                lableOffset++;
                            }
                            if (baseTop + top < _margin.Bottom)
                            {
                                baseTop = _canvas.ActualHeight - _margin.Top - top;
                                lableOffset = 1;
                            }


                            b_preTop = baseTop;
                            b_preTop2 = top;

                        }
                        else
                        {
                            // In any other order the length grows 15 px per label from 65 and
                            // starts again at 50 once it would pass the top of the plot.
                            baseTop = (50 + 15 * lableOffset++);
                            if (baseTop + top > this.ActualHeight - _margin.Top)
                            {
                                baseTop = 50;
                                lableOffset = 1;
                            }
                        }


                        if (isMinus)
                        {
                            AddRectLabel(dat, baseTop, prevRLeft - rectWidth);
                        }
                        else
                        {
                            AddRectLabel(dat, baseTop, prevLeft);
                        }
                    }

                    // This call runs once per bar and applies IsLabelVisible to every movable
                    // label present so far.
                    ShowTechLabels();
                }
            }

            // Raises all movable labels above the bars that were drawn after them.
            BringTechLabelsToFront();
        }

        /// <summary>
        /// Position of the keyword in the sorted legend list, or -1 when it is absent, which
        /// selects the default colour.
        /// </summary>
        private int GetKeywordIndex(string keyword)
        {
            for (int i = 0; i < _keywordColors.Count; i++)
            {
                if (keyword == _keywordColors[i])
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Builds "#AARRGGBB" from an alpha prefix and the keyword's palette colour. Reference bars
        /// use alpha 0x1E (about 12% opacity) and other bars use 0xB4 (about 71%). Negative widths
        /// get the same fill overlaid with a white diagonal cross that tiles every 15 px.
        /// </summary>
        private Brush GetCategoryBrush(string category, bool isReference, bool negative = false)
        {
            var index = GetKeywordIndex(category);
            var colCode = ColorPalette(index);
            var opacity = isReference ? "#1E" : "#b4";
            Color col = (Color)ColorConverter.ConvertFromString(opacity + colCode);
            Brush brush = new SolidColorBrush(col);

            if (negative)
            {
                var path = new System.Windows.Shapes.Path();
                path.Data = Geometry.Parse("M 0 15 L 15 0");
                path.Stroke = Brushes.White;

                var path2 = new System.Windows.Shapes.Path();
                path2.Data = Geometry.Parse("M 0 0 L 15 15");
                path2.Stroke = Brushes.White;

                Grid grid = new Grid();
                grid.Background = brush;
                grid.Children.Add(path);
                grid.Children.Add(path2);

                VisualBrush v = new VisualBrush();
                v.Visual = grid;
                v.TileMode = TileMode.Tile;
                v.Viewport = new Rect(0, 0, 15, 15);
                v.ViewportUnits = BrushMappingMode.Absolute;
                v.Viewbox = new Rect(0, 0, 15, 15);
                v.ViewboxUnits = BrushMappingMode.Absolute;

                return v;
            }

            return brush;
        }

        /// <summary>
        /// Anchors the label at the middle of the bar's width, at the bar top, or at the baseline
        /// for negative Y, then clamps the anchor into the plot's vertical range. Zero-width bars
        /// get no label.
        /// </summary>
        private void AddRectLabel(ChartData dat, double lineLen, double left)
        {
            if (Math.Abs(dat.X * XScale) <= 0)
            {
                return;
            }

            double x = left + Math.Abs(dat.X * XScale / 2);
            double y;

            if (dat.Y < 0)
            {
                y = BaseActualY;
            }
            else
            {
                y = BaseActualY + dat.Y * YScale;
            }

            if (y > AvailableHeight + _margin.Bottom)
            {
                y = AvailableHeight + _margin.Bottom;
            }
            else if (y < _margin.Bottom)
            {
                y = _margin.Bottom;
            }

            var label = new MovingLabel(_canvas, dat.Label, new Point(x, y), lineLen);
            label._label.Style = (Style)this.FindResource("RectLabel");
            label.ToolTip = dat.Tooltip;
            label.DataContext = dat;
            label.PreviewMouseDown += MovingLabel_PreviewMouseDown;
            _canvas.Children.Add(label);
        }
        
        /// <summary>
        /// Pressing a label highlights every element that shares its data item.
        /// </summary>
        private void MovingLabel_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            var label = sender as MovingLabel;
            Highlight(label.DataContext as ChartData);
        }

        /// <summary>
        /// First restores the elements highlighted last time, then marks every canvas child whose
        /// DataContext is this item, matching the exact types Rectangle, Line and TextBlock. Only
        /// the last match of each type is remembered for the next reset. Passing null only clears
        /// the highlight.
        /// </summary>
        internal void Highlight(ChartData data)
        {
            if (_highlighttRect != null)
            {
                _highlighttRect.Stroke = Brushes.Black;
                _highlighttRect.StrokeThickness = 0.5;
            }
            if (_highlighttLine != null)
            {
                _highlighttLine.Stroke = Brushes.Black;
                _highlighttLine.StrokeThickness = 1;
            }
            if (_highlighttText != null)
            {
                _highlighttText.FontWeight = FontWeights.Normal;
                _highlighttText.Foreground = Brushes.Black;
            }

            if (data == null)
            {
                return;
            }

            foreach (FrameworkElement ui in _canvas.Children)
            {

                if (ui.DataContext == data)
                {
                    if (ui.GetType() == typeof(Rectangle))
                    {
                        var rect = ui as Rectangle;
                        rect.Stroke = Brushes.Blue;
                        rect.StrokeThickness = 3;
                        _highlighttRect = rect;
                    }
                    else if(ui.GetType() == typeof(Line))
                    {
                        var line = ui as Line;
                        line.Stroke = Brushes.Blue;
                        line.StrokeThickness = 3;
                        _highlighttLine = line;
                    }
                    else if (ui.GetType() == typeof(TextBlock))
                    {
                        var tb = ui as TextBlock;
                        tb.FontWeight = FontWeights.Bold;
                        tb.Foreground = Brushes.Blue;
                        _highlighttText = tb;
                    }
                }
            }
        }

        /// <summary>
        /// A negative wheel delta counts as zoom-in. Ctrl zooms the canvas transform around the
        /// pointer and notifies listeners; Shift changes the Y data range instead; with neither key
        /// nothing happens.
        /// </summary>
        private void OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            bool zoomIn = e.Delta < 0;

            if (Keyboard.IsKeyDown(Key.LeftCtrl)
               || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                var pos = e.GetPosition(_canvas);
                SetScale(pos, zoomIn);
                if (ScaleChanged != null)
                {
                    ScaleChanged(this, pos, zoomIn);
                }
            }
            else if (Keyboard.IsKeyDown(Key.LeftShift)
                || Keyboard.IsKeyDown(Key.RightShift))
            {
                SetYScale(zoomIn);
            }
        }

        /// <summary>
        /// A drag starts only when the press lands on the canvas background itself, not on a bar or
        /// label. Capturing the mouse keeps the move events coming when the pointer leaves the
        /// canvas.
        /// </summary>
        private void OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.OriginalSource == _canvas)
            {
                _lastMousePos = e.GetPosition(_canvas);
                _canvas.CaptureMouse();
                _isCanvasDragging = true;
            }
        }

        private void OnPreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (_canvas.IsMouseCaptured)
                _canvas.ReleaseMouseCapture();

            _isCanvasDragging = false;
        }

        /// <summary>
        /// Adds each move's pixel delta to the canvas translation and forwards the same delta to
        /// listeners.
        /// </summary>
        private void OnPreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (!_isCanvasDragging)
                return;

            var pos = e.GetPosition(_canvas);
            var delta = pos - _lastMousePos;
            _canvasTrans.X += delta.X;
            _canvasTrans.Y += delta.Y;

            _lastMousePos = pos;

            if (TransformChanged != null)
            {
                TransformChanged(this, pos, delta.X, delta.Y);
            }
        }

        /// <summary>
        /// Clears pan, zoom and Y overrides, redraws, and notifies listeners with a (-1,-1)
        /// position.
        /// </summary>
        private void OnPreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ResetTransform();
            Redraw();

            if (ScaleChanged != null)
            {
                ScaleChanged(this, new Point(-1, -1), false);
            }
        }

        /// <summary>
        /// Resets the render transforms and the Y overrides, then recomputes the extents and text
        /// boxes. X overrides are kept.
        /// </summary>
        internal void ResetTransform()
        {
            _canvasTrans.X = 0;
            _canvasTrans.Y = 0;

            _canvasScale.ScaleX = 1;
            _canvasScale.ScaleY = 1;

            _rangeMaxY = _rangeMinY = 0;
            CalcValueRange(true);
        }

        /// <summary>
        /// Changes the Y extents by a factor of 1.2: zoom-in shrinks the span, so bars get taller.
        /// For example, -10..50 becomes about -8.33..41.67. The new extents are stored as
        /// overrides, and NoMargin stops CalcValueRange from padding them again.
        /// </summary>
        internal void SetYScale(bool zoomIn)
        {
            NoMargin = true;
            if (!zoomIn)
            {
                _minY *= 1.2;
                _maxY *= 1.2;
            }
            else
            {
                _minY /= 1.2;
                _maxY /= 1.2;
            }

            _rangeMaxY = _maxY;
            _rangeMinY = _minY;

            CalcValueRange(true);
            Redraw();
            NoMargin = false;
        }

        /// <summary>
        /// Applies a pan that came from another chart, without raising TransformChanged again.
        /// </summary>
        internal void SetTransform(Point pos, double deltaX, double deltaY)
        {
            _canvasTrans.X += deltaX;
            _canvasTrans.Y += deltaY;

            _lastMousePos = pos;
        }

        /// <summary>
        /// Scales the canvas by 10% per call around the given point; repeated calls compound.
        /// </summary>
        internal void SetScale(Point pos, bool zoomIn)
        {
            _canvasScale.CenterX = pos.X;
            _canvasScale.CenterY = pos.Y;
            if (zoomIn)
            {
                _canvasScale.ScaleX *= 1.1;
                _canvasScale.ScaleY *= 1.1;
            }
            else
            {
                _canvasScale.ScaleX /= 1.1;
                _canvasScale.ScaleY /= 1.1;
            }
        }

        /// <summary>
        /// The canvas width is the window width less the margins and 200 px, with a minimum of
        /// 1000; for example 1500 gives 1190. Nothing is redrawn here.
        /// </summary>
        internal void ResizingCanvas(double windowWidth)
        {
            var w = windowWidth - _margin.Left - _margin.Right - 200;
            if (w > 1000)
            {
                _canvas.Width = w;
                return;
            }

            _canvas.Width = 1000;
        }

        /// <summary>
        /// Reads the four range boxes as overrides and redraws without padding them. A value of 0
        /// means "use the data" for that side. A parse failure shows the message and resets
        /// NoMargin. CalcValueRange is called without writing the boxes, so the typed text stays.
        /// </summary>
        private void buttonProcess_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (_data == null || _data.Count < 1)
                {
                    return;
                }
                NoMargin = true;
                var minY = double.Parse(textBoxMinY.Text);
                var maxY = double.Parse(textBoxMaxY.Text);

                var minX = double.Parse(textBoxMinX.Text);
                var maxX = double.Parse(textBoxMaxX.Text);

                _rangeMaxY = maxY;
                _rangeMinY = minY;
                _rangeMaxX = maxX;
                _rangeMinX = minX;

                CalcValueRange();

                Redraw();
                NoMargin = false;
            }
            catch (Exception ex)
            {
                NoMargin = false;
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Hides the range and keyword controls, renders the control's descendant bounds at 96 dpi
        /// through a VisualBrush, and writes a PNG to a fixed relative file name, replacing any
        /// existing file. Both controls are then set Visible.
        /// </summary>
        internal void ExportImage()
        {
            gridProcessRange.Visibility = Visibility.Collapsed;
            stackRadioKeyword.Visibility = Visibility.Collapsed;

            var r = VisualTreeHelper.GetDescendantBounds(this);
            double dpi = 96d;

            RenderTargetBitmap rtb = new RenderTargetBitmap((int)r.Width, (int)r.Height, dpi, dpi, PixelFormats.Default);

            DrawingVisual dv = new DrawingVisual();
            using (DrawingContext ctx = dv.RenderOpen())
            {
                VisualBrush brush = new VisualBrush(this);
                ctx.DrawRectangle(brush, null, new Rect(new Point(), r.Size));
            }
            rtb.Render(dv);

            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(rtb));
            using (Stream file = File.Create("MACC.png"))
                encoder.Save(file);

            gridProcessRange.Visibility = Visibility.Visible;
            stackRadioKeyword.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Same rendering as ExportImage, but the bitmap goes to the clipboard instead of a file.
        /// </summary>
        internal void ExportImageToClipBoard()
        {
            gridProcessRange.Visibility = Visibility.Collapsed;
            stackRadioKeyword.Visibility = Visibility.Collapsed;

            var r = VisualTreeHelper.GetDescendantBounds(this);
            double dpi = 96d;

            RenderTargetBitmap rtb = new RenderTargetBitmap((int)r.Width, (int)r.Height, dpi, dpi, PixelFormats.Default);

            DrawingVisual dv = new DrawingVisual();
            using (DrawingContext ctx = dv.RenderOpen())
            {
                VisualBrush brush = new VisualBrush(this);
                ctx.DrawRectangle(brush, null, new Rect(new Point(), r.Size));
            }
            rtb.Render(dv);

            Clipboard.SetImage(rtb);

            gridProcessRange.Visibility = Visibility.Visible;
            stackRadioKeyword.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Applies IsLabelVisible to every MovingLabel on the canvas, matched by exact type.
        /// </summary>
        internal void ShowTechLabels()
        {
            foreach (UIElement ui in _canvas.Children)
            {
                if (ui.GetType() == typeof(MovingLabel))
                {
                    if (IsLabelVisible)
                    {
                        ui.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        ui.Visibility = Visibility.Collapsed;
                    }
                }
            }
        }

        /// <summary>
        /// Gives every movable label the highest Z index so it stays above bars and lines.
        /// </summary>
        private void BringTechLabelsToFront()
        {
            foreach (UIElement ui in _canvas.Children)
            {
                if (ui.GetType() == typeof(MovingLabel))
                {
                    Panel.SetZIndex(ui, int.MaxValue);
                }
            }
        }

        /// <summary>
        /// If a selector with this title exists, only its keyword list is refilled; otherwise a new
        /// selector is created and wired to the handlers. The first selector added is checked.
        /// MaccMgr must be set before this is called.
        /// </summary>
        internal void AddKeywordButton(string title, int keywordIndex)
        {
            var keywords = MaccMgr.GetKeywords(keywordIndex);

            foreach (CheckBoxWithComboBox cc in stackRadioKeyword.Children)
            {
                var obj = cc._radioButton;
                if(obj.Content.ToString() == title)
                {
                    cc._comboBox.Items.Clear();
                    foreach (var k in keywords)
                    {
                        cc._comboBox.Items.Add(k);
                    }
                    return;
                }
            }

            var r = new CheckBoxWithComboBox();
            r.KeywordIndex = keywordIndex;
            r._comboBox.SelectionChanged += comboKeywords_SelectionChanged;
            foreach (var k in keywords)
            {
                r._comboBox.Items.Add(k);
            }
            r._radioButton.Content = title;
            r._radioButton.Checked += radioKeyword_Checked;
            r._radioButton.Click += radioKeyword_Click;
            stackRadioKeyword.Children.Add(r);
            
            if (stackRadioKeyword.Children.Count == 1)
            {
                r._radioButton.IsChecked = true;
            }
        }

        /// <summary>
        /// Redraws when a keyword selector is clicked, so the legend and bar colours follow the new
        /// selection.
        /// </summary>
        private void radioKeyword_Click(object sender, RoutedEventArgs e)
        {
            var obj = sender as CheckBox;
            foreach (CheckBoxWithComboBox cc in stackRadioKeyword.Children)
            {
                if(cc._radioButton == obj)
                {
                    Redraw();
                    return;
                }
            }
        }

        /// <summary>
        /// Highlights the bars whose keyword, at this selector's index, equals the chosen item.
        /// Clearing the selection does nothing.
        /// </summary>
        private void comboKeywords_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var obj = sender as ComboBox;
            if (obj.SelectedItem == null)
            {
                return;
            }
            foreach (CheckBoxWithComboBox cc in stackRadioKeyword.Children)
            {
                if (cc._comboBox == obj)
                {
                    HighlightByKeyword(obj.SelectedItem.ToString(), cc.KeywordIndex);
                    return;
                }
            }
        }

        /// <summary>
        /// Resets every rectangle and text block to the normal look, then marks the elements of
        /// each matching item. The fields Highlight uses are not updated here.
        /// </summary>
        internal void HighlightByKeyword(string keyword, int keywordEnumIndex)
        {
            foreach (FrameworkElement ui in _canvas.Children)
            {
                if (ui.GetType() == typeof(Rectangle))
                {
                    var rect = ui as Rectangle;
                    rect.Stroke = Brushes.Black;
                    rect.StrokeThickness = 0.5;
                }
                else if (ui.GetType() == typeof(TextBlock))
                {
                    var tb = ui as TextBlock;
                    tb.FontWeight = FontWeights.Normal;
                    tb.Foreground = Brushes.Black;
                }
            }

            foreach (var dat in _data)
            {
                if(dat.GetKeyword(keywordEnumIndex) != keyword)
                {
                    continue;
                }

                foreach (FrameworkElement ui in _canvas.Children)
                {
                    if (ui.DataContext != dat)
                    {
                        continue;
                    }
                    if (ui.GetType() == typeof(Rectangle))
                    {
                        var rect = ui as Rectangle;
                        rect.Stroke = Brushes.Blue;
                        rect.StrokeThickness = 3;
                    }

                    if (ui.GetType() == typeof(TextBlock))
                    {
                        var tb = ui as TextBlock;
                        tb.FontWeight = FontWeights.Bold;
                        tb.Foreground = Brushes.Blue;
                    }
                }
            }
        }

        /// <summary>
        /// Unchecks every other selector, so at most one keyword index is active.
        /// </summary>
        private void radioKeyword_Checked(object sender, RoutedEventArgs e)
        {
            var obj = sender as CheckBox;
            foreach (CheckBoxWithComboBox cc in stackRadioKeyword.Children)
            {
                if (cc._radioButton != obj)
                {
                    cc.IsChecked = false;
                }
            }
        }

        /// <summary>
        /// Fixed colours for indices 0 to 29; every other index, including -1 for an unknown
        /// keyword, gets the same fallback colour.
        /// </summary>
        private string ColorPalette(int index)
        {
            if (index == 0)
            {
                return "c6e86b";
            }
            if (index == 1)
            {
                return "be9ef0";
            }
            if (index == 2)
            {
                return "f48e3c";
            }
            if (index == 3)
            {
                return "84b8fe";
            }
            if (index == 4)
            {
                return "f2d485";
            }
            if (index == 5)
            {
                return "855cae";
            }
            if (index == 6)
            {
                return "fabedc";
            }
            if (index == 7)
            {
                return "03abf0";
            }
            if (index == 8)
            {
                return "f67a6a";
            }
            if (index == 9)
            {
                return "d97bb7";
            }
            if (index == 10)
            {
                return "68bb95";
            }
            if (index == 11)
            {
                return "27d4fe";
            }
            if (index == 12)
            {
                return "ae0808";
            }
            if (index == 13)
            {
                return "f1e6cd";
            }
            if (index == 14)
            {
                return "df947d";
            }
            if (index == 15)
            {
                return "cbc94d";
            }
            if (index == 16)
            {
                return "712a94";
            }
            if (index == 17)
            {
                return "08a415";
            }
            if (index == 18)
            {
                return "51c4c7";
            }
            if (index == 19)
            {
                return "8591b8";
            }
            if (index == 20)
            {
                return "229b9d";
            }
            if (index == 21)
            {
                return "a84d3c";
            }
            if (index == 22)
            {
                return "bc057d";
            }
            if (index == 23)
            {
                return "3458a0";
            }
            if (index == 24)
            {
                return "96474c";
            }
            if (index == 25)
            {
                return "8e21ba";
            }
            if (index == 26)
            {
                return "db2404";
            }
            if (index == 27)
            {
                return "852b72";
            }
            if (index == 28)
            {
                return "cfbec3";
            }
            if (index == 29)
            {
                return "ea5391";
            }
            return "8a9a4c";
        }
    }
}
