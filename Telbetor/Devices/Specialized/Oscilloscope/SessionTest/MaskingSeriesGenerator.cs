using OxyPlot;
using OxyPlot.Series;
using System.Collections.Generic;

namespace Telbetor.Devices.Specialized.Oscilloscope.SessionTest
{
    public class MaskingSeriesGenerator : MaskingSeriesGeneratorBase
    {
        public void GetMaskingSeries(Mask mask, AreaSeries Upper, AreaSeries Lower)
        {
            GetMaskingSeries(mask.OffsetX, mask.OffsetY, mask.PercentY, mask.RefPoints, Upper, Lower);
        }

        public void GetMaskingSeries(Mask mask, out List<DataPoint> upper, out List<DataPoint> lower)
        {            
            // X offset is turned into an index into the reference points, and both lines share it.
            int offsetXIndex = GetOffsetXInPoints(mask.OffsetX, mask.RefPoints);
            getUpperLimitSeries(mask.OffsetY, mask.PercentY, mask.RefPoints, offsetXIndex, out upper);
            getLowerLimitSeries(mask.OffsetY, mask.PercentY, mask.RefPoints, offsetXIndex, out lower);
        }

        public void GetMask(double offsetX, double offsetY, double percentY, List<DataPoint> refpoints, out Mask mask)
        {
            GetMaskingSeries(offsetX, offsetY, percentY, refpoints, out var Upper, out var Lower);

            // Установка значений координаты Y для верхней и нижней линии
            double valueY2Upper = GetUpperConstY2(refpoints, Upper);
            double valueY2Lower = GetLowerConstY2(refpoints, Lower);

            mask = new Mask(refpoints, valueY2Upper, valueY2Lower, percentY, offsetY, offsetX);
        }


        /// <summary>
        /// Функция задаёт отображаемые точки на осях X и Y, которые отражают смещения от точек маски
        /// </summary>
        /// <param name="offsetX"> Смещение от определенной точки по X</param>
        /// <param name="offsetY"> Смещение от определенной точки по Y</param>
        /// <param name="percentY">Относительное смещение точки по вертикали</param>
        /// <param name="refpoints">Точки маски</param>
        /// <param name="upper">Серия точек для верхней линии</param>
        /// <param name="lower">Серия точек для нижней линии</param>
        public void GetMaskingSeries(double offsetX, double offsetY, double percentY, List<DataPoint> refpoints, AreaSeries upper, AreaSeries lower)
        {
            GetMaskingSeries(offsetX, offsetY, percentY, refpoints, out var upperSeries, out var lowerSeries);

            // Установка значений координаты Y для верхней и нижней линии
            upper.ConstantY2 = GetUpperConstY2(refpoints, upperSeries);
            // Установка серии точек для верхней и нижней линии
            upper.ItemsSource = upper.ItemsSource ?? new List<DataPoint>();
            (upper.ItemsSource as List<DataPoint>).Clear();
            (upper.ItemsSource as List<DataPoint>).AddRange(upperSeries);

            // Установка значений координаты Y для верхней и нижней линии
            lower.ConstantY2 = GetLowerConstY2(refpoints, lowerSeries);
            // Установка серии точек для верхней и нижней линии
            lower.ItemsSource = lower.ItemsSource ?? new List<DataPoint>();
            (lower.ItemsSource as List<DataPoint>).Clear();
            (lower.ItemsSource as List<DataPoint>).AddRange(lowerSeries);
        }

        public void GetMaskingSeries(double offsetX, double offsetY, double percentY, List<DataPoint> refpoints, out List<DataPoint> upper, out List<DataPoint> lower)
        {
            int offsetXIndex = GetOffsetXInPoints(offsetX, refpoints);
            getUpperLimitSeries(offsetY, percentY, refpoints, offsetXIndex, out upper);
            getLowerLimitSeries(offsetY, percentY, refpoints, offsetXIndex, out lower);
        }
    }
}
