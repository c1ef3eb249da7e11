/*
 * Draws line, line-only, column, scatter and pie charts with GDI+ directly onto a WinForms user
 * control; ValuesList pairs a series name with its doubles. LoadValuesForChart and
 * LoadValuesForPie store data, and DrawChart or DrawPieChart render it on demand. Both renderers
 * share PrepareLayoutSize for the plot area and SetTitlesOnTheChart for titles. DrawChart writes
 * the global minimum, maximum and step sizes into fields that DrawLine, DrawColumn and DrawPoints
 * then read, so those helpers depend on being called from it. Drawing runs on Load, on every Paint
 * of the parent and while the resize label is dragged, and each time it goes through
 * CreateGraphics rather than the control's own Paint event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Globalization;
using Telbetor;

namespace Telbetor.SF.Drawing.Charts
{
    ///<summary>
    ///chart user control
    ///<summary>
    public class Chart : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Plot-area size in pixels, recomputed from the control size by PrepareLayoutSize before
        /// each draw; for example, the designer size 361×245 gives a 161×195 plot.
        /// </summary>
        private double m_ChartWidth;
        private double m_ChartHeight;
        /// <summary>
        /// Offset captured at mouse-down on the resize label as (e.X, -e.Y) and read while
        /// dragging.
        /// </summary>
        private Point m_MouseOffset;
        /// <summary>
        /// Top y of the plot area, computed in DrawChart; vertical grid lines run up to it, and the
        /// series drawers map the maximum value to it.
        /// </summary>
        private int m_VerticalLineMax;
        /// <summary>
        /// Range over all loaded series, set by DrawChart and used by every series drawer to turn a
        /// value into a y coordinate.
        /// </summary>
        private double m_MinimumValue;
        private double m_MaximumValue;
        private IContainer components;
        /// <summary>
        /// Small label that SetTitlesOnTheChart keeps in the bottom-right corner; dragging it with
        /// the left button resizes the control.
        /// </summary>
        private Label m_LabelResize;
        private Brush m_ChartTitleColor = Brushes.Black;
        private Brush m_XAxisTitleColor = Brushes.Black;
        private Brush m_YAxisTitleColor = Brushes.Black;
        private Brush m_VerticalLineAccentedColor = Brushes.Black;
        /// <summary>
        /// Series for line, column and scatter charts; LoadValuesForChart appends to it, so series
        /// accumulate until ClearValuesForChart is called.
        /// </summary>
        private List<ValuesList> m_Values = new List<ValuesList>();
        /// <summary>
        /// Parallel lists for the pie chart, where slice values and names share indexes;
        /// LoadValuesForPie replaces both together.
        /// </summary>
        private ArrayList m_PieValues = new ArrayList();
        private ArrayList m_PieNames = new ArrayList();
        /// <summary>
        /// Fifteen series colours, used in order and restarted from the first after the last, so a
        /// sixteenth series is red again.
        /// </summary>
        private Brush[] m_Brushes = new Brush[]
        {
            Brushes.Red, Brushes.Blue, Brushes.Green, Brushes.DarkMagenta, Brushes.Brown,
            Brushes.DarkCyan, Brushes.Gold, Brushes.IndianRed, Brushes.Navy, Brushes.Orange,
            Brushes.Chocolate, Brushes.Pink, Brushes.Violet, Brushes.DarkOrchid, Brushes.YellowGreen
        };
        /// <summary>
        /// Horizontal distance between consecutive points and vertical distance between the scale
        /// ticks, both recalculated by DrawChart.
        /// </summary>
        private double m_StepX = 1d;
        private double m_StepY = 1d;
        /// <summary>
        /// Left margin: the x of the Y axis and the base of every point's x; it also sets the
        /// height reduction in PrepareLayoutSize.
        /// </summary>
        private int m_HorizontalMargin = 65;
        /// <summary>
        /// Top margin and y of the plot top; it is also reused as the x of the Y-axis labels and,
        /// doubled, as the first legend y.
        /// </summary>
        private int m_VerticalMargin = 20;
        /// <summary>
        /// Upper bounds applied by ResizeToOriginal.
        /// </summary>
        private int m_OriginalWidth = 320;
        private int m_OriginalHeight = 240;
        /// <summary>
        /// Lower bounds enforced by PrepareLayoutSize before each draw.
        /// </summary>
        private int m_MinimumWidthSize = 300;
        private int m_MinimumHeightSize = 200;

        /// <summary>
        ///  Creates a new user control
        /// </summary> 
        public Chart()
        {  
            //initialize components
            InitializeComponent();

            //set default values
            ChartType = ChartTypes.Line;
            // Defaults are a line chart with decimal scale labels, and the first vertical grid
            // line is accented.
            RepresentationtValues = RepresentationValues.FloatingPointValues;
            VerticalLinesAccentedNumber = 1;
        }

        /// <summary>
        /// Specifies information about the display of vertical lines
        /// </summary>
        public bool VerticalLines { set; get; }

        /// <summary>
        /// Specifies information about the display of horizontal lines
        /// </summary>
        public bool HorizontalLines { set; get; }

        /// <summary>
        /// Specifies the absolute value of the vertical line to emphasize
        /// </summary>
        public int VerticalLinesAccentedNumber { set; get; }

        /// <summary>
        /// Specifies the chart type of the control
        /// </summary>
        public ChartTypes ChartType { set; get; }

        /// <summary>
        /// Specifies chart title
        /// </summary>
        public string ChartTitle { set; get; }

        /// <summary>
        /// Specifies X Axis Label
        /// </summary>
        public string XAxisTitle { set; get; }

        /// <summary>
        /// Specifies Y Axis Label
        /// </summary>
        public string YAxisTitle { set; get; }

         /// <summary>
        /// Specifies values representation
        /// </summary>
        public RepresentationValues RepresentationtValues { set; get; }

        /// <summary>
        //method drawing a plot
        /// </summary>
        public void DrawChart()
        {
            // legendTop is passed by reference to each series drawer and grows by 15 per series,
            // stacking the legend entries downward from 40.
            int legendTop = m_VerticalMargin * 2, 
                indexBrush = 0,
                seriesCount = 0,
                horizontalLineVal = 10,
                largestSeriesAbsValNumber = 0;
            
            double scale = 1d;

            // Clamps the control to its minimum size and computes m_ChartWidth and m_ChartHeight,
            // which every coordinate below depends on.
            PrepareLayoutSize();
            //draw a background
            Graphics graph = CreateGraphics();
            // Clears the whole control and frames it with a 2-pixel border before anything else is
            // drawn.
            graph.Clear(Color.White);
            Pen pen = new Pen(Color.Black, 2);
            Rectangle rect = new Rectangle(0, 0, Width, Height);
            graph.DrawRectangle(pen, rect);

            //draw axis X and Y
            pen = new Pen(Color.Black);
            // The Y axis runs from the plot top at (65, 20) down to the plot bottom at y =
            // m_ChartHeight + 20.
            graph.DrawLine(pen,
                new Point(m_HorizontalMargin, m_VerticalMargin),
                new Point(m_HorizontalMargin, (int)(m_ChartHeight + m_VerticalMargin)));
            // The X axis runs along the plot bottom and ends at m_ChartWidth + 60.
            graph.DrawLine(pen,
                new Point(m_HorizontalMargin, (int)(m_ChartHeight + m_VerticalMargin)),
                new Point((int)(m_ChartWidth + (m_HorizontalMargin - 5)),(int) (m_ChartHeight + m_VerticalMargin)));

            // The step starts at the whole plot width so that the smaller per-series step found
            // later always replaces it.
            m_StepX = m_ChartWidth;
            m_StepY = 1;

            m_VerticalLineMax = 0;
            // The maximum starts at 0, so when every value is negative the top of the scale stays
            // at 0 rather than at the largest value.
            m_MaximumValue = 0;

            if (m_Values.Count > 0)
            {
                // The minimum is seeded high so that the first value replaces it; with no series
                // it is 0 and the scale labels start at 0.
                m_MinimumValue = double.MaxValue;
            }
            // Jeżeli jest po prostu pusty
            else
            {
                m_MinimumValue = 0;
            }

            // Scans every value of every series, so all series share one vertical range.
            for (int i = 0; i < m_Values.Count; i++)
            {
                for (int j = 0; j < m_Values[i].Count; j++)
                {
                    if (m_MinimumValue > m_Values[i][j])
                    {
                        m_MinimumValue = m_Values[i][j];
                    }

                    if (m_MaximumValue < m_Values[i][j])
                    {
                        m_MaximumValue = m_Values[i][j];
                    }
                }
            }

            // Eleven ticks split the range into ten equal parts. For example, a minimum of 2 and a
            // maximum of 7 give 0.5 per tick, so the labels run from 2 to 7, and a 195-pixel plot
            // gives 19.5 pixels per tick.
            scale = (m_MaximumValue - m_MinimumValue) / horizontalLineVal;
            m_StepY = m_ChartHeight / horizontalLineVal;
            // Ten steps of m_StepY span the full plot height, so this is the plot top; for
            // example, 195 + 20 − 10 × 19.5 = 20.
            m_VerticalLineMax = (int)(m_ChartHeight + m_VerticalMargin - horizontalLineVal * m_StepY);

            // i = 0 is the bottom tick at the minimum and i = 10 is the top tick at the maximum.
            for (int i = 0; i <= horizontalLineVal; i++)
            {
                // Co, w której iteracji mają być kreski na skalach. Zależne od tego co w wartościach widnieje. (od minimum a nie od zera, jak było wcześniej)
                graph.DrawLine(pen,
                    new Point(m_HorizontalMargin-2, (int)(m_ChartHeight + m_VerticalMargin - i * m_StepY)),
                    new Point(m_HorizontalMargin+2, (int)(m_ChartHeight + m_VerticalMargin - i * m_StepY)));
                // Wyświetlenie wartości na pionowej skali
                if (RepresentationtValues == RepresentationValues.FloatingPointValues)
                {
                    // Below 10 the labels start from the minimum, with four decimals.
                    if (m_MaximumValue < 10)
                    {
                        // Labels sit at x = 20 inside the left margin and 6 pixels above their
                        // tick, which centres the 7-point text on it.
                        graph.DrawString((m_MinimumValue + scale * i).ToString("N4", CultureInfo.CurrentCulture),
                            new Font(FontFamily.GenericSansSerif, 7),
                            Brushes.Black,
                            m_VerticalMargin,
                            (float)(m_ChartHeight + m_VerticalMargin - i * m_StepY - 6));
                    }
                    else
                    {
                        // Wyświetlanie od minimum a nie od zera, tak jak było wcześniej
                        graph.DrawString((m_MinimumValue + scale * i).ToString("N2", CultureInfo.CurrentCulture),
                            new Font(FontFamily.GenericSansSerif, 7),
                            Brushes.Black,
                            m_VerticalMargin,
                            (float)(m_ChartHeight + m_VerticalMargin - i * m_StepY - 6));
                    }
                }
                // Na wykresie będą jako wartość czasu (tylko dla liczb naturalnych, wartość większa od 0!)
                else if (RepresentationtValues == RepresentationValues.TimeValues)
                {
                    // The value is read as seconds and rounded up before formatting; for example,
                    // 125.2 becomes 126 seconds, shown as 00:02:06.
                    graph.DrawString(TimeSpan.FromSeconds(Math.Ceiling(m_MinimumValue + scale * i)).ToString(),
                        new Font(FontFamily.GenericSansSerif, 7),
                        Brushes.Black,
                        m_VerticalMargin,
                        (float)(m_ChartHeight + m_VerticalMargin - i * m_StepY - 6));
                }
                if (HorizontalLines)
                {
                    // The bottom tick lies on the X axis, so no grid line is drawn there.
                    if (i > 0)
                    {
                        Pen linePen = new Pen(Color.LightGray);
                        linePen.DashStyle = DashStyle.Dot;
                        graph.DrawLine(linePen,
                            new Point(m_HorizontalMargin, (int)(m_ChartHeight + m_VerticalMargin - i * m_StepY)),
                            new Point((int)(m_ChartWidth + (m_HorizontalMargin - 5)), (int)(m_ChartHeight + m_VerticalMargin - i * m_StepY)));
                    }
                }
            }

            // With no series at all, only the scale and the message are drawn, without titles.
            if (m_Values.Count == 0)
            {
                graph.DrawString(Telbetor.Properties.Resources.M_NoDataToDisplay,
                        new Font(FontFamily.GenericSansSerif, 12),
                        m_ChartTitleColor,
                        (float)(m_ChartWidth / 2) - Telbetor.Properties.Resources.M_ValuesEqualsZero.Length * 3,
                        (float)(m_ChartHeight / 2));
            }
            else
            {
                // An equal minimum and maximum, as with a single value, would make the value-to-y
                // mapping divide by zero, so a message replaces the plot.
                if (m_MaximumValue == m_MinimumValue)
                {
                    graph.DrawString(Telbetor.Properties.Resources.M_ValuesEqualsZero,
                        new Font(FontFamily.GenericSansSerif, 12),
                        m_ChartTitleColor,
                        (float)(m_ChartWidth / 2 - Telbetor.Properties.Resources.M_ValuesEqualsZero.Length * 3),
                        (float)(m_ChartHeight / 2));
                }
                else
                {
                    for (int i = 0; i < m_Values.Count; i++)
                    {
                        // An empty series anywhere stops the whole drawing: a message is shown,
                        // the graphics are released, and no series or titles are drawn.
                        if (m_Values[i].Count > 0)
                        {
                            // Krok na wykresie
                            if (m_StepX > m_ChartWidth / (m_Values[i].Count + 1))
                            {
                                // The X step comes from the longest series. For example, with a
                                // 161-pixel plot, 7 values give 161 / 8 ≈ 20.1 pixels per point,
                                // putting the last point at about x = 205, before the axis end at
                                // 221.
                                m_StepX = m_ChartWidth / (m_Values[i].Count + 1);
                                // Records which series is longest, since its length sets the
                                // number of X ticks below; on a tie the earlier series is kept.
                                largestSeriesAbsValNumber = i;
                            }
                        }
                        else
                        {
                            graph.DrawString(Telbetor.Properties.Resources.M_NoDataToDisplay,
                                new Font(FontFamily.GenericSansSerif, 12),
                                m_ChartTitleColor,
                                m_HorizontalMargin + 15,
                                m_VerticalMargin + 40);
                            graph.Dispose();
                            return;
                        }
                    }

                    // Ustawia wielkość podziałki na osi X w zależności od ilości punktów pomiarowych
                    int XAxisdivisionRatio = (int)(m_Values[largestSeriesAbsValNumber].Count < 50 ? 1 : m_Values[largestSeriesAbsValNumber].Count / 10d);

                    // X ticks are numbered from 1, matching the point positions i × m_StepX + 65.
                    // Below 50 points every tick is labelled; otherwise every (count / 10)-th tick
                    // is, truncated, so 120 points label every 12th and 55 points every 5th.
                    for (int i = 1; i <= m_Values[largestSeriesAbsValNumber].Count; i++)
                    {
                        // co ile będą wstawiane małe kreski na osi X (w zależności od ilości kolumn/kropek)
                        if (i % XAxisdivisionRatio == 0)
                        {
                            graph.DrawLine(pen,
                                new Point((int)(i * m_StepX + m_HorizontalMargin), (int)(m_ChartHeight + (m_VerticalMargin - 2))),
                                new Point((int)(i * m_StepX + m_HorizontalMargin), (int)((m_ChartHeight + m_VerticalMargin + 2))));
                            graph.DrawString(i.ToString(CultureInfo.CurrentCulture),
                                new Font(FontFamily.GenericSansSerif, 7),
                                Brushes.Black,
                                (float)(i * m_StepX + (m_HorizontalMargin - 7)),
                                (float)(m_ChartHeight + (m_VerticalMargin + 5)));
                        }

                        // Dotted grid lines rise from the X axis to the plot top at every point
                        // position, whether or not that tick is labelled.
                        if (VerticalLines)
                        {
                            Pen linePen = new Pen(Brushes.Gray, 1);
                            linePen.DashStyle = DashStyle.Dot;
                            graph.DrawLine(linePen,
                                new Point((int)(i * m_StepX + m_HorizontalMargin), (int)(m_ChartHeight + m_VerticalMargin)),
                                new Point((int)(i * m_StepX + m_HorizontalMargin), m_VerticalLineMax));

                            // The accented line is drawn again over the dotted one, solid and 2
                            // pixels wide. The number is 1-based like the tick labels, so 0 or a
                            // number past the last point accents nothing.
                            if (i == VerticalLinesAccentedNumber)
                            {
                                linePen.Brush = m_VerticalLineAccentedColor;
                                linePen.Width = 2;
                                linePen.DashStyle = DashStyle.Solid;
                                graph.DrawLine(linePen,
                                    new Point((int)(i * m_StepX + m_HorizontalMargin), (int)(m_ChartHeight + m_VerticalMargin)),
                                    new Point((int)(i * m_StepX + m_HorizontalMargin), m_VerticalLineMax));
                            }
                        }
                    }

                    // Series are drawn in load order with cycling colours, and their legend
                    // entries stack downward. A Pie chart type matches no branch, so for it
                    // DrawChart draws only the axes and titles.
                    for (int i = 0; i < m_Values.Count; i++)
                    {
                        // Line puts 5×5 markers on the polyline, while LineOnly draws the polyline
                        // alone.
                        if (ChartType == ChartTypes.Line || ChartType == ChartTypes.LineOnly)
                        {
                            DrawLine(graph,
                                m_Values[i],
                                m_Values[i].Name,
                                m_Brushes[indexBrush],
                                ref legendTop,
                                ChartType == ChartTypes.Line);
                        }
                        else if (ChartType == ChartTypes.Column)
                        {
                            // seriesCount gives the series' position, which DrawColumn uses to
                            // shift its bars sideways so that the columns of different series
                            // stand next to each other.
                            DrawColumn(graph,
                                m_Values[i],
                                m_Values[i].Name,
                                m_Brushes[indexBrush],
                                ref legendTop, seriesCount);
                        }
                        else if (ChartType == ChartTypes.Scatter)
                        {
                            DrawPoints(graph,
                                m_Values[i],
                                m_Values[i].Name,
                                m_Brushes[indexBrush],
                                ref legendTop);
                        }

                        indexBrush++;
                        seriesCount++;
                        if (indexBrush >= m_Brushes.Length)
                        {
                            indexBrush = 0;
                        }
                    }

                    // seriesCount is zero only when no series was drawn, which cannot happen after
                    // the checks above, so titles are normally drawn.
                    if (seriesCount == 0)
                    {
                        graph.DrawRectangle(Pens.Black,
                        m_HorizontalMargin,
                        m_VerticalMargin,
                        (float)(m_ChartWidth + (m_HorizontalMargin - 5)),
                        (float)(m_ChartHeight + m_VerticalMargin));
                        graph.DrawString(Telbetor.Properties.Resources.M_NoDataToDisplay,
                            new Font(FontFamily.GenericSansSerif, 12),
                            Brushes.Black,
                            m_HorizontalMargin + 15,
                            m_VerticalMargin + 40);
                    }
                    else
                    {
                        // Titles are drawn last so that they sit on top of the plotted series.
                        SetTitlesOnTheChart(graph);
                    }
                }
            }
            // The Graphics from CreateGraphics is disposed on both normal exit paths, here and
            // before the early return.
            graph.Dispose();
        }

        /// <summary>
        // method drawing a pie chart
        /// </summary>
        public void DrawPieChart()
        {
            // total is the sum of all slices; currValue accumulates slice values, and prevTotal
            // and currTotal hold the start and end angle, in degrees, of the current slice.
            double total = 0d,
                prevTotal = 0d,
                currTotal = 0d,
                currValue = 0d;

            // The pie legend starts at y = 40 and moves down 15 pixels per slice.
            int legendTop = m_VerticalMargin + 20,
                indexBrush = 0;

            PrepareLayoutSize();
            Graphics graph = CreateGraphics();
            graph.Clear(Color.White);
            Pen pen = new Pen(Color.Black, 2);
            Rectangle rect = new Rectangle(0, 0, Width, Height);
            graph.DrawRectangle(pen, rect);

            // A grey frame marks the plot area that the pie sits inside.
            pen = new Pen(Color.Gray);
            rect = new Rectangle(m_HorizontalMargin - 5, m_VerticalMargin, (int)m_ChartWidth, (int)m_ChartHeight);
            graph.DrawRectangle(pen, rect);
            graph.DrawRectangle(pen, rect);

            foreach (double i in m_PieValues)
            {
                total += i;
            }

            // No slices and a zero sum each get their own message, since the slice angles below
            // divide by the sum.
            if (m_PieValues.Count == 0)
            {
                graph.DrawString(Telbetor.Properties.Resources.M_NoDataToDisplay,
                    new Font(FontFamily.GenericSansSerif, 12),
                    m_ChartTitleColor,
                    (float)(m_ChartWidth / 2 - Telbetor.Properties.Resources.M_ValuesEqualsZero.Length * 3),
                    (float)(m_ChartHeight / 2));
            }
            else if (total == 0)
            {
                graph.DrawString(Telbetor.Properties.Resources.M_ValuesEqualsZero ,
                    new Font(FontFamily.GenericSansSerif, 12),
                    m_ChartTitleColor,
                    (float)(m_ChartWidth / 2 - Telbetor.Properties.Resources.M_ValuesEqualsZero.Length * 3),
                    (float)(m_ChartHeight / 2));
            }
            else
            {

                double scale;
                double offsetX = m_HorizontalMargin - 5;
                double offsetY = m_VerticalMargin;

                // The pie is a circle whose diameter is the plot's shorter side, centred along the
                // longer one; for example, a 161×195 area gives diameter 161 and a top y of 20 +
                // (195 − 161) / 2 = 37.
                if (m_ChartWidth < m_ChartHeight)
                {
                    scale = m_ChartWidth;
                    offsetY = m_ChartHeight - scale + m_VerticalMargin - ((m_ChartHeight- scale)/2);
                }
                else
                {
                    scale = m_ChartHeight;
                    offsetX = m_ChartWidth - scale + (m_HorizontalMargin - 5) - ((m_ChartWidth - scale) / 2);
                }

                // Angles are cumulative fractions of 360°. For example, values 1, 1 and 2 (sum 4)
                // give slices 0–90°, 90–180° and 180–360°, measured clockwise from the positive x
                // axis as GDI+ does.
                for (int i = 0; i < m_PieValues.Count; i++)
                {
                    currValue += (double)m_PieValues[i];
                    prevTotal = currTotal;
                    currTotal = (currValue / total) * 360;
                    graph.FillPie(m_Brushes[indexBrush],
                        (float)offsetX,
                        (float)offsetY,
                        (float)scale,
                        (float)scale,
                        (float)prevTotal,
                        (float)(currTotal - prevTotal ));

                    // The legend colour square sits at x = m_ChartWidth + 80, and its text 15
                    // pixels further right at m_ChartWidth + 95.
                    Rectangle sqareRect = new Rectangle((int)m_ChartWidth + m_HorizontalMargin + 15, 
                                                        legendTop, 
                                                        10, 
                                                        10);
                    graph.FillRectangle(m_Brushes[indexBrush], sqareRect);
                    // The legend text shows the name and the raw slice value, not a percentage.
                    graph.DrawString(m_PieNames[i] + "  (" + m_PieValues[i].ToString() + ")",
                        new Font(FontFamily.GenericSansSerif, 7),
                        Brushes.Black,
                        (float)( (m_ChartWidth + 60 + 20 + 10) + 5),
                        legendTop);

                    legendTop += 15;
                    indexBrush++;
                    if (indexBrush >= m_Brushes.Length)
                    {
                        indexBrush = 0;
                    }
                }
                // Titles are drawn only when slices were drawn; for a pie, SetTitlesOnTheChart
                // draws the chart title but no axis titles.
                SetTitlesOnTheChart(graph);
            }
            graph.Dispose();
        }

        /// <summary>
        /// method restoring the original size of the control
        /// </summary>
        public void ResizeToOriginal()
        {
            // Only shrinks: a control already smaller than 320×240 keeps its size, and nothing is
            // redrawn here.
            if (Width > m_OriginalWidth)
            {
                Width = m_OriginalWidth;
            }

            if (Height > m_OriginalHeight)
            {
                Height = m_OriginalHeight;
            }
        }
        
        /// <summary>
        /// method clearing the values drawn on the chart
        /// </summary>
        public bool ClearValuesForChart()
        {
            // Clears only the line, column and scatter series and leaves pie data in place; it
            // always returns true, and the chart changes only on the next draw.
            m_Values.Clear();
            return true;
        }

        /// <summary>
        /// Method of loading values on the chart
        /// 
        /// </summary>
        /// <param name="name">series name</param>
        /// <param name="values">array of values</param>
        public bool LoadValuesForChart(string name, double[] values)
        {
            bool result = false;
            // The values are copied into a new named list, so later changes to the caller's array
            // do not reach the chart.
            ValuesList valueArray = new ValuesList(name);
            if(values != null) { 
                valueArray.AddRange(values);
            }
            else
            {
                throw new ArgumentNullException("values");
            }

            // The series is appended only when it has at least one value and a non-empty name.
            // Otherwise ArgumentNullException for name is thrown, also when the array is empty, so
            // the method either returns true or throws.
            if (valueArray.Count > 0 && !string.IsNullOrEmpty(name))
            {
                // Nothing is drawn here; the series appears on the next DrawChart call or the next
                // Paint of the parent.
                m_Values.Add(valueArray);
                result = true;
            }
            else
            {
                throw new ArgumentNullException("name");
            }
            return result;
        }

        /// <summary>
        /// Method of loading values on the pie chart
        /// 
        /// </summary>
        /// <param name="values">array of values</param>
        /// <param name="names">array of value names</param>
        public bool LoadValuesForPie(double[] values, string[] names)
        {
            bool result = false;

            // Arrays of different lengths return false and leave the previous pie data untouched.
            if (values.Length == names.Length)
            {
                // Both lists are emptied before refilling, so each call replaces the pie rather
                // than adding to it, and an exception below leaves them empty.
                m_PieValues.Clear();
                m_PieNames.Clear();
                
                if (values != null)
                {
                    foreach (double value in values)
                    {
                        // Equals treats NaN as equal to NaN, unlike ==, so this test catches NaN
                        // values; the values before the NaN are discarded when it throws.
                        if (!value.Equals(double.NaN))
                        {
                            m_PieValues.Add(value);
                        }
                        else
                        {
                            m_PieValues.Clear();
                            throw new ArgumentNullException("values");
                        }
                    }
                    // Reached only when every value was accepted.
                    result = true;
                }
                // Names are copied in the same order as the values, so m_PieNames[i] labels
                // m_PieValues[i].
                if (names != null && result && values.Length == names.Length)
                {
                    foreach (string name in names)
                    {
                      
                        m_PieNames.Add(name);
                    }
                }
                else
                {
                    result = false;
                }
            }
            return result;
        }

        #region private methods

        /// <summary>
        /// chart attached to the control border 
        /// </summary> 
        private void Chart_Load(object sender, EventArgs e)
        {
            // draw a chart
            HorizontalLines = true;
            // The grid settings are fixed at load, with horizontal lines on and vertical lines
            // off, overriding any values set earlier.
            VerticalLines = false; 

            if (ChartType == ChartTypes.Pie)
            {
                DrawPieChart();
            }
            else
            {
                DrawChart();
            }
            
            // The handlers are attached after the first draw. Parent must already be set here, and
            // from then on each Paint of the parent redraws the chart.
            m_LabelResize.MouseDown += new MouseEventHandler(LabelResize_MouseDown);
            m_LabelResize.MouseMove += new MouseEventHandler(LabelResize_MouseMove);
            Parent.Paint += new PaintEventHandler(Parent_Paint);
        }

        /// <summary>
        /// updating drawing after a form is redraw
        /// </summary> 
        private void Parent_Paint(object sender, PaintEventArgs e)
        {
            // Skipped in the designer. At run time the chart redraws whenever the parent paints,
            // because drawing through CreateGraphics is not retained by the control.
            if (!DesignMode)
            {
                if (ChartType == ChartTypes.Pie)
                {
                    DrawPieChart();
                }
                else
                {
                    DrawChart();
                }
            }
        }

        /// <summary>
        /// changing control size after the mouse is moved over a dedicated tag
        /// </summary> 
        private void LabelResize_MouseMove(object sender, MouseEventArgs e)
        {
            // Resizes only while the left button is held, and redraws immediately after each size
            // change.
            if (e.Button == MouseButtons.Left)
            {
                Point point = Control.MousePosition;
                point.Offset(m_MouseOffset.X, m_MouseOffset.Y);
                // The X offset is added and then subtracted, so the width is the screen mouse X
                // minus Parent.Location.X and Left.
                Width = point.X - Parent.Location.X - Left - m_MouseOffset.X;
                // The stored Y offset is −e.Y and enters twice, so the height is mouse Y −
                // Parent.Location.Y − Top − 2 × the y clicked inside the label.
                Height = point.Y - Parent.Location.Y - Top + m_MouseOffset.Y;

                if (ChartType == ChartTypes.Pie)
                {
                    DrawPieChart();
                }
                else
                {
                    DrawChart();
                }
            }
        }

        /// <summary>
        /// method invoked after the mouse button is pressed
        /// </summary> 
        private void LabelResize_MouseDown(object sender, MouseEventArgs e)
        {
            // The Y offset is stored negated, and LabelResize_MouseMove relies on that sign.
            m_MouseOffset = new Point(e.X, -e.Y);
        }

        /// <summary>
        /// method sets up the size of parts of the controls
        /// </summary>
        private void PrepareLayoutSize()
        {
            // Enlarges the control to at least 300×200 before measuring, so the plot area never
            // falls below 100×150.
            if (Width < m_MinimumWidthSize)
            {
                Width = m_MinimumWidthSize;
            }
            if (Height < m_MinimumHeightSize)
            {
                Height = m_MinimumHeightSize;
            }
            // 200 pixels of width go to the left margin and the legend on the right, and 50 pixels
            // of height to the top margin and the X labels; for example, 361×245 gives a 161×195
            // plot.
            m_ChartWidth = Width - (m_VerticalMargin + 180);
            m_ChartHeight = Height - (m_HorizontalMargin - 15);
        }

        /// <summary>
        /// method responsible for displaying titles
        /// </summary>
        /// <param name="graph">drawing area control</param>
        private void SetTitlesOnTheChart(Graphics graph)
        {
            // The title is drawn at y = 2 and centred roughly by allowing 2 pixels per character
            // over the span from the left margin to the plot's right edge plus 20.
            if (!string.IsNullOrEmpty(ChartTitle))
            {
                graph.DrawString(ChartTitle,
                        new Font(FontFamily.GenericSansSerif, 9, FontStyle.Bold),
                        m_ChartTitleColor,
                        (int)((m_HorizontalMargin - 5 + m_ChartWidth + m_VerticalMargin - ChartTitle.Length * 2) / 2),
                        2);
            }

            if (ChartType != ChartTypes.Pie)
            {
                if (!string.IsNullOrEmpty(XAxisTitle))
                {
                    // The X title sits 13 pixels below the axis, centred on the plot by allowing 3
                    // pixels per character.
                    graph.DrawString(XAxisTitle,
                        new Font(FontFamily.GenericSansSerif, 7),
                        m_XAxisTitleColor,
                        (int)((2 * (m_HorizontalMargin - 5) + m_ChartWidth - XAxisTitle.Length * 3) / 2),
                        (int)(m_VerticalMargin + m_ChartHeight + 13));
                }

                if (!string.IsNullOrEmpty(YAxisTitle))
                {
                    // DirectionVertical turns the Y title vertical; it is placed at x = 4 and
                    // centred on the plot height by allowing 3 pixels per character.
                    StringFormat strFormat = new StringFormat();
                    strFormat.FormatFlags = StringFormatFlags.DirectionVertical;

                    graph.DrawString(YAxisTitle,
                        new Font(FontFamily.GenericSansSerif, 7),
                        m_YAxisTitleColor,
                        4,
                        (int)((m_ChartHeight - YAxisTitle.Length * 3) / 2),
                        strFormat);
                }
            }

            // Keeps the resize label in the bottom-right corner after every draw that reaches the
            // titles.
            m_LabelResize.Left = Width - m_LabelResize.Width;
            m_LabelResize.Top = Height - m_LabelResize.Height; ;
        }

        /// <summary>
        /// Method draws one slot
        /// 
        /// </summary>
        /// <param name="graph">drawing area control</param>
        private void DrawColumn(Graphics graph, List<double> values, string name, Brush brush, ref int legendTop, int column)
        {
            // isRectangle makes the legend entry appear once, on the first value; legendLeft
            // serves both as the legend's x offset and as the amount legendTop advances.
            bool isRectangle = false;
            int legendLeft = 15;

            if (values.Count > 0)
            {
                Point[] points = new Point[values.Count];
                for (int i = 0; i < values.Count; i++)
                {
                    points[i].X = (int)((i + 1) * m_StepX + m_HorizontalMargin);
                    // Maps the value to 0–100 % of the range. For example, minimum 0, maximum 10
                    // and value 5 give 50 %, so y = 20 + 195 × 50 / 100 = 117 in a 195-pixel plot.
                    double percent = (100 * (values[i] - m_MinimumValue)) / (m_MaximumValue - m_MinimumValue);
                    points[i].Y = (int)(m_VerticalLineMax + m_ChartHeight * (100 - percent) / 100);
                    // Each series shifts its 7-pixel bars right by 7 pixels per earlier series, so
                    // series 0 starts at the point x and series 2 at x + 14.
                    int nextStep = ((points[i].X + (column * 7)));
                    if (!(double.IsNaN(values[i])))
                    {
                        // The bar runs from the value's y down to the X axis at m_ChartHeight +
                        // 20, so the minimum value gets zero height.
                        graph.FillRectangle(brush,
                            nextStep,
                            points[i].Y,
                            7,
                            (float)(m_ChartHeight + m_VerticalMargin - (m_VerticalLineMax + m_ChartHeight * (100 - percent) / 100)));
                    }

                    if (!isRectangle)
                    {
                        Rectangle rect = new Rectangle(
                            (int)m_ChartWidth + (m_HorizontalMargin + legendLeft),
                            legendTop,
                            10,
                            10);
                        graph.FillRectangle(brush, rect);
                        graph.DrawString(
                            name,
                            new Font(FontFamily.GenericSansSerif, 7),
                            Brushes.Black,
                            (float)(m_ChartWidth + m_HorizontalMargin + 30),
                            legendTop);
                        legendTop += legendLeft;
                        isRectangle = true;
                    }
                }
            }
        }

        /// <summary>
        /// Method draws one set of points for a line chart
        /// 
        /// </summary>
        /// <param name="graph">drawing area control</param>
        private void DrawLine(Graphics graph, List<double> values, string name, Brush brush, ref int legendTop, bool rectangle)
        {
            // Draws point markers when rectangle is true, plus one polyline joining all non-NaN
            // values; it relies on the range and step fields set by DrawChart.
            Pen linePen = new Pen(brush, 1);
            Point[] points = new Point[values.Count];
            bool isRectangle = false;
            int legendLeft = 15;

            for (int i = 0; i < values.Count; i++)
            {
                points[i].X = (int)((i + 1) * m_StepX + m_HorizontalMargin);
                // Same mapping as DrawColumn: the minimum lands on the X axis and the maximum on
                // the plot top.
                double percent = (100 * (values[i] - m_MinimumValue)) / (m_MaximumValue - m_MinimumValue);
                points[i].Y = (int)(m_VerticalLineMax + m_ChartHeight * (100 - percent) / 100);

                if (!values[i].Equals(double.NaN))
                {
                    if (rectangle)
                    {
                        graph.FillRectangle(brush, points[i].X - 2, points[i].Y - 2, 5, 5);
                    }
                }
                else
                {
                    // int.MinValue marks a NaN point so that the polyline pass below can drop it.
                    points[i].Y = int.MinValue;
                }
                // The legend is drawn on the first pass only, so an empty series gets no legend
                // entry and legendTop does not move.
                if (!isRectangle)
                {
                    Rectangle rect = new Rectangle(
                        (int)m_ChartWidth + m_HorizontalMargin + legendLeft,
                        legendTop,
                        10,
                        10);
                    graph.FillRectangle(brush, rect);
                    graph.DrawString(
                        name,
                        new Font(FontFamily.GenericSansSerif, 7),
                        Brushes.Black,
                        (float)(m_ChartWidth + m_HorizontalMargin + 30),
                        legendTop);
                    legendTop += legendLeft;
                    isRectangle = true;
                }
            }
            int realValueCounter = 0;
            for (int i = 0; i < values.Count; i++)
            {
                if (!double.IsNaN(values[i]))
                {
                    realValueCounter++;
                }
            }
            // DrawLines needs at least two points, so a series with fewer than two real values
            // gets at most its markers.
            if (realValueCounter > 1)
            {
                // Change all the NaN values counting at the graph drawing, to fix the gaps at the serries rendering when there was NaN at the points array
                Point[] graphicalPoints = new Point[realValueCounter];
                int pointsCounter = 0;
                // Filters the marked points out, so the neighbours of a NaN are joined directly;
                // for example, 1, NaN, 3 draws one segment from the first point to the third.
                foreach (Point point in points)
                {
                    if (point.Y != int.MinValue)
                        graphicalPoints[pointsCounter++] = point;
                }

                graph.DrawLines(linePen, graphicalPoints);
            }            
        }

        /// <summary>
        /// Method draws one set of points for a scatter chart
        /// 
        /// </summary>
        /// <param name="graph">drawing area control</param>
        private void DrawPoints(Graphics graph, List<double> values, string name, Brush brush, ref int legendTop)
        {
            // Scatter variant of DrawLine, with the same mapping and legend but markers only; NaN
            // values are left undrawn.
            Point[] points = new Point[values.Count];
            bool isRectangle = false;
            int legendLeft = 15;
            for (int i = 0; i < values.Count; i++)
            {
                points[i].X = (int)((i + 1) * m_StepX + m_HorizontalMargin);
                double percent = (100 * (values[i] - m_MinimumValue)) / (m_MaximumValue - m_MinimumValue);
                points[i].Y = (int)(m_VerticalLineMax + m_ChartHeight * (100 - percent) / 100);

                if (!values[i].Equals(double.NaN))
                {
                    graph.FillRectangle(brush, points[i].X - 2, points[i].Y - 2, 5, 5);
                }
                if (!isRectangle)
                {
                    Rectangle rect = new Rectangle(
                        (int)m_ChartWidth + m_HorizontalMargin + legendLeft,
                        legendTop,
                        10,
                        10);
                    graph.FillRectangle(brush, rect);
                    graph.DrawString(
                        name,
                        new Font(FontFamily.GenericSansSerif, 7),
                        Brushes.Black,
                        (float)(m_ChartWidth + m_HorizontalMargin + 30),
                        legendTop);
                    legendTop += legendLeft;
                    isRectangle = true;
                }
            }
        }

        #endregion private methods

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on an explicit Dispose, then lets UserControl
            // release the rest.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the resize label starts hidden at 341,229, and Load is wired to
        /// Chart_Load, which performs the first draw.
        /// </summary>
        private void InitializeComponent()
        {
            m_LabelResize = new Label();
            SuspendLayout();
            // 
            // m_LabelResize
            // 
            m_LabelResize.BackColor = Color.Black;
            m_LabelResize.BorderStyle = BorderStyle.FixedSingle;
            m_LabelResize.Cursor = Cursors.SizeAll;
            m_LabelResize.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            m_LabelResize.ForeColor = Color.White;
            m_LabelResize.Location = new Point(341, 229);
            m_LabelResize.Name = "m_LabelResize";
            m_LabelResize.Size = new Size(20, 16);
            m_LabelResize.TabIndex = 0;
            m_LabelResize.TextAlign = ContentAlignment.MiddleCenter;
            m_LabelResize.Visible = false;
            // 
            // Chart
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(m_LabelResize);
            Name = "Chart";
            Size = new Size(361, 245);
            Load += new EventHandler(Chart_Load);
            ResumeLayout(false);
        }

        #endregion
    }
    ///<summary>
    ///class defining a series of values to be drawn on the chart
    ///<summary>
    public class ValuesList : List<double>
    {
        /// <summary>
        /// Series name, shown as the legend text by the series drawers; it is not checked here, and
        /// only LoadValuesForChart rejects empty names.
        /// </summary>
        private string m_Name;

        /// <summary>
        /// creates an instance of values series
        /// </summary>
        /// <param name="name">series name</param>
        public ValuesList(string name)
        {
            m_Name = name;
        }

        /// <summary>
        /// the series name
        /// </summary>
        public string Name
        {
            get
            {
                return m_Name;
            }

            set
            {
                m_Name = value;
            }
        }
    }
}
