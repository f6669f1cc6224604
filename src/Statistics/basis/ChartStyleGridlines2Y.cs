/*
 * Lays out and draws a WPF chart frame that has a second Y axis on the right. It sizes and
 * positions the inherited ChartCanvas inside TextCanvas, then draws a border box, interior
 * gridlines, tick marks on the bottom, left and right axes, and labels placed on TextCanvas. Axis
 * ranges, ChartCanvas and the point-mapping methods NormalizePoint and NormalizePoint2Y come from
 * the ChartStyle2Y base. Callers set TextCanvas, with a numeric Width and Height, and the ranges
 * before calling AddChartStyle, which also fills the four TextBlocks it is given. AddLinePattern
 * styles whichever Line the shared gridline field holds at that moment.
 */
using EVVOTIX.BLL.CommonServices;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace EVVOTIX.Statistics.basis
{
    internal class ChartStyleGridlines2Y : ChartStyle2Y
    {
        private string title;
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        private string xLabel;
        public string XLabel
        {
            get { return xLabel; }
            set { xLabel = value; }
        }

        private string yLabel;
        public string YLabel
        {
            get { return yLabel; }
            set { yLabel = value; }
        }

        private string y2Label;
        public string Y2Label
        {
            get { return y2Label; }
            set { y2Label = value; }
        }


        /// <summary>
        /// Solid starts at 1, so the field's unset value 0 matches no member, and AddLinePattern's
        /// default branch leaves such lines solid.
        /// </summary>
        public enum GridlinePatternEnum { Solid = 1, Dash, Dot, DashDot };

        private GridlinePatternEnum gridlinePattern;
        public GridlinePatternEnum GridlinePattern
        {
            get { return gridlinePattern; }
            set { gridlinePattern = value; }
        }




        
        // Ticks on axes
        private double xTick = 1;
        /// <summary>
        /// Step in data units between X ticks, X labels and vertical gridlines. It must be
        /// positive, or the X loops in AddChartStyle never end.
        /// </summary>
        public double XTick
        {
            get { return xTick; }
            set { xTick = value; }
        }


        /// <summary>
        /// With the default step 0.5 and a range of 0 to 2, ticks fall at 0, 0.5, 1, 1.5 and 2, and
        /// interior gridlines at 0.5, 1 and 1.5.
        /// </summary>
        private double yTick = 0.5;
        public double YTick
        {
            get { return yTick; }
            set { yTick = value; }
        }


        // Grid settings
        private Brush gridlineColor = Brushes.LightGray;
        public Brush GridlineColor
        {
            get { return gridlineColor; }
            set { gridlineColor = value; }
        }


        /// <summary>
        /// Margins in TextCanvas pixels around ChartCanvas. AddChartStyle recomputes leftOffset and
        /// rightOffset from label widths, while bottomOffset keeps 15.
        /// </summary>
        private double leftOffset = 20;
        private double bottomOffset = 15;
        private double rightOffset = 10;


        /// <summary>
        /// Hosts every axis label, and its Width and Height bound the chart, so it must be set
        /// before AddChartStyle runs.
        /// </summary>
        private Canvas textCanvas;
        public Canvas TextCanvas
        {
            get { return textCanvas; }
            set { textCanvas = value; }
        }



        /// <summary>
        /// IsXGrid switches the horizontal lines drawn at Y ticks, and IsYGrid the vertical lines
        /// drawn at X ticks.
        /// </summary>
        private bool isXGrid = true;
        public bool IsXGrid
        {
            get { return isXGrid; }
            set { isXGrid = value; }
        }

        private bool isYGrid = true;
        public bool IsYGrid
        {
            get { return isYGrid; }
            set { isYGrid = value; }
        }



        /// <summary>
        /// Shared with AddLinePattern, which styles whatever Line this field holds; AddChartStyle
        /// assigns a fresh Line before each call.
        /// </summary>
        private Line gridline = new Line();



        // Constructor
        public ChartStyleGridlines2Y()
        {
            // Placeholder labels. AddChartStyle searches YLabel and Y2Label for keywords to choose
            // the Y2 range and the label names, and these defaults match none of them.
            title = "Title";
            xLabel = "X Axis";
            yLabel = "Y Axis";
            y2Label= "Y2 Axis";
        }



        /// <summary>
        /// Builds the whole frame in a fixed order: it measures labels to get the side margins,
        /// places and sizes ChartCanvas, then draws the box, gridlines, ticks and labels, and
        /// finally fills the text boxes. Each call adds new children to both canvases.
        /// </summary>
        public void AddChartStyle(TextBlock tbTitle, TextBlock tbXLabel, TextBlock tbYLabel, TextBlock tbY2Label)
        {
            Point tickPoint = new Point();
            Line tickLine = new Line();
            double maxTextWidth = 0;

            TextBlock textBlock = new TextBlock();
            Size size = new Size();

            // Calculate Right Offset

            if(Y2Label.Contains("Simulator"))
            {
                // Replaces any caller-set Y2max: 50 when Y2Label mentions the simulator, otherwise
                // 70. These are where the simulator and group name tables below stop.
                Y2max = 50;
            }
            else
            {
                Y2max = 70;
            }

            // Measures each right-axis value at unlimited size to find the widest one. The width
            // comes from the raw number, not from the G or S name that is drawn later.
            for (double i = Y2min; i <= Y2max; i += Y2Tick)
            {

                tickPoint = NormalizePoint2Y(new Point(Xmax, i));

                textBlock = new TextBlock();
                textBlock.Text = i.ToString();
                textBlock.TextAlignment = TextAlignment.Left;
                textBlock.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                size = textBlock.DesiredSize;
                if (maxTextWidth < size.Width) maxTextWidth = size.Width;
            }
            // For example, a widest label of 18 px gives a rightOffset of 28.
            rightOffset = maxTextWidth + 10;

            // Calculate Left Offset
            for (double i = Ymin; i <= Ymax; i += YTick)
            {
                tickPoint = NormalizePoint(new Point(Xmin, i));

                textBlock = new TextBlock();
                textBlock.Text = i.ToString();
                textBlock.TextAlignment = TextAlignment.Right;
                textBlock.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                size = textBlock.DesiredSize;
                if (maxTextWidth < size.Width) maxTextWidth = size.Width;
            }
            // maxTextWidth is not reset between the two loops, so leftOffset is 5 plus the widest
            // label of either axis. For example, a Y2 width of 18 and a Y width of 12 give 23.
            leftOffset = maxTextWidth + 5;


            // Set the position of the chart box
            Canvas.SetLeft(ChartCanvas, leftOffset);
            Canvas.SetBottom(ChartCanvas, bottomOffset);
            // For example, 400 - 23 - 28 = 349. A TextCanvas Width left as NaN turns this and
            // every later position into NaN.
            ChartCanvas.Width = TextCanvas.Width - leftOffset - rightOffset;
            // The top reserve is half the height of the last label measured, which is the final
            // left-axis value.
            ChartCanvas.Height = TextCanvas.Height - bottomOffset - (size.Height / 2);

            // Add the box
            Rectangle box = new Rectangle();
            box.Stroke = Brushes.Black;
            box.Width = ChartCanvas.Width;
            box.Height = ChartCanvas.Height;
            // The box already draws all four edges, which is why the gridline loops below skip the
            // minimum and maximum values.
            ChartCanvas.Children.Add(box);

            // Add the gridlines Y
            if (IsYGrid == true)
            {
                // Draws vertical lines at interior X values only. With Xmin 0, Xmax 5 and XTick 1,
                // they fall at 1, 2, 3 and 4.
                for (double i = Xmin + XTick; i < Xmax; i += XTick)
                {
                    gridline = new Line();
                    // Called after the new Line is assigned, so the styling lands on this line and
                    // not on the previous one.
                    AddLinePattern();
                    gridline.X1 = NormalizePoint(new Point(i, Ymin)).X;
                    gridline.Y1 = NormalizePoint(new Point(i, Ymin)).Y;
                    gridline.X2 = NormalizePoint(new Point(i, Ymax)).X;
                    gridline.Y2 = NormalizePoint(new Point(i, Ymax)).Y;
                    ChartCanvas.Children.Add(gridline);
                }
            }

            // Add the gridlines X
            if (IsXGrid == true)
            {
                // Draws horizontal lines at interior Y values only, in the same way as the
                // vertical ones.
                for (double i = Ymin + YTick; i < Ymax; i += YTick)
                {
                    gridline = new Line();
                    AddLinePattern();
                    gridline.X1 = NormalizePoint(new Point(Xmin, i)).X;
                    gridline.Y1 = NormalizePoint(new Point(Xmin, i)).Y;
                    gridline.X2 = NormalizePoint(new Point(Xmax, i)).X;
                    gridline.Y2 = NormalizePoint(new Point(Xmax, i)).Y;
                    ChartCanvas.Children.Add(gridline);
                }
                
            }


            // Both ends are included, so Xmin 0 to Xmax 5 at step 1 gives six ticks and six
            // labels.
            for (double i = Xmin; i <= Xmax; i += xTick)
            {
                // Add ticks on the X-axis
                tickPoint = NormalizePoint(new Point(i, Ymin));

                tickLine = new Line();
                tickLine.Stroke = Brushes.Black;
                tickLine.X1 = tickPoint.X;
                tickLine.Y1 = tickPoint.Y;
                tickLine.X2 = tickPoint.X;
                tickLine.Y2 = tickPoint.Y - 5;
                ChartCanvas.Children.Add(tickLine);

                // Add labels on the X-axis
                textBlock = new TextBlock();
                textBlock.Text = i.ToString();
                textBlock.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                size = textBlock.DesiredSize;
                TextCanvas.Children.Add(textBlock);
                // Adding leftOffset turns ChartCanvas coordinates into TextCanvas coordinates, and
                // subtracting half the width centres the label under its tick.
                Canvas.SetLeft(textBlock, leftOffset + tickPoint.X - size.Width / 2);
                Canvas.SetTop(textBlock, tickPoint.Y + 2 + size.Height / 2);
            }

            // Add ticks on the Y-axis
            for (double i = Ymin; i <= Ymax; i += YTick)
            {
                tickPoint = NormalizePoint(new Point(Xmin, i));

                tickLine = new Line();
                tickLine.Stroke = Brushes.Black;
                tickLine.X1 = tickPoint.X;
                tickLine.Y1 = tickPoint.Y;
                tickLine.X2 = tickPoint.X + 5;
                tickLine.Y2 = tickPoint.Y;
                ChartCanvas.Children.Add(tickLine);
                
                // Add labels on the Y-axis
                textBlock = new TextBlock();
                // Left labels get text only when YLabel contains "Panier"; otherwise Text stays
                // empty and the left axis shows no numbers. Matching uses i.ToString(), so only
                // values printing exactly as 110 to 300 are named, for example Ymin 100 with YTick
                // 10. The value 100 is kept blank.
                if(YLabel.Contains("Panier"))
                {
                    switch (i.ToString())
                    {
                        case "100":
                            textBlock.Text = "";
                            break;
                        case "110":
                            textBlock.Text = "PXX";
                            break;
                        case "120":
                            textBlock.Text = "P12";
                            break;
                        case "130":
                            textBlock.Text = "P13";
                            break;
                        case "140":
                            textBlock.Text = "P14";
                            break;
                        case "150":
                            textBlock.Text = "P15";
                            break;
                        case "160":
                            textBlock.Text = "P16";
                            break;
                        case "170":
                            textBlock.Text = "P17";
                            break;
                        case "180":
                            textBlock.Text = "P18";
                            break;
                        case "190":
                            textBlock.Text = "P19";
                            break;
                        case "200":
                            textBlock.Text = "P20";
                            break;
                        case "210":
                            textBlock.Text = "P21";
                            break;
                        case "220":
                            textBlock.Text = "P22";
                            break;
                        case "230":
                            textBlock.Text = "P23";
                            break;
                        case "240":
                            textBlock.Text = "P24";
                            break;
                        case "250":
                            textBlock.Text = "P25";
                            break;
                        case "260":
                            textBlock.Text = "P26";
                            break;
                        case "270":
                            textBlock.Text = "P27";
                            break;
                        case "280":
                            textBlock.Text = "P28";
                            break;
                        case "290":
                            textBlock.Text = "P29";
                            break;
                        case "300":
                            textBlock.Text = "P30";
                            break;
                        default:
                            break;
                    }
                }

                byte decalage = 25;

                textBlock.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                size = textBlock.DesiredSize;
                textBlock.FontSize = 10;
                TextCanvas.Children.Add(textBlock);
                // SetRight measures from the right edge of TextCanvas, so each label's right side
                // sits ChartCanvas.Width + 25 px in from that edge.
                Canvas.SetRight(textBlock, ChartCanvas.Width + decalage);


                // The label top sits 1 px above the tick's Y value, with no offset for the chart's
                // own top position.
                Canvas.SetTop(textBlock, tickPoint.Y - 1);
            }

            // Add ticks on the Y2-axis
            for (double i = Y2min; i <= Y2max; i += Y2Tick)
            {
                // Right-axis ticks are mapped through NormalizePoint2Y at Xmax and point 5 px
                // leftward into the chart.
                tickPoint = NormalizePoint2Y(new Point(Xmax, i));

                tickLine = new Line();
                tickLine.Stroke = Brushes.Black;
                tickLine.X1 = tickPoint.X;
                tickLine.Y1 = tickPoint.Y;
                tickLine.X2 = tickPoint.X - 5;
                tickLine.Y2 = tickPoint.Y;
                ChartCanvas.Children.Add(tickLine);

                // Add labels on the Y2-axis
                textBlock = new TextBlock();
                // Both keyword checks run, so a label containing both "Groupe" and "Simulator"
                // ends up with the simulator name. Values not listed, such as 0, stay blank.
                if (Y2Label.Contains("Groupe"))
                {
                    switch (i.ToString())
                    {
                        case "10":
                            textBlock.Text = "G1";
                            break;
                        case "20":
                            textBlock.Text = "G2";
                            break;
                        case "30":
                            textBlock.Text = "G3";
                            break;
                        case "40":
                            textBlock.Text = "G4";
                            break;
                        case "50":
                            textBlock.Text = "G5";
                            break;
                        case "60":
                            textBlock.Text = "G6";
                            break;
                        case "70":
                            textBlock.Text = "G7";
                            break;
                        default:
                            break;
                    }
                }
                if (Y2Label.Contains("Simulator"))
                {
                    switch (i.ToString())
                    {
                        case "10":
                            textBlock.Text = "S03";
                            break;
                        case "20":
                            textBlock.Text = "S20";
                            break;
                        case "30":
                            textBlock.Text = "S55";
                            break;
                        case "40":
                            textBlock.Text = "S75";
                            break;
                        case "50":
                            textBlock.Text = "S90";
                            break;
                        default:
                            break;
                    }
                }


                byte decalage = 25;

                textBlock.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                size = textBlock.DesiredSize;
                textBlock.FontSize = 10;
                TextCanvas.Children.Add(textBlock);
                // SetLeft puts the label's left side ChartCanvas.Width + 25 px from the left edge
                // of TextCanvas.
                Canvas.SetLeft(textBlock, ChartCanvas.Width + decalage);

                Canvas.SetTop(textBlock, tickPoint.Y - 1);
            }

            // Fill the text boxes
            tbTitle.Text = Title;
            // Title styling is fixed here: the colour from BigService.BrushFromHex, size 18, bold
            // weight.
            tbTitle.Foreground = BigService.BrushFromHex("#D2AC47");
            tbTitle.FontSize = 18;
            tbTitle.FontWeight = FontWeights.Bold;
            tbXLabel.Text = XLabel;
            tbYLabel.Text = YLabel;
            tbY2Label.Text = Y2Label;


            // Set the position of the text
            tbXLabel.Margin = new Thickness(leftOffset - rightOffset + 2, 2, 2, 2);
            tbTitle.Margin = new Thickness(leftOffset - rightOffset + 2, 2, 2, 2);

        }
    
        /// <summary>
        /// Gives the current gridline a 1 px stroke in GridlineColor plus a dash pattern.
        /// StrokeDashArray entries scale with StrokeThickness, so at thickness 1, Dash means 4 px
        /// on and 3 px off. Solid and any unlisted value leave the dash array unset, which draws a
        /// solid line.
        /// </summary>
        public void AddLinePattern()
        {
            gridline.Stroke = GridlineColor;
            gridline.StrokeThickness = 1;

            switch (GridlinePattern)
            {
                case GridlinePatternEnum.Dash:
                    gridline.StrokeDashArray = new DoubleCollection(new List<double>() { 4, 3 });
                    break;

                case GridlinePatternEnum.Dot:
                    gridline.StrokeDashArray = new DoubleCollection(new List<double>() { 1, 2 });
                    break;

                case GridlinePatternEnum.DashDot:
                    gridline.StrokeDashArray = new DoubleCollection(new List<double>() { 4, 2, 1, 2 });
                    break;

                default:
                    break;
            }
        }

    }
}
