// Stand-in for the maker's name parser library: the parts that ParseName gives.
namespace TortaliaSoftware.NameParser
{
    public class NameParts
    {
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
