/*
 * Base for a device that drives hardware through one of several interchangeable controllers.
 * ProduceControllers supplies the controller types, and PrepareSettingsInitializationParameters
 * stores them along with their names and identifiers. ApplySettings creates the controller whose
 * identifier matches the settings, binds it to this device, loads or defaults its settings and
 * applies them. Settings work in both directions: ControlledDeviceSettings calls ApplySettings
 * when its identifier changes, and this class reads that identifier back when choosing the
 * controller. Validation and saving go to the controller before the base device.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;
using System.Linq;

using Telbetor.Devices.Properties;

namespace Telbetor.Devices
{
    public abstract class ControlledDevice : ParameterizedDevice<ControlledDeviceSettings>
    {
		/// <summary>
		/// Event raised when the controller has been changed
		/// </summary>
        public event EventHandler<DeviceControllerChangedEventArgs> DeviceControllerChanged;
		
		/// <summary>
		/// Abstract method to get the accessible controllers
		/// </summary>
        protected abstract Collection<Type> ProduceControllers();

        /// <summary>
        /// Display names of the accessible controllers, in the same order as
        /// m_AccessibleControllers; filled only by PrepareSettingsInitializationParameters.
        /// </summary>
        List<string> m_ControllerNames;
        /// <summary>
        /// Identifiers of the accessible controllers, index-aligned with m_AccessibleControllers
        /// and m_ControllerNames.
        /// </summary>
        List<string> m_DetectedControllerIdentifiers;
        /// <summary>
        /// Controller types from ProduceControllers; null until
        /// PrepareSettingsInitializationParameters runs, and every lookup below indexes it.
        /// </summary>
        Collection<Type> m_AccessibleControllers;
		
		/// <summary>
		/// Constructor
		/// </summary>
        protected ControlledDevice()
        {
        }

		/// <summary>
		/// Gets the controller property
		/// </summary>
        public DeviceController Controller
        {
            get
            {
                return this.m_DeviceController;
            }
            set
            {
                // A null value is ignored, so the previous controller stays attached and no event
                // is raised.
                if (value != null)
                {
                    this.m_DeviceController = value;
                    // The back-reference is set before the event fires, so handlers see a
                    // controller already bound to this device; the event fires even when the same
                    // controller is assigned again.
                    this.m_DeviceController.Device = this;

                    if (this.DeviceControllerChanged != null)
                        this.DeviceControllerChanged(this, new DeviceControllerChangedEventArgs(value));
                }
            }
        }

		/// <summary>
		/// Gets the accessible controllers for this device
		/// </summary>
        public Collection<Type> AccessibleControllers
        {
            get { return this.m_AccessibleControllers; }
        }

        DeviceController m_DeviceController;

		/// <summary>
		/// Gets the schema image of the controller
		/// </summary>
        public override Image SchemaImage
        {
            // Delegates to the current controller, so a controller must be attached before the
            // image is read.
            get { return this.m_DeviceController.SchemaImage; }
        }

		/// <summary>
		/// Gets the controller index
		/// </summary>
        public int GetControllerIndex(string controllerName)
        {
            // Linear search by display name in which the first exact, case-sensitive match wins;
            // for example, names [A, B, B] and "B" give 1, and an unknown name gives -1. The name
            // comes from the attribute directly, not from the virtual GetControllerName.
            for (int index = 0; index < this.m_AccessibleControllers.Count; index++)
            {
                if (ComponentModel.ComponentDescriptionAttribute.GetComponentName(this.m_AccessibleControllers[index]).Equals(controllerName))
                    return index;
            }

            return -1;
        }

        #region 从设备继承

		/// <summary>
		/// Validates the settings
		/// </summary>
        public override string ValidateSettings()
        {
            // An empty identifier is reported before the controller is consulted.
            if (this.DeviceSettings.ControllerUniqueIdentifier.Length == 0)
                return (Resources.M_NoDeviceControllerSpecified);

            if (this.Controller != null)
            {
                string returnValue = this.Controller.ValidateSettings();
                if (returnValue.Length > 0)
                {
                    // Wraps the controller's message as "{device name} : [{controller name}] -
                    // {message}"; an empty message, meaning valid, is returned unchanged.
                    returnValue = string.Format(CultureInfo.InvariantCulture,
                        "{0} : [{1}] - {2}", this.Name, GetControllerName(this.Controller.GetType()), returnValue);
                }

                return returnValue;
            }

            return string.Empty;
        }

		/// <summary>
		/// Loads the settings
		/// </summary>
        public override bool LoadSettings()
        {
            bool returnValue = base.LoadSettings();

            // ApplySettings runs only when the base load succeeded, so a failed load leaves the
            // current controller as it is.
            if (returnValue)
                returnValue = this.ApplySettings();

            return returnValue;
        }

		/// <summary>
		/// Saves the settings
		/// </summary>
        public override bool SaveSettings()
        {
            bool resultControllerSave = false;

            if (this.Controller != null)
                resultControllerSave = this.Controller.SaveSettings();

            // The controller saves first, and the base settings are saved only if that succeeded;
            // without a controller nothing is saved and the result is false.
            return resultControllerSave && base.SaveSettings();
        }
        #endregion

        /// <summary>
        /// Creates the device controller indicated in the device settings
        /// </summary>
        /// <returns>The object of the device controller type</returns>
        public DeviceController CreateChosenController()
        {
            return this.CreateChosenController(this.DeviceSettings.GetControllerUniqueIdentifier());
        }

		/// <summary>
		/// Applies the device settings and controller settings
		/// </summary>
        public override bool ApplySettings()
        {
            // Re-creates the controller from the identifier held in DeviceSettings, so changing
            // that identifier and calling this switches controllers.
            this.Controller = CreateChosenController();

            if (this.Controller != null)
            {
                this.DeviceSettings.ControllerSettings = this.Controller.ControllerSettings;

                // If the controller cannot load its own settings, it falls back to defaults before
                // they are applied.
                if (!this.Controller.LoadSettings())
                    this.Controller.ControllerSettings.SetDefault();

                return this.Controller.ApplySettings();
            }

            return false;
        }

		/// <summary>
		/// Gets the controller identifier
		/// </summary>
        public virtual string GetControllerIdentifier(Type controllerType)
        {
            return ComponentModel.ComponentDescriptionAttribute.GetComponentIdentifier(controllerType);
        }

		/// <summary>
		/// Gets the controller name
		/// </summary>
        public virtual string GetControllerName(Type controllerType)
        {
            return ComponentModel.ComponentDescriptionAttribute.GetComponentName(controllerType);
        }

        internal DeviceController CreateChosenController(string controllerUniqueIdentifier)
        {
            int selectedControllerIndex = -1;

            // The first accessible type whose attribute identifier equals the requested one
            // exactly is chosen.
            for (int index = 0; index < this.AccessibleControllers.Count; index++)
            {
                if (ComponentModel.ComponentDescriptionAttribute.GetComponentIdentifier(this.AccessibleControllers[index]).
                    Equals(controllerUniqueIdentifier))
                {
                    selectedControllerIndex = index;
                    break;
                }
            }

            if (selectedControllerIndex > -1)
            {
                // Only a public parameterless constructor is used; a type without one yields null.
                var constructorInfo = this.AccessibleControllers[selectedControllerIndex].GetConstructor(Array.Empty<Type>());

                if (constructorInfo != null)
                {
                    try
                    {
                        // The as cast gives null for a type that is not a DeviceController; an
                        // exception thrown inside the constructor arrives wrapped in
                        // TargetInvocationException and is not caught here.
                        return constructorInfo.Invoke(null) as DeviceController;
                    }
                    catch (InvalidCastException)
                    {
                        return null;
                    }
                }

                return null;
            }

            return null;
        }

        /// <summary>
        /// Prepares the device initialization parameters.
        /// </summary>
        protected sealed override void PrepareSettingsInitializationParameters()
        {
            // Sealed, so derived devices supply controllers only through ProduceControllers; the
            // name and identifier lists are built afterwards in the same order as this list.
            this.m_AccessibleControllers = this.ProduceControllers();

            this.m_ControllerNames = new List<string>(this.AccessibleControllers.Count);
            foreach (Type aController in this.m_AccessibleControllers)
                this.m_ControllerNames.Add(GetControllerName(aController));

            this.m_DetectedControllerIdentifiers = new List<string>(this.AccessibleControllers.Count);
            foreach (Type aController in this.AccessibleControllers)
                this.m_DetectedControllerIdentifiers.Add(GetControllerIdentifier(aController));
        }
    }
}
