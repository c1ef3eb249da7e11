using OxyPlot;
using System.Collections.Generic;

namespace Telbetor.Devices.Specialized.Oscilloscope.SessionTest
{
    public class Mask
    {
        // Точки, образующие маску
        public List<DataPoint> RefPoints { get; private set; }

        /// <summary>
        /// Константы, ограничивающие верхнюю и нижнюю линии
        /// </summary>
        public double UpperConstantY { get; }

        public double LowerConstantY { get; }


        /// <summary>
        /// Относительное смещение линий по вертикали
        /// </summary>
        public double PercentY { get; set; }

        /// <summary>
        /// Смещение маски по вертикали
        /// </summary>
        public double OffsetY { get; }

        /// <summary>
        /// Смещение маски по горизонтали
        /// </summary>
        public double OffsetX { get; }


        /// <summary>
        /// Конструктор для создания маски с определёнными параметрами
        /// </summary>
        /// <param name="RefPoints">Точки, образующие маску</param>
        /// <param name="UpperConstantY">Константа, ограничивающая верхнюю линию</param>
        /// <param name="LowerConstantY">Константа, ограничивающая нижнюю линию</param>
        /// <param name="PercentY">Относительное смещение линий по вертикали</param>
        /// <param name="OffsetY">Смещение маски по вертикали</param>
        /// <param name="OffsetX">Смещение маски по горизонтали</param>
        public Mask(List<DataPoint> RefPoints, double UpperConstantY, double LowerConstantY, double PercentY, double OffsetY, double OffsetX)
        {
            this.RefPoints = RefPoints;
            this.UpperConstantY = UpperConstantY;
            this.LowerConstantY = LowerConstantY;
            this.PercentY = PercentY;
            this.OffsetY = OffsetY;
            this.OffsetX = OffsetX;
        }

        /// <summary>
        /// Scales only Y and replaces the list, so the list passed to the constructor is not
        /// altered; scaling twice multiplies.
        /// </summary>
        public void SetScale(double scale)
        {
            var refs = new List<DataPoint>();
            foreach (var point in RefPoints)
            {
                refs.Add(new DataPoint(point.X, point.Y * scale));
            }
            RefPoints = refs;
        }
    }
}
