/*
 * Puts the measuring board and the charger/USB board behind one IEmcOrders interface. The function
 * names of both boards are merged into one de-duplicated list. StartMeasure maps a position in
 * that list back to each board's own index and starts each board that offers the function.
 * GetMeasures polls both boards and appends one merged row of values and flags to a results object
 * that this class owns, with measuring-board entries first.
 */
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.Interfaces.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.MeasBoard;


namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class MIC2511EmcController : IEmcOrders
    {
        private readonly MIC2511MeasBoardEmcController _MeasBoardEmcController;
        private readonly MIC2511ChargerUsbBoardEmcController _ChargerUsbBoardEmcController;
        private readonly EmcMeasureResults _MeasuresResults;
        /// <summary>
        /// Position in the merged list from the last StartMeasure. The Int32.MinValue start value
        /// fails the range test in GetMeasures, so FunctionName stays empty until a measurement has
        /// been started.
        /// </summary>
        private int _indexOfFunction = Int32.MinValue;

        public MIC2511EmcController(MIC2511MeasBoardEmcController measBoardEmcController, MIC2511ChargerUsbBoardEmcController chargerUsbBoardEmcController)
        {
            _MeasBoardEmcController = measBoardEmcController;
            _ChargerUsbBoardEmcController = chargerUsbBoardEmcController;
            _MeasuresResults = new EmcMeasureResults();
        }

        public List<string> GetFunctionTypes()
        {
            var list = _MeasBoardEmcController.GetFunctionTypes();
            list.AddRange(_ChargerUsbBoardEmcController.GetFunctionTypes());

            // Removes duplicate labels while keeping first-occurrence order. Indices in this
            // merged list can differ from each board's own list, so StartMeasure maps the index
            // to each board's own position by function name.
            return list.GroupBy(x => x).Select(z=>z.First()).ToList();
        }

        public EmcMeasureResults GetMeasures()
        {
            // Each board's GetMeasures runs its own poll first. Only the Last value, the LastText
            // and the MeasureName of each of their measures are copied here.
            var measureBoard = _MeasBoardEmcController.GetMeasures();
            var chargerBoard = _ChargerUsbBoardEmcController.GetMeasures();

            var measure = new List<double>();
            var text = new List<string>();
            var name = new List<string>();

            var flags =new List<bool>();
            var flagsText=new List<string>();

            measureBoard.Measures.ForEach(x =>
            {
                measure.Add(x.Last);
                text.Add(x.LastText);
                name.Add(x.MeasureName);
            });
            measureBoard.Flags.ForEach(x =>
            {
                flags.Add(x.GetLastState);
                flagsText.Add(x.FlagName);
            });

            chargerBoard.Measures.ForEach(x =>
            {
                measure.Add(x.Last);
                text.Add(x.LastText);
                name.Add(x.MeasureName);
            });
            chargerBoard.Flags.ForEach(x =>
            {
                flags.Add(x.GetLastState);
                flagsText.Add(x.FlagName);
            });
            
            // In the combined row, measuring-board entries come before charger entries, for values
            // and for flags alike.
            _MeasuresResults.AddResult(measure, text, name, DateTime.Now);
            _MeasuresResults.AddFlags(flags, flagsText);
            _MeasuresResults.FunctionName = _indexOfFunction < GetFunctionTypes().Count&& _indexOfFunction>=0
                ? GetFunctionTypes()[_indexOfFunction]
                : string.Empty;
            return _MeasuresResults;
        }

        public string GetMeterIdentification()
        {
            // Joins the two identifications with an underscore, measuring board first; "A" and "B"
            // give "A_B".
            return _MeasBoardEmcController.GetMeterIdentification() + "_" + _ChargerUsbBoardEmcController.GetMeterIdentification();
        }

        public void ResetMeasureResults()
        {
            _MeasuresResults.Measures.Clear();
            _MeasuresResults.Flags.Clear();
            _MeasBoardEmcController.ResetMeasureResults();
            _ChargerUsbBoardEmcController.ResetMeasureResults();
        }

        public void SetLimit(int indexOfFunction, double limitDown, double limitUp)
        {
            // indexOfFunction is used as a position in the collected Measures, so it must name an
            // entry that AddResult has already stored. The boards' own results are not changed.
            _MeasuresResults.Measures[indexOfFunction].LimitDown = limitDown;
            _MeasuresResults.Measures[indexOfFunction].LimitUp = limitUp;
        }

        public void StartMeasure(int indexOfFunction)
        {
            _MeasuresResults.Measures.Clear();
            _MeasuresResults.Flags.Clear();
            // Calling the measuring board's GetFunctionTypes also rebuilds its event list, which
            // that board's StartMeasure indexes.
            var measTypes = _MeasBoardEmcController.GetFunctionTypes().ToList();
            var chargerTypes = _ChargerUsbBoardEmcController.GetFunctionTypes().ToList();
            var functionName = GetFunctionTypes()[indexOfFunction];
            var chargerIndex = chargerTypes.IndexOf(functionName);
            var measIndex = measTypes.IndexOf(functionName);
            // With measuring-board names first in the merged list, a position holding a
            // charger-only name gives measIndex -1, so only the charger board is started. A name
            // that both boards list starts both boards, charger first.
            if (chargerIndex >= 0)
                _ChargerUsbBoardEmcController.StartMeasure(chargerIndex);
            if (measIndex >= 0)
                _MeasBoardEmcController.StartMeasure(measIndex);
            _indexOfFunction = indexOfFunction;
        }

        public void StopMeasure()
        {
            _MeasBoardEmcController.StopMeasure();
            _ChargerUsbBoardEmcController.StopMeasure();
        }
    }
}
