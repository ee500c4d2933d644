/*
 * A text label on a shared Canvas, joined by a line to a fixed anchor point, which the user can
 * drag. The constructor hooks the canvas's preview mouse events. A press on the label starts a
 * drag and captures the mouse, each move shifts the label and the line's upper end by the same
 * delta, and release ends the drag.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Gartetia
{
    /// <summary>
    /// Interaction logic for MovingLabel.xaml
    /// </summary>
    public partial class MovingLabel : UserControl
    {
        private Canvas _canvas;
        /// <summary>
        /// _fixedPos is the anchor, with Y measured upward from the bottom of the canvas;
        /// _lastMousePos is the canvas position at the previous drag step.
        /// </summary>
        private Point _fixedPos,_lastMousePos;
        private bool _isDragging;
        private double _defaultLineLen;

        public MovingLabel(Canvas canvas, string text, Point fixedPos, double length = 50)
        {
            InitializeComponent();
            _canvas = canvas;
            _label.Text = text;
            _fixedPos = fixedPos;
            _defaultLineLen = length;
            _canvas.PreviewMouseDown += _canvas_PreviewMouseDown;
            _canvas.PreviewMouseUp += _canvas_PreviewMouseUp;
            _canvas.PreviewMouseMove += _canvas_PreviewMouseMove;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            Canvas.SetLeft(this, _fixedPos.X);
            // Converts the bottom-up Y to Top. For example, canvas height 400, anchor (100, 120)
            // and length 50 place the control at (100, 230), so the line's lower end, at local y
            // 50, lands on canvas y 280, which is 400 − 120.
            Canvas.SetTop(this, _canvas.ActualHeight - _fixedPos.Y - _defaultLineLen);

            _line.X1 = _line.X2 = 0;
            // The line starts 5 below the label's measured height; X2 and Y2 never change
            // afterwards, so the lower end stays on the anchor while dragging.
            _line.Y1 = _label.ActualHeight + 5;
            _line.Y2 = _defaultLineLen;
        }

        private double GetLineLength(double offsetX, double offsetY)
        {
            double xsqrd = Math.Pow(_line.X1 + offsetX, 2);
            double ysqrd = Math.Pow(_line.Y2 + offsetY, 2);
            return Math.Sqrt(xsqrd + ysqrd);
        }

        private void _canvas_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (!_isDragging) return;
            Point newPos = e.GetPosition(_canvas);
            Vector offsetPos = newPos - _lastMousePos;
            _labelTransform.X += offsetPos.X;
            _labelTransform.Y += offsetPos.Y;
            _line.X1 += offsetPos.X;
            _line.Y1 += offsetPos.Y;
            _lastMousePos = newPos;
        }

        private void _canvas_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Runs on every mouse-up on the canvas, not only after a drag of this label, so the
            // line's highlight is reset each time.
            _canvas.ReleaseMouseCapture();
            _isDragging = false;
            _line.Stroke = Brushes.DarkGray;
            _line.StrokeThickness = 1;
            
        }

        private void _canvas_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if(e.OriginalSource==_label)
            {
                _lastMousePos = e.GetPosition(_canvas);
                _canvas.CaptureMouse();
                _isDragging = true;
                _line.Stroke = Brushes.Blue;
                _line.StrokeThickness = 3;
            }
        }

    }
}
