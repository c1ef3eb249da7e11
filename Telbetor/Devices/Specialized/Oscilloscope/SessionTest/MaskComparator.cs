using OxyPlot;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telbetor.Devices.Specialized.Oscilloscope.SessionTest
{
    public class MaskComparator
    {
        public enum MaskingResult
        {
            /// <summary>
            /// Проверка не проводилась
            /// </summary>
            NotDone,

            /// <summary>
            /// Проверка пройдена
            /// </summary>
            Pass,

            /// <summary>
            /// Проверка не пройдена - выходы за пределы нижней и верхней линии
            /// </summary>
            Fail,

            /// <summary>
            /// Некорректная маска
            /// </summary>
            BrokenMask,

            /// <summary>
            /// Неверно расположена маска
            /// </summary>
            MaskMisaligned
        }


        /// <summary>
        /// Upper and lower limits are built from the mask, then checked for shape before any point
        /// is compared.
        /// </summary>
        public (MaskingResult, List<DataPoint>) ValidSeries(Mask mask, List<DataPoint> series)
        {
            MaskingSeriesGenerator Mask = new MaskingSeriesGenerator();
			Mask.GetMaskingSeries(mask, out var Upper, out var Lower);

			List<DataPoint> vs = new List<DataPoint>();

            // Если количество точек в маске слишком мало
            if (Upper.Count < 4 || Lower.Count < 4 || series.Count < 4)
            {
                return (MaskingResult.BrokenMask, vs);
            }

            // Если количество точек в верхней и нижней линии разное
            if (Upper.Count != Lower.Count)
            {
                return (MaskingResult.BrokenMask, vs);
            }

            // Если верхняя и нижняя линия начинаются или заканчиваются в разных координатах
            if (Upper.First().X != Lower.First().X || Upper.Last().X != Lower.Last().X)
            {
                return (MaskingResult.BrokenMask, vs);
            }

            // Если серия данных не находится в интервале времени между верхней и нижней линией
            if (Upper.First().X < series.First().X || Upper.Last().X > series.Last().X)
            {
                // В таком случае проверка проводится не будет
                return (MaskingResult.MaskMisaligned, vs);
            }

            // В ином случае - проверка корректна
            return IsBetweenUpperAndLower(series, Upper, Lower);
        }

        /// <summary>
        /// Returns every series point out of limits, so Fail comes with those points and Pass with
        /// an empty list.
        /// </summary>
        private (MaskingResult, List<DataPoint>) IsBetweenUpperAndLower(List<DataPoint> series, List<DataPoint> upper, List<DataPoint> lower)
        {
            // Выборочку вернуть для наглядности
            List<DataPoint> output = new List<DataPoint>();

            // Заполнение серией из данных промежуточных точек между нижней и верхней линиями, чтобы провести их сравнение
            List<DataPoint> middles = GetMiddlePoints(series, upper);

            // Цикл, проходящий по всем точкам верхней линии
            for (int i = middles.TakeWhile(p => p.X < upper[0].X).Count(), j = 0; i < middles.Count && j < upper.Count; i++, j++)
            {
                // То с чем будет происходить сравнение
                DataPoint comp = middles[i];

                // Верхняя и нижняя точки - выбранные из соответствующих линий
                DataPoint upperP = upper[j];
                // Pairing by index assumes the resampled points line up one to one with the upper
                // line's X values, which the lower line shares.
                DataPoint lowerP = lower[j];

                // Если координата Y точки серии данных выходит за пределы нижней и верхней границ - записываем в выборку
                if (comp.Y > upperP.Y || comp.Y < lowerP.Y)
                {
                    output.Add(comp);
                }
            }

            return ((output.Any() ? MaskingResult.Fail : MaskingResult.Pass), output);
        }

        /// <summary>
        /// Метод получает промежуточные точки для получения данных осциллографа
        /// </summary>
        /// <param name="S1">Результаты измерений, которые нужно разности с уже имеющимися данными</param>
        /// <param name="S2">Параметры линии</param>
        private List<DataPoint> GetMiddlePoints(List<DataPoint> S1, List<DataPoint> S2)
        {
            List<DataPoint> output = new List<DataPoint>();

            // Инициализация циклов
            int i = 0;
            // Skips S2 points before S1 starts, so interpolation never needs a point before S1[0].
            int j = S2.TakeWhile(p => p.X < S1[0].X).Count();
            DataPoint temp = new DataPoint();

            int count1 = S1.Count;
            int count2 = S2.Count;

            while (i < count1)
            {
                if (j < count2)
                {
                    if (S1[i].X < S2[j].X)
                    {
                        i++;
                    }
                    else if (S1[i].X == S2[j].X)
                    {
                        temp = S1[i];
                        output.Add(temp);
                        i++;
                        j++;
                    }
                    else if (S1[i].X > S2[j].X)
                    {
                        // Linear interpolation between S1[i-1] and S1[i], e.g. (0,0) and (2,4) at
                        // X=1 give Y=2.
                        temp = new DataPoint(S2[j].X, S1[i - 1].Y + (S2[j].X - S1[i - 1].X) * (S1[i].Y - S1[i - 1].Y) / (S1[i].X - S1[i - 1].X));
                        output.Add(temp);
                        j++;
                    }
                }

                // Once S2 is used up, the rest of S1 is copied unchanged so the loop ends.
                if (j == count2 && i < count1)
                {
                    temp = S1[i];
                    output.Add(temp);
                    i++;
                }
            }
            return output;
        }
    }
}
