/*
 * Holds a device's vendor and product identifiers and an optional description, fills the
 * identifiers by matching patterns in a device path, and turns them into display text. All three
 * properties start as empty strings, so the Length checks in ToString only meet null if a caller
 * assigns it.
 */
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace Telbetor.IO.HidCommunication
{
    public class DeviceIdentity
    {
        public DeviceIdentity()
        {
            ProductIdentity = string.Empty;
            VendorIdentity = string.Empty;
            Description = string.Empty;
        }

        public string VendorIdentity { get; set; }

        public string ProductIdentity { get; set; }

        public string Description { get; set; }

        public void ImportFromPath(string path)
        {
            if (!string.IsNullOrEmpty(path))
            {
                // The vendor ID is the text after "vid_" up to the next '&', and the product ID is
                // the text after "pid_" up to the next '#'. For example, "vid_1234&pid_abcd#x"
                // gives "1234" and "abcd". The match is case-sensitive, and an identifier whose
                // pattern is missing keeps its old value.
                if (Regex.IsMatch(path, @"vid_[^\&]+"))
                {
                    string tempVid = Regex.Match(path, @"vid_[^\&]+").Value;
                    VendorIdentity = tempVid.Substring(4);
                }

                if (Regex.IsMatch(path, @"pid_[^#]+"))
                {
                    string tempPid = Regex.Match(path, @"pid_[^#]+").Value;
                    ProductIdentity = tempPid.Substring(4);
                }
            }
        }

        /// <summary>
        /// A description takes priority. Otherwise both identifiers are needed for the VID/PID
        /// text, and if only one is present the result is an empty string.
        /// </summary>
        public override string ToString()
        {
            if (Description.Length > 0)
            {
                return Description;
            }
            else if (ProductIdentity.Length > 0 && VendorIdentity.Length > 0)
            {
                return (string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} : {1}, {2} : {3}",
                    Properties.Resources.C_VID,
                    VendorIdentity,
                    Properties.Resources.C_PID,
                    ProductIdentity));
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
