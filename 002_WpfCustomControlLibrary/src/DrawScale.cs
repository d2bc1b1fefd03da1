/*
 * Draws a row of scale numbers, 0 to 10, straight onto a canvas each time it renders: OnRender
 * passes its drawing context to DrawMeterScale, which lays out eleven white labels on one line.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace WpfCustomControlLibrary
{
    class DrawScale : Canvas
    {
        public DrawScale()
        {
            
        }

        private void DrawMeterScale(DrawingContext dc)
        {
            // i runs 1 to 11, so each label reads i - 1 (0 to 10) while x = i * 10 places the
            // labels from 10 to 110 at a fixed y of 16.6; for example, i = 4 draws "3" at (40,
            // 16.6).
            for (ushort i = 1; i <= 11; i++)
            {
                Point point = new Point(i * 10, 16.6);
                FormattedText formattedText = new FormattedText(Convert.ToString(i - 1),
                                                                System.Globalization.CultureInfo.GetCultureInfo("en-us"),
                                                                System.Windows.FlowDirection.LeftToRight,
                                                                new Typeface("TimesNewRoman"),
                                                                10, Brushes.White);
                dc.DrawText(formattedText, point);
            }
        }

        protected override void OnRender(System.Windows.Media.DrawingContext dc)
        {
            DrawMeterScale(dc);

            base.OnRender(dc);
        }
    }
}
