namespace Telbetor.Devices.Products.Communication.PQM.Interfaces
{
    public interface IAuthorisation
    {
        /// <summary>
        /// Differs from EnterPin in that the caller passes no PIN.
        /// </summary>
        void EnterDefaultPin();

        /// <summary>
        /// Enter Pin. Transmit 6 bytes, received - nothing only ASC 01 or error code
        /// </summary>
        /// <param name="PinNumber">Pin number </param>
        void EnterPin(byte[] PinNumber);

        /// <summary>
        /// Enter in Calibration mode
        /// </summary>
        void EnterCalibration();

        /// <summary>
        /// Close connection with PQM
        /// </summary>
        void CloseConnection();

        /// <summary>
        /// Restart connection with PQM
        /// </summary>
        void RestartConnection();
    }
}
