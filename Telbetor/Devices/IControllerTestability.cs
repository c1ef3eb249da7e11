namespace Telbetor.Devices
{
    /// <summary>
    /// There are two variants for each state. Call the Closed form only before OpenAccess and the
    /// Opened form only after it. The InBackground forms return the same result type for background
    /// callers.
    /// </summary>
    public interface IControllerTestability
    {
        /// <summary>
        /// Checks the controller which *is not* opened
        /// </summary>
        ControllerTestResult TestClosedController();

        /// <summary>
        /// Checks the controller which *is* opened
        /// </summary>
        ControllerTestResult TestOpenedController();

        /// <summary>
        /// Checks the controller which *is not* opened
        /// </summary>
        ControllerTestResult TestClosedControllerInBackground();

        /// <summary>
        /// Checks the controller which *is* opened
        /// </summary>
        ControllerTestResult TestOpenedControllerInBackground();
    }

} // namespace Telbetor.Devices
