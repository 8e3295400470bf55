/*
 * Plots expressions on a canvas, mapping a fixed graph range of -10 to 10 on both axes onto the
 * control's pixel size. GraphFunction takes a name and an expression node. For "x" it evaluates
 * the node once and draws a vertical line. For "y" it sets variable "x" in the shared context at
 * 100 steps across the range and joins the evaluated points with red segments built by
 * GetLineSegment. Each plot is a child canvas tagged with the caller's uid inside the canvas named
 * "GraphFunctions", and a later call with the same uid replaces it.
 */
using Windows.Foundation;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Shapes;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Navigation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation.Collections;
using MathNet.Numerics;
using SimpleExpressionEngine;
using SimpleExpressionEngine.Nodes;
using MathNet.Numerics.LinearAlgebra;
using System.ComponentModel;

namespace CalculatorApp
{
    public class GraphCanvas: Canvas, INotifyPropertyChanged
    {
        private Vector<double> GraphMin { get; } = CreateVector.Dense(new double[] { -10, -10, 1 });
        private Vector<double> GraphMax { get; } = CreateVector.Dense(new double[] { 10, 10, 1 });

        /// <summary>
        /// Pixels per graph unit; with Width 400 and a range of -10 to 10 this is 400 / 20 = 20.
        /// The sum of absolute values equals the span only while the minimum is at or below zero
        /// and the maximum at or above it.
        /// </summary>
        public double XUnitToPixels => Width / (Math.Abs(GraphMin[0]) + Math.Abs(GraphMax[0]));
        public double YUnitToPixels => Height / (Math.Abs(GraphMin[1]) + Math.Abs(GraphMax[1]));
        public double GraphMinX => GraphMin[0];
        public double GraphMinY => GraphMin[1];
        public double GraphMaxX => GraphMax[0];
        public double GraphMaxY => GraphMax[1];

        /// <summary>
        /// Pixel row of graph y = 0, which is Height + GraphMinY * YUnitToPixels; with Height 400
        /// and 20 pixels per unit, 400 - 200 = 200.
        /// </summary>
        public double XAxisPos => -(-GraphMin[1] * YUnitToPixels) + Height;
        public double YAxisPos => -GraphMin[0] * XUnitToPixels;
        /// <summary>
        /// Sampling step is one hundredth of the x span, 0.2 units for -10 to 10.
        /// </summary>
        public double XDelta => (Math.Abs(GraphMinX) + Math.Abs(GraphMaxX)) / 100;

        public GraphCanvas()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }


        public void GraphFunction(string name, Node funcNode, string uid, CalculatorContext ctx)
        {
            // Every Canvas child is expected to carry a Tag, since it is read with ToString.
            if ((FindName("GraphFunctions") as Canvas).Children.Where(child => child is Canvas && (child as Canvas).Tag.ToString() == uid).Count() != 0)
                (FindName("GraphFunctions") as Canvas).Children.Remove((FindName("GraphFunctions") as Canvas).Children.Where(child => child is Canvas && (child as Canvas).Tag.ToString() == uid).First() as Canvas);

            Canvas c = new Canvas() { Tag = uid };
            if (name == "x")
            {
                object val = funcNode.Eval(ctx);
                // A bool result comes from a comparison, which cannot be drawn as a line.
                if (val is bool)
                    throw new SyntaxException("Multiple Comparisons Found");

                c.Children.Add(GetLineSegment((double)val, GraphMin[1], (double)val, GraphMax[1]));
                (FindName("GraphFunctions") as Canvas).Children.Add(c);
            }
            else if (name == "y")
            {
                double delta = XDelta;
                try
                {
                    for (double j = GraphMinX; j <= GraphMaxX; j += delta)
                    {
                        double x1 = j, x2 = j + delta;
                        ctx.SetVariable("x", x1);
                        double y1 = (double)funcNode.Eval(ctx);
                        ctx.SetVariable("x", x2);
                        double y2 = (double)funcNode.Eval(ctx);

                        // A segment is kept if either end lies within the y range, so one with
                        // both ends outside is dropped even if it crosses the visible area.
                        if ((y1 >= GraphMinY && y1 <= GraphMaxY) || (y2 >= GraphMinY && y2 <= GraphMaxY))
                        {
                            c.Children.Add(GetLineSegment(x1, y1, x2, y2));
                        }
                    }
                    (FindName("GraphFunctions") as Canvas).Children.Add(c);
                }
                finally
                {
                    // Also reached if an evaluation throws, so "x" does not stay set in the shared
                    // context; then no new child is added.
                    ctx.RemoveVariable("x");
                }
            }
        }

        /// <summary>
        /// Graph y is flipped because pixel y grows downward; graph (0,0) on a 400 by 400 canvas
        /// maps to pixel (200,200).
        /// </summary>
        private Line GetLineSegment(double x1, double y1, double x2, double y2)
        {
            Line result = new Line()
            {
                X1 = (x1 - GraphMinX) * XUnitToPixels,
                X2 = (x2 - GraphMinX) * XUnitToPixels,
                Y1 = -(y1 - GraphMinY) * YUnitToPixels + Height,
                Y2 = -(y2 - GraphMinY) * YUnitToPixels + Height,
                Stroke = new SolidColorBrush(Colors.Red),
                StrokeThickness = 2
            };
            return result;
        }
    }
}
