/*
 * Combines the measurement board and charger/USB board EMC controllers behind one IEmcOrders.
 * Function types from both are merged without duplicates, and start, stop and reset are forwarded
 * to both. Each GetMeasures polls both boards and flattens their latest values, measurement board
 * first, into its own results, which accumulate until cleared.
 */
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.Interfaces.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530.ChargerUsbBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530.MeasBoard;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530
{
    public class PVM1530EmcController : IEmcOrders
    {
        private readonly PVM1530MeasBoardEmcController _MeasBoardEmcController;
        private readonly PVM1530ChargerUsbBoardEmcController _ChargerUsbBoardEmcController;
        private readonly EmcMeasureResults _MeasuresResults;
        /// <summary>
        /// Stays int.MinValue until StartMeasure, which makes FunctionName empty.
        /// </summary>
        private int _indexOfFunction = int.MinValue;

        public PVM1530EmcController(PVM1530MeasBoardEmcController measBoardEmcController, PVM1530ChargerUsbBoardEmcController chargerUsbBoardEmcController)
        {
            _MeasBoardEmcController = measBoardEmcController;
            _ChargerUsbBoardEmcController = chargerUsbBoardEmcController;
            _MeasuresResults = new EmcMeasureResults();
        }

        public List<string> GetFunctionTypes()
        {
            var visionEmcFunctionTypes = _MeasBoardEmcController.GetFunctionTypes();
            visionEmcFunctionTypes.AddRange(_ChargerUsbBoardEmcController.GetFunctionTypes());

            // GroupBy keeps the first occurrence in its original order, so ["A","B","A"] becomes
            // ["A","B"].
            return visionEmcFunctionTypes.GroupBy(x => x).Select(z => z.First()).ToList();
        }

        public EmcMeasureResults GetMeasures()
        {
            var measBoardResult = _MeasBoardEmcController.GetMeasures();
            var chargerUsbBoardResult = _ChargerUsbBoardEmcController.GetMeasures();

            var measures = new List<double>();
            var measuresText = new List<string>();
            var namesMeass = new List<string>();

            var flags = new List<bool>();
            var flagsText = new List<string>();

            // Only each sub-measure's latest value is taken, because the sub-controllers
            // accumulate their own history.
            measBoardResult.Measures.ForEach(x =>
            {
                measures.Add(x.Last);
                measuresText.Add(x.LastText);
                namesMeass.Add(x.MeasureName);
            });

            measBoardResult.Flags.ForEach(x =>
            {
                flags.Add(x.GetLastState);
                flagsText.Add(x.FlagName);
            });

            chargerUsbBoardResult.Measures.ForEach(x =>
            {
                measures.Add(x.Last);
                measuresText.Add(x.LastText);
                namesMeass.Add(x.MeasureName);
            });

            chargerUsbBoardResult.Flags.ForEach(x =>
            {
                flags.Add(x.GetLastState);
                flagsText.Add(x.FlagName);
            });

            _MeasuresResults.AddResult(measures, measuresText, namesMeass, DateTime.Now);
            _MeasuresResults.AddFlags(flags, flagsText);

            // Each GetFunctionTypes call here also rebuilds the measurement board's test list. An
            // index outside the merged list leaves the name empty.
            _MeasuresResults.FunctionName = _indexOfFunction < GetFunctionTypes().Count && _indexOfFunction >= 0 ? GetFunctionTypes()[_indexOfFunction] : string.Empty;

            return _MeasuresResults;
        }

        /// <summary>
        /// The result joins both board identifications with an underscore.
        /// </summary>
        public string GetMeterIdentification() =>
            _MeasBoardEmcController.GetMeterIdentification() + "_" + _ChargerUsbBoardEmcController.GetMeterIdentification();

        public void ResetMeasureResults()
        {
            _MeasuresResults.Measures.Clear();
            _MeasuresResults.Flags.Clear();

            _MeasBoardEmcController.ResetMeasureResults();
            _ChargerUsbBoardEmcController.ResetMeasureResults();
        }

        public void SetLimit(int indexOfFunction, double limitDown, double limitUp)
        {
            // indexOfFunction indexes the combined Measures list and throws if it is out of range.
            _MeasuresResults.Measures[indexOfFunction].LimitDown = limitDown;
            _MeasuresResults.Measures[indexOfFunction].LimitUp = limitUp;
        }

        public void StartMeasure(int indexOfFunction)
        {
            _MeasuresResults.Measures.Clear();
            _MeasuresResults.Flags.Clear();

            // The charger board starts before the measurement board. The index is stored only
            // after both calls return.
            _ChargerUsbBoardEmcController.StartMeasure(indexOfFunction);
            _MeasBoardEmcController.StartMeasure(indexOfFunction);
            _indexOfFunction = indexOfFunction;
        }

        public void StopMeasure()
        {
            _MeasBoardEmcController.StopMeasure();
            _ChargerUsbBoardEmcController.StopMeasure();
        }
    }
}
