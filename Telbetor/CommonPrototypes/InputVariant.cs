/*
 * Holds one input variant record as plain settable properties: a name, a device type id, a variant
 * id and a default flag.
 */
using System;

namespace Telbetor.CommonPrototypes
{
    public class InputVariant
    {
        public InputVariant()
            : base()
        {
            // Starts the name empty rather than null, so a newly built variant has a usable name.
            this.VariantName = String.Empty;
        }

        public string VariantName { get; set; }

        public Int32 DeviceTypeId { get; set; }

        public Int32 VariantId { get; set; }

        public Boolean DefaultVariant { get; set; }

    }// InputVariant
}// namespace
