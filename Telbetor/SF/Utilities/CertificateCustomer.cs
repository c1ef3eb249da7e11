/*
 * Holds a person's name, a company and a postal address with a boolean Result flag. The
 * constructor starts every text as empty rather than null, and Result as false.
 */
namespace Telbetor.SF.Utilities
{
    public class CertificateCustomer
    {
        public CertificateCustomer()
        {
            PersonName = string.Empty;
            CompanyName = string.Empty;
            Street = string.Empty;
            PostalCode = string.Empty;
            City = string.Empty;
            Result = false;
        }

        public string PersonName { get; set; }
        public string CompanyName { get; set; }
        public string Street { get; set; }
        public string PostalCode { get; set; }
        public string City { get; set; }
        public bool Result { get; set; }
    }
}
