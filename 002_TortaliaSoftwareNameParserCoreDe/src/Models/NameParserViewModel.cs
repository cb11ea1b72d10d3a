using System.ComponentModel.DataAnnotations;

namespace TortaliaSoftware.NameParserCoreDemo.Models
{
    /// <summary>
    /// The form posts the user name, licence key and name; the controller sets the parsed parts
    /// </summary>
    public class NameParserViewModel
    {
        public string UserName { get; set; }
        public string LicenseKey { get; set; }

        [Required(ErrorMessage = "Please enter a name to parse")]
        public string Name { get; set; }

        public string Rank { get; set; }
        public string Honorific { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string Suffix { get; set; }
        public bool IsMale { get; set; }
        public string CompanyName { get; set; }
        public string SpouseFirstName { get; set; }
        public bool SpouseIsMale { get; set; }
        public bool IsMarried { get; set; }
    }
}
