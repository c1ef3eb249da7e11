namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU20 {
	/// <summary>
	/// Pairs an integration time selector (A) with the generator mask (B) of the matching type; the
	/// constructor overload picks A.
	/// </summary>
	public class ResultSetMeasureIntegrator {
		private byte m_CoefficientA;
		private byte m_CoefficientB;
		/// <summary>
		/// A constructor initializing the measurment result dedicated for 33 ms integration of generator main input power supply
		/// </summary>
		/// <param name="GeneratorMainMaskForIntegrator33ms">the generator main mask</param>
		public ResultSetMeasureIntegrator(MRU20Parameters.GeneratorMainMaskForIntegrator33ms GeneratorMainMaskForIntegrator33ms) {
			// A is 0 for 33 ms, 1 for 40 ms, 2 for 100 ms and 3 for 120 ms; B is the mask cast to
			// a byte, so mask values must fit in 8 bits.
			this.m_CoefficientA = 0;
			this.m_CoefficientB = (byte)GeneratorMainMaskForIntegrator33ms;
		}
		/// <summary>
		/// A constructor initializing the measurment result dedicated for 40 ms integration of generator main input power supply
		/// </summary>
		/// <param name="GeneratorMainMaskForIntegrator40ms">the generator main mask</param>
		public ResultSetMeasureIntegrator(MRU20Parameters.GeneratorMainMaskForIntegrator40ms GeneratorMainMaskForIntegrator40ms) {
			this.m_CoefficientA = 1;
			this.m_CoefficientB = (byte)GeneratorMainMaskForIntegrator40ms;
		}
		/// <summary>
		/// A constructor initializing the measurment result dedicated for 100 ms integration of generator main input power supply
		/// </summary>
		/// <param name="GeneratorMainMaskForIntegrator100ms">the generator main mask</param>
		public ResultSetMeasureIntegrator(MRU20Parameters.GeneratorMainMaskForIntegrator100ms GeneratorMainMaskForIntegrator100ms) {
			this.m_CoefficientA = 2;
			this.m_CoefficientB = (byte)GeneratorMainMaskForIntegrator100ms;
		}
		/// <summary>
		/// A constructor initializing the measurment result dedicated for 120 ms integration of generator main input power supply
		/// </summary>
		/// <param name="GeneratorMainMaskForIntegrator120ms">the generator main mask</param>
		public ResultSetMeasureIntegrator(MRU20Parameters.GeneratorMainMaskForIntegrator120ms GeneratorMainMaskForIntegrator120ms) {
			this.m_CoefficientA = 3;
			this.m_CoefficientB = (byte)GeneratorMainMaskForIntegrator120ms;
		}
		/// <summary>
		/// Gets or sets coefficient A
		/// </summary>
		public byte CoefficientA {
			get {
				return this.m_CoefficientA;
			}
			set {
				this.m_CoefficientA = value;
			}
		}
		/// <summary>
		/// Gets or sets coefficient B
		/// </summary>
		public byte CoefficientB {
			get {
				return this.m_CoefficientB;
			}
			set {
				this.m_CoefficientB = value;
			}
		}

	}

	/// <summary>
	/// Pairs a multiplexer selector (A) with its mask (B); both are fixed at construction because
	/// the properties have no setters.
	/// </summary>
	public class ResultSetMux {
		private byte m_CoefficientA;
		private byte m_CoefficientB;
		/// <summary>
		/// A constructor initializing the measurment result dedicated for input channel multiplexer
		/// </summary>
		/// <param name="InputChannelMuxMask">the input channel multiplexer mask</param>
		public ResultSetMux(MRU20Parameters.InputChannelMuxMask InputChannelMuxMask)
		{
			// A is 0 for input channel, 1 for gain, 2 for integration and 3 for relay multiplexer;
			// B is the mask cast to a byte.
			this.m_CoefficientA = 0;
			this.m_CoefficientB = (byte)InputChannelMuxMask;
		}
		/// <summary>
		/// A constructor initializing the measurment result dedicated for gain multiplexer
		/// </summary>
		/// <param name="GainMuxMask">the gain multiplexer mask</param>
		public ResultSetMux(MRU20Parameters.GainMuxMask GainMuxMask) {
			this.m_CoefficientA = 1;
			this.m_CoefficientB = (byte)GainMuxMask;
		}

		/// <summary>
		/// A constructor initializing the measurment result dedicated for integration multiplexer
		/// </summary>
		/// <param name="IntegrationMuxMask">the integration multiplexer mask</param>
		public ResultSetMux(MRU20Parameters.IntegrationMuxMask IntegrationMuxMask) {
			this.m_CoefficientA = 2;
			this.m_CoefficientB = (byte)IntegrationMuxMask;
		}

		/// <summary>
		/// A constructor initializing the measurment result dedicated for relay multiplexer
		/// </summary>
		/// <param name="RelayMuxMask">the relay multiplexer mask</param>
		public ResultSetMux(MRU20Parameters.RelayMuxMask RelayMuxMask) {
			this.m_CoefficientA = 3;
			this.m_CoefficientB = (byte)RelayMuxMask;
		}

		/// <summary>
		/// Gets coefficient A
		/// </summary>
		public byte CoefficientA {
			get {
				return this.m_CoefficientA;
			}
		}

		/// <summary>
		/// Gets coefficient B
		/// </summary>
		public byte CoefficientB {
			get {
				return this.m_CoefficientB;
			}
		}
	}
}
