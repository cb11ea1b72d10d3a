// Stand-in for the maker's separately sold name parser library, which is not to be had. Its
// licence check knows no valid key and refuses every one; behind it, short word lists parse a name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace TortaliaSoftware.NameParser
{
    public class NameParserLogic
    {
        private static readonly string[] MaleHonorifics = { "Mr", "Sir", "Lord", "Fr" };
        private static readonly string[] FemaleHonorifics = { "Mrs", "Ms", "Miss", "Madam", "Lady", "Dame" };
        private static readonly string[] OtherHonorifics = { "Dr", "Prof", "Rev", "Hon" };
        private static readonly string[] Ranks = { "Pvt", "Cpl", "Sgt", "Lt", "Capt", "Maj", "Col", "Gen", "Adm", "Cmdr" };
        private static readonly string[] Suffixes = { "Jr", "Sr", "II", "III", "IV", "PhD", "MD", "Esq" };
        private static readonly string[] CompanyWords = { "Inc", "LLC", "Ltd", "Corp", "Co", "Company", "Corporation", "GmbH" };

        /// <summary>
        /// The product's licence check: this stand-in knows no valid key and refuses them all
        /// </summary>
        public NameParserLogic(string userName, string licenseKey)
        {
            throw new UnauthorizedAccessException("The license key is not valid for this user name.");
        }

        /// <summary>
        /// Split a name into its parts; with lastNameFirst it is written "Last, First Middle"
        /// </summary>
        public NameParts ParseName(string name, bool lastNameFirst)
        {
            var parts = new NameParts();
            name = (name ?? string.Empty).Trim();
            if (Words(name).Any(w => Is(CompanyWords, w)))
            {
                parts.CompanyName = name;
                return parts;
            }

            int comma = name.IndexOf(',');
            if (lastNameFirst && comma >= 0) name = name.Substring(comma + 1) + " " + name.Substring(0, comma);
            var words = Words(name);

            // A couple: "John and Mary Smith", "Mr & Mrs John Smith"
            var spouse = new List<string>();
            int and = words.FindIndex(w => w == "&" || w.Equals("and", StringComparison.OrdinalIgnoreCase));
            if (and >= 0)
            {
                spouse = words.Skip(and + 1).ToList();
                words = words.Take(and).ToList();
                parts.IsMarried = true;
            }

            while (words.Count > 0 && (Is(Ranks, words[0]) || IsHonorific(words[0])))
            {
                if (Is(Ranks, words[0])) parts.Rank = words[0];
                else parts.Honorific = words[0];
                words.RemoveAt(0);
            }
            parts.IsMale = Is(MaleHonorifics, parts.Honorific);
            if (spouse.Count > 0 && IsHonorific(spouse[0]))
            {
                parts.SpouseIsMale = Is(MaleHonorifics, spouse[0]);
                spouse.RemoveAt(0);
            }

            // The name written once after both titles, or the last name written once after both first names
            if (words.Count == 0) words = spouse;
            else if (spouse.Count > 0)
            {
                parts.SpouseFirstName = spouse[0];
                if (words.Count == 1) words.AddRange(spouse.Skip(1));
            }

            parts.Suffix = string.Join(" ", words.Where(w => Is(Suffixes, w)));
            words = words.Where(w => !Is(Suffixes, w)).ToList();
            if (words.Count > 0) parts.FirstName = words[0];
            if (words.Count > 1) parts.LastName = words[words.Count - 1];
            if (words.Count > 2) parts.MiddleName = string.Join(" ", words.Skip(1).Take(words.Count - 2));
            return parts;
        }

        private static List<string> Words(string name)
        {
            return name.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        private static bool IsHonorific(string word)
        {
            return Is(MaleHonorifics, word) || Is(FemaleHonorifics, word) || Is(OtherHonorifics, word);
        }

        private static bool Is(string[] list, string word)
        {
            return word != null && list.Contains(word.TrimEnd('.'), StringComparer.OrdinalIgnoreCase);
        }
    }
}
