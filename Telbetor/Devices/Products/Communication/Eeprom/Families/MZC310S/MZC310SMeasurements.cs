namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MZC310S
{
    /// <summary>
    /// reprezentuje dane odczytywane z pamięci po wykonaniu pomiaru temperatury
    /// </summary>
    public class MeasurementT
    {
        /// <summary>
        /// Gets or sets the temperature.
        /// </summary>
        /// <value>The temperature.</value>
        public double Temperature { get; set; }
        /// <summary>
        /// Gets or sets the error.
        /// </summary>
        /// <value>The error.</value>
        public ushort Error { get; set; }
    }
    /// <summary>
    /// reprezentuje dane odczytywane z pamięci po wykonaniu pomiaru prędkości wiatru
    /// </summary>
    public class MeasurementV
    {
        /// <summary>
        /// Gets or sets the U.
        /// </summary>
        /// <value>The U.</value>
        public double U { get; set; }
        /// <summary>
        /// Gets or sets the F.
        /// </summary>
        /// <value>The F.</value>
        public double F { get; set; }
        /// <summary>
        /// Gets or sets the S.
        /// </summary>
        /// <value>The S.</value>
        public ushort S { get; set; }
        /// <summary>
        /// Gets or sets the error.
        /// </summary>
        /// <value>The error.</value>
        public ushort Error { get; set; }
    }
    /// <summary>
    /// reprezentuje dane odczytywane z pamięci po wykonaniu pomiaru X i C
    /// </summary>
    public class MeasurementXC
    {
        /// <summary>
        /// Gets or sets the UAC1.
        /// </summary>
        /// <value>The UAC1.</value>
        public double Uac1 { get; set; }
        /// <summary>
        /// Gets or sets the UAC2.
        /// </summary>
        /// <value>The UAC2.</value>
        public double Uac2 { get; set; }
        /// <summary>
        /// Gets or sets the UB1.
        /// </summary>
        /// <value>The UB1.</value>
        public double Ub1 { get; set; }
        /// <summary>
        /// Gets or sets the UB2.
        /// </summary>
        /// <value>The UB2.</value>
        public double Ub2 { get; set; }
        /// <summary>
        /// Gets or sets the VH1.
        /// </summary>
        /// <value>The VH1.</value>
        public double VH1 { get; set; }
        /// <summary>
        /// Gets or sets the VH2.
        /// </summary>
        /// <value>The VH2.</value>
        public double VH2 { get; set; }
        /// <summary>
        /// Gets or sets the VL1.
        /// </summary>
        /// <value>The VL1.</value>
        public double VL1 { get; set; }
        /// <summary>
        /// Gets or sets the VL2.
        /// </summary>
        /// <value>The VL2.</value>
        public double VL2 { get; set; }
        /// <summary>
        /// Gets or sets the time1.
        /// </summary>
        /// <value>The time1.</value>
        public int Time1 { get; set; }
        /// <summary>
        /// Gets or sets the time2.
        /// </summary>
        /// <value>The time2.</value>
        public int Time2 { get; set; }
        /// <summary>
        /// Gets or sets the U_B.
        /// </summary>
        /// <value>The U_B.</value>
        public double U_B { get; set; }
        /// <summary>
        /// Gets or sets the error.
        /// </summary>
        /// <value>The error.</value>
        public ushort Error { get; set; }
    }
}
