/*
 * Collects a company's identity, registration codes, social and company addresses, primary and
 * auxiliary bank details, and phone, email, website and fax contacts into one transfer object.
 */
namespace TimeKeeping.ModelsAndDTOs.DTOs
{
    public class CompanyAllInformationsDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string UniqueRegistrationCode { get; set; }
        public string RegistrationNumber { get; set; }
        public string SocialAddress { get; set; }
        public string CompanyAddress { get; set; }
        public string BankName { get; set; }
        public string BankAccount { get; set; }
        public string AuxiliarBankName { get; set; }
        public string AuxiliarBankAccount { get; set; }
        public string TelephoneNumber { get; set; }
        public string Email { get; set; }
        public string Website { get; set; }
        public string FaxNumber { get; set; }
        /// <summary>
        /// Nullable, so a company can be sent with no administrator code; Id is a plain int and
        /// every other field is a string.
        /// </summary>
        public long? AdministratorCode { get; set; }
    }
}
