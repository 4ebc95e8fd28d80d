/*
 * Validates a payee record and defines the table of coverage-origin codes it accepts. Validate2
 * first checks OriginCode against the shared OriginCodesList.Default dictionary. It then walks
 * eighteen numbered individual slots in turn, each with its own name, TIN, DOB and months members,
 * and yields one ValidationResult for each broken rule. OriginCodesList maps each one-letter code
 * to its description and can carry a leading blank entry, while OriginCodes repeats the same
 * letters as constants. Validate2 is an iterator, so nothing is checked until the caller
 * enumerates the result, and property values are read at that moment.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace QuaveNix.Data;

public partial class Payee1095B : Payee
{
    /// <summary>
    /// Runs lazily: each yield hands one error to the caller, and stopping enumeration early skips
    /// the remaining checks. Results come in a fixed order: the origin check first, then
    /// individuals 1 through 18. Within each individual the order is name, then TIN or DOB, then
    /// months. Each rule needs one of an individual's three parts present and another missing, so
    /// an individual yields at most two errors. The whole method therefore yields at most 37.
    /// </summary>
    public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
    {
        // Only a key of the Default list passes. Default is built without the blank entry, so an
        // empty OriginCode fails here. A null OriginCode fails as well; it is tested first, since
        // a dictionary lookup of null throws. Letters are matched case-sensitively, so "a" is
        // rejected.
        if (OriginCode == null || !OriginCodesList.Default.ContainsKey(OriginCode))
        {
            // The member name is a plain string, so renaming the OriginCode property would leave
            // this result naming a member that no longer exists.
            yield return new ValidationResult("Valid Origin of the Health Coverage is required", ["OriginCode"]);
        }

        // The three flags describe one individual slot. A name or TIN made only of spaces counts
        // as absent, while a DOB counts as present whenever it has any value. Either TIN or DOB
        // alone sets the second flag.
        var hasName = !string.IsNullOrWhiteSpace(Individual1Name);
        var hasTinDob = !string.IsNullOrWhiteSpace(Individual1Tin) || Individual1Dob.HasValue;
        // A null months string makes the ?. expression null, and null >= 0 is false, so a missing
        // months value gives false rather than an exception. Only an uppercase Y anywhere in the
        // string counts: "NNY" passes, while "nny" and "" do not.
        var hasMonth = Individual1Months?.IndexOf('Y') >= 0;

        // Together the three checks enforce all-or-nothing. A slot with no name, no TIN or DOB and
        // no Y month yields nothing, but once any part is filled, each missing part is reported.
        // Example: if only a DOB is set, hasTinDob is true and the other two flags are false. This
        // check yields the name error, the next one is skipped, and the third yields the month
        // error.
        if ((hasMonth || hasTinDob) && !hasName)
        {
            // The error is attached only to the name member, so a form bound to these names marks
            // just that field.
            yield return new ValidationResult("Name is required",
                ["Individual1Name"]);
        }
        // Both TIN and DOB members are listed because filling either one clears this error.
        if ((hasName || hasMonth) && !hasTinDob)
        {
            yield return new ValidationResult("Tin or DOB is required",
                ["Individual1Tin", "Individual1Dob"]);
        }
        // The member list holds the All entry plus the twelve month members, so every month
        // control can be flagged. These are string literals, not nameof, and must be kept matching
        // the property names by hand.
        if ((hasName || hasTinDob) && !hasMonth)
        {
            yield return new ValidationResult("At least 1 month must be selected",
                ["Individual1All", "Individual1Jan", "Individual1Feb", "Individual1Mar", "Individual1Apr", "Individual1May", "Individual1Jun",
                "Individual1Jul", "Individual1Aug", "Individual1Sep", "Individual1Oct", "Individual1Nov", "Individual1Dec"]);
        }

        // All three flags are reassigned for individual 2 before any use, so nothing from
        // individual 1 carries over. Each following block repeats this pattern with the next
        // number's members, and only the member names differ.
        hasName = !string.IsNullOrWhiteSpace(Individual2Name);
        hasTinDob = !string.IsNullOrWhiteSpace(Individual2Tin) || Individual2Dob.HasValue;
        hasMonth = Individual2Months?.IndexOf('Y') >= 0;

        if ((hasMonth || hasTinDob) && !hasName)
        {
            yield return new ValidationResult("Name is required",
                ["Individual2Name"]);
        }
        if ((hasName || hasMonth) && !hasTinDob)
        {
            yield return new ValidationResult("Tin or DOB is required",
                ["Individual2Tin", "Individual2Dob"]);
        }
        if ((hasName || hasTinDob) && !hasMonth)
        {
            yield return new ValidationResult("At least 1 month must be selected",
                ["Individual2All", "Individual2Jan", "Individual2Feb", "Individual2Mar", "Individual2Apr", "Individual2May", "Individual2Jun",
                "Individual2Jul", "Individual2Aug", "Individual2Sep", "Individual2Oct", "Individual2Nov", "Individual2Dec"]);
        }

        // A blank slot, such as an empty individual 2, does not stop later slots from being
        // checked. Individual 3 is judged on its own fields only.
        hasName = !string.IsNullOrWhiteSpace(Individual3Name);
        hasTinDob = !string.IsNullOrWhiteSpace(Individual3Tin) || Individual3Dob.HasValue;
        hasMonth = Individual3Months?.IndexOf('Y') >= 0;

        if ((hasMonth || hasTinDob) && !hasName)
        {
            yield return new ValidationResult("Name is required",
                ["Individual3Name"]);
        }
        if ((hasName || hasMonth) && !hasTinDob)
        {
            yield return new ValidationResult("Tin or DOB is required",
                ["Individual3Tin", "Individual3Dob"]);
        }
        if ((hasName || hasTinDob) && !hasMonth)
        {
            yield return new ValidationResult("At least 1 month must be selected",
                ["Individual3All", "Individual3Jan", "Individual3Feb", "Individual3Mar", "Individual3Apr", "Individual3May", "Individual3Jun",
                "Individual3Jul", "Individual3Aug", "Individual3Sep", "Individual3Oct", "Individual3Nov", "Individual3Dec"]);
        }

        hasName = !string.IsNullOrWhiteSpace(Individual4Name);
        hasTinDob = !string.IsNullOrWhiteSpace(Individual4Tin) || Individual4Dob.HasValue;
        hasMonth = Individual4Months?.IndexOf('Y') >= 0;

        if ((hasMonth || hasTinDob) && !hasName)
        {
            yield return new ValidationResult("Name is required",
                ["Individual4Name"]);
        }
        if ((hasName || hasMonth) && !hasTinDob)
        {
            yield return new ValidationResult("Tin or DOB is required",
                ["Individual4Tin", "Individual4Dob"]);
        }
        if ((hasName || hasTinDob) && !hasMonth)
        {
            yield return new ValidationResult("At least 1 month must be selected",
                ["Individual4All", "Individual4Jan", "Individual4Feb", "Individual4Mar", "Individual4Apr", "Individual4May", "Individual4Jun",
                "Individual4Jul", "Individual4Aug", "Individual4Sep", "Individual4Oct", "Individual4Nov", "Individual4Dec"]);
        }

        // Example for individual 5: a name is set, the TIN is "   ", there is no DOB and months is
        // "Y". Then hasName and hasMonth are true and hasTinDob is false. Only the TIN or DOB
        // error is yielded.
        hasName = !string.IsNullOrWhiteSpace(Individual5Name);
        hasTinDob = !string.IsNullOrWhiteSpace(Individual5Tin) || Individual5Dob.HasValue;
        hasMonth = Individual5Months?.IndexOf('Y') >= 0;

        if ((hasMonth || hasTinDob) && !hasName)
        {
            yield return new ValidationResult("Name is required",
                ["Individual5Name"]);
        }
        if ((hasName || hasMonth) && !hasTinDob)
        {
            yield return new ValidationResult("Tin or DOB is required",
                ["Individual5Tin", "Individual5Dob"]);
        }
        if ((hasName || hasTinDob) && !hasMonth)
        {
            yield return new ValidationResult("At least 1 month must be selected",
                ["Individual5All", "Individual5Jan", "Individual5Feb", "Individual5Mar", "Individual5Apr", "Individual5May", "Individual5Jun",
                "Individual5Jul", "Individual5Aug", "Individual5Sep", "Individual5Oct", "Individual5Nov", "Individual5Dec"]);
        }

        hasName = !string.IsNullOrWhiteSpace(Individual6Name);
        hasTinDob = !string.IsNullOrWhiteSpace(Individual6Tin) || Individual6Dob.HasValue;
        hasMonth = Individual6Months?.IndexOf('Y') >= 0;

        if ((hasMonth || hasTinDob) && !hasName)
        {
            yield return new ValidationResult("Name is required",
                ["Individual6Name"]);
        }
        if ((hasName || hasMonth) && !hasTinDob)
        {
            yield return new ValidationResult("Tin or DOB is required",
                ["Individual6Tin", "Individual6Dob"]);
        }
        if ((hasName || hasTinDob) && !hasMonth)
        {
            yield return new ValidationResult("At least 1 month must be selected",
                ["Individual6All", "Individual6Jan", "Individual6Feb", "Individual6Mar", "Individual6Apr", "Individual6May", "Individual6Jun",
                "Individual6Jul", "Individual6Aug", "Individual6Sep", "Individual6Oct", "Individual6Nov", "Individual6Dec"]);
        }

        hasName = !string.IsNullOrWhiteSpace(Individual7Name);
        hasTinDob = !string.IsNullOrWhiteSpace(Individual7Tin) || Individual7Dob.HasValue;
        hasMonth = Individual7Months?.IndexOf('Y') >= 0;

        if ((hasMonth || hasTinDob) && !hasName)
        {
            yield return new ValidationResult("Name is required",
                ["Individual7Name"]);
        }
        if ((hasName || hasMonth) && !hasTinDob)
        {
            yield return new ValidationResult("Tin or DOB is required",
                ["Individual7Tin", "Individual7Dob"]);
        }
        if ((hasName || hasTinDob) && !hasMonth)
        {
            yield return new ValidationResult("At least 1 month must be selected",
                ["Individual7All", "Individual7Jan", "Individual7Feb", "Individual7Mar", "Individual7Apr", "Individual7May", "Individual7Jun",
                "Individual7Jul", "Individual7Aug", "Individual7Sep", "Individual7Oct", "Individual7Nov", "Individual7Dec"]);
        }

        hasName = !string.IsNullOrWhiteSpace(Individual8Name);
        hasTinDob = !string.IsNullOrWhiteSpace(Individual8Tin) || Individual8Dob.HasValue;
        hasMonth = Individual8Months?.IndexOf('Y') >= 0;

        if ((hasMonth || hasTinDob) && !hasName)
        {
            yield return new ValidationResult("Name is required",
                ["Individual8Name"]);
        }
        if ((hasName || hasMonth) && !hasTinDob)
        {
            yield return new ValidationResult("Tin or DOB is required",
                ["Individual8Tin", "Individual8Dob"]);
        }
        if ((hasName || hasTinDob) && !hasMonth)
        {
            yield return new ValidationResult("At least 1 month must be selected",
                ["Individual8All", "Individual8Jan", "Individual8Feb", "Individual8Mar", "Individual8Apr", "Individual8May", "Individual8Jun",
                "Individual8Jul", "Individual8Aug", "Individual8Sep", "Individual8Oct", "Individual8Nov", "Individual8Dec"]);
        }

        hasName = !string.IsNullOrWhiteSpace(Individual9Name);
        hasTinDob = !string.IsNullOrWhiteSpace(Individual9Tin) || Individual9Dob.HasValue;
        hasMonth = Individual9Months?.IndexOf('Y') >= 0;

        if ((hasMonth || hasTinDob) && !hasName)
        {
            yield return new ValidationResult("Name is required",
                ["Individual9Name"]);
        }
        if ((hasName || hasMonth) && !hasTinDob)
        {
            yield return new ValidationResult("Tin or DOB is required",
                ["Individual9Tin", "Individual9Dob"]);
        }
        if ((hasName || hasTinDob) && !hasMonth)
        {
            yield return new ValidationResult("At least 1 month must be selected",
                ["Individual9All", "Individual9Jan", "Individual9Feb", "Individual9Mar", "Individual9Apr", "Individual9May", "Individual9Jun",
                "Individual9Jul", "Individual9Aug", "Individual9Sep", "Individual9Oct", "Individual9Nov", "Individual9Dec"]);
        }

        hasName = !string.IsNullOrWhiteSpace(Individual10Name);
        hasTinDob = !string.IsNullOrWhiteSpace(Individual10Tin) || Individual10Dob.HasValue;
        hasMonth = Individual10Months?.IndexOf('Y') >= 0;

        if ((hasMonth || hasTinDob) && !hasName)
        {
            yield return new ValidationResult("Name is required",
                ["Individual10Name"]);
        }
        if ((hasName || hasMonth) && !hasTinDob)
        {
            yield return new ValidationResult("Tin or DOB is required",
                ["Individual10Tin", "Individual10Dob"]);
        }
        if ((hasName || hasTinDob) && !hasMonth)
        {
            yield return new ValidationResult("At least 1 month must be selected",
                ["Individual10All", "Individual10Jan", "Individual10Feb", "Individual10Mar", "Individual10Apr", "Individual10May", "Individual10Jun",
                "Individual10Jul", "Individual10Aug", "Individual10Sep", "Individual10Oct", "Individual10Nov", "Individual10Dec"]);
        }

        hasName = !string.IsNullOrWhiteSpace(Individual11Name);
        hasTinDob = !string.IsNullOrWhiteSpace(Individual11Tin) || Individual11Dob.HasValue;
        hasMonth = Individual11Months?.IndexOf('Y') >= 0;

        if ((hasMonth || hasTinDob) && !hasName)
        {
            yield return new ValidationResult("Name is required",
                ["Individual11Name"]);
        }
        if ((hasName || hasMonth) && !hasTinDob)
        {
            yield return new ValidationResult("Tin or DOB is required",
                ["Individual11Tin", "Individual11Dob"]);
        }
        if ((hasName || hasTinDob) && !hasMonth)
        {
            yield return new ValidationResult("At least 1 month must be selected",
                ["Individual11All", "Individual11Jan", "Individual11Feb", "Individual11Mar", "Individual11Apr", "Individual11May", "Individual11Jun",
                "Individual11Jul", "Individual11Aug", "Individual11Sep", "Individual11Oct", "Individual11Nov", "Individual11Dec"]);
        }

        hasName = !string.IsNullOrWhiteSpace(Individual12Name);
        hasTinDob = !string.IsNullOrWhiteSpace(Individual12Tin) || Individual12Dob.HasValue;
        hasMonth = Individual12Months?.IndexOf('Y') >= 0;

        if ((hasMonth || hasTinDob) && !hasName)
        {
            yield return new ValidationResult("Name is required",
                ["Individual12Name"]);
        }
        if ((hasName || hasMonth) && !hasTinDob)
        {
            yield return new ValidationResult("Tin or DOB is required",
                ["Individual12Tin", "Individual12Dob"]);
        }
        if ((hasName || hasTinDob) && !hasMonth)
        {
            yield return new ValidationResult("At least 1 month must be selected",
                ["Individual12All", "Individual12Jan", "Individual12Feb", "Individual12Mar", "Individual12Apr", "Individual12May", "Individual12Jun",
                "Individual12Jul", "Individual12Aug", "Individual12Sep", "Individual12Oct", "Individual12Nov", "Individual12Dec"]);
        }

        hasName = !string.IsNullOrWhiteSpace(Individual13Name);
        hasTinDob = !string.IsNullOrWhiteSpace(Individual13Tin) || Individual13Dob.HasValue;
        hasMonth = Individual13Months?.IndexOf('Y') >= 0;

        if ((hasMonth || hasTinDob) && !hasName)
        {
            yield return new ValidationResult("Name is required",
                ["Individual13Name"]);
        }
        if ((hasName || hasMonth) && !hasTinDob)
        {
            yield return new ValidationResult("Tin or DOB is required",
                ["Individual13Tin", "Individual13Dob"]);
        }
        if ((hasName || hasTinDob) && !hasMonth)
        {
            yield return new ValidationResult("At least 1 month must be selected",
                ["Individual13All", "Individual13Jan", "Individual13Feb", "Individual13Mar", "Individual13Apr", "Individual13May", "Individual13Jun",
                "Individual13Jul", "Individual13Aug", "Individual13Sep", "Individual13Oct", "Individual13Nov", "Individual13Dec"]);
        }

        hasName = !string.IsNullOrWhiteSpace(Individual14Name);
        hasTinDob = !string.IsNullOrWhiteSpace(Individual14Tin) || Individual14Dob.HasValue;
        hasMonth = Individual14Months?.IndexOf('Y') >= 0;

        if ((hasMonth || hasTinDob) && !hasName)
        {
            yield return new ValidationResult("Name is required",
                ["Individual14Name"]);
        }
        if ((hasName || hasMonth) && !hasTinDob)
        {
            yield return new ValidationResult("Tin or DOB is required",
                ["Individual14Tin", "Individual14Dob"]);
        }
        if ((hasName || hasTinDob) && !hasMonth)
        {
            yield return new ValidationResult("At least 1 month must be selected",
                ["Individual14All", "Individual14Jan", "Individual14Feb", "Individual14Mar", "Individual14Apr", "Individual14May", "Individual14Jun",
                "Individual14Jul", "Individual14Aug", "Individual14Sep", "Individual14Oct", "Individual14Nov", "Individual14Dec"]);
        }

        hasName = !string.IsNullOrWhiteSpace(Individual15Name);
        hasTinDob = !string.IsNullOrWhiteSpace(Individual15Tin) || Individual15Dob.HasValue;
        hasMonth = Individual15Months?.IndexOf('Y') >= 0;

        if ((hasMonth || hasTinDob) && !hasName)
        {
            yield return new ValidationResult("Name is required",
                ["Individual15Name"]);
        }
        if ((hasName || hasMonth) && !hasTinDob)
        {
            yield return new ValidationResult("Tin or DOB is required",
                ["Individual15Tin", "Individual15Dob"]);
        }
        if ((hasName || hasTinDob) && !hasMonth)
        {
            yield return new ValidationResult("At least 1 month must be selected",
                ["Individual15All", "Individual15Jan", "Individual15Feb", "Individual15Mar", "Individual15Apr", "Individual15May", "Individual15Jun",
                "Individual15Jul", "Individual15Aug", "Individual15Sep", "Individual15Oct", "Individual15Nov", "Individual15Dec"]);
        }

        hasName = !string.IsNullOrWhiteSpace(Individual16Name);
        hasTinDob = !string.IsNullOrWhiteSpace(Individual16Tin) || Individual16Dob.HasValue;
        hasMonth = Individual16Months?.IndexOf('Y') >= 0;

        if ((hasMonth || hasTinDob) && !hasName)
        {
            yield return new ValidationResult("Name is required",
                ["Individual16Name"]);
        }
        if ((hasName || hasMonth) && !hasTinDob)
        {
            yield return new ValidationResult("Tin or DOB is required",
                ["Individual16Tin", "Individual16Dob"]);
        }
        if ((hasName || hasTinDob) && !hasMonth)
        {
            yield return new ValidationResult("At least 1 month must be selected",
                ["Individual16All", "Individual16Jan", "Individual16Feb", "Individual16Mar", "Individual16Apr", "Individual16May", "Individual16Jun",
                "Individual16Jul", "Individual16Aug", "Individual16Sep", "Individual16Oct", "Individual16Nov", "Individual16Dec"]);
        }

        hasName = !string.IsNullOrWhiteSpace(Individual17Name);
        hasTinDob = !string.IsNullOrWhiteSpace(Individual17Tin) || Individual17Dob.HasValue;
        hasMonth = Individual17Months?.IndexOf('Y') >= 0;

        if ((hasMonth || hasTinDob) && !hasName)
        {
            yield return new ValidationResult("Name is required",
                ["Individual17Name"]);
        }
        if ((hasName || hasMonth) && !hasTinDob)
        {
            yield return new ValidationResult("Tin or DOB is required",
                ["Individual17Tin", "Individual17Dob"]);
        }
        if ((hasName || hasTinDob) && !hasMonth)
        {
            yield return new ValidationResult("At least 1 month must be selected",
                ["Individual17All", "Individual17Jan", "Individual17Feb", "Individual17Mar", "Individual17Apr", "Individual17May", "Individual17Jun",
                "Individual17Jul", "Individual17Aug", "Individual17Sep", "Individual17Oct", "Individual17Nov", "Individual17Dec"]);
        }

        // Individual 18 is the last slot, and the method ends after its month check. No loop or
        // count ties the number of slots to anything else, so another slot would need another
        // block like this one.
        hasName = !string.IsNullOrWhiteSpace(Individual18Name);
        hasTinDob = !string.IsNullOrWhiteSpace(Individual18Tin) || Individual18Dob.HasValue;
        hasMonth = Individual18Months?.IndexOf('Y') >= 0;

        if ((hasMonth || hasTinDob) && !hasName)
        {
            yield return new ValidationResult("Name is required",
                ["Individual18Name"]);
        }
        if ((hasName || hasMonth) && !hasTinDob)
        {
            yield return new ValidationResult("Tin or DOB is required",
                ["Individual18Tin", "Individual18Dob"]);
        }
        if ((hasName || hasTinDob) && !hasMonth)
        {
            yield return new ValidationResult("At least 1 month must be selected",
                ["Individual18All", "Individual18Jan", "Individual18Feb", "Individual18Mar", "Individual18Apr", "Individual18May", "Individual18Jun",
                "Individual18Jul", "Individual18Aug", "Individual18Sep", "Individual18Oct", "Individual18Nov", "Individual18Dec"]);
        }
    }

    /// <summary>
    /// Maps each origin code letter to its printed description. Validate2 only asks whether a key
    /// exists, while the descriptions are there for whatever reads the values.
    /// </summary>
    public class OriginCodesList : Dictionary<string, string>
    {
        /// <summary>
        /// Chains to the main constructor with includeBlank false, giving the seven lettered
        /// entries only. This is the constructor that Default's target-typed new() calls.
        /// </summary>
        public OriginCodesList()
            : this(false)
        {
        }
        /// <summary>
        /// With includeBlank true the list holds eight entries: an empty key with an empty
        /// description, then A through G. ContainsKey on such a list would accept an empty code, so
        /// which instance a check uses decides whether blank passes.
        /// </summary>
        public OriginCodesList(bool includeBlank)
        {
            if (includeBlank)
            {
                // The blank entry goes in ahead of the letters.
                Add(string.Empty, string.Empty);
            }
            // Add throws ArgumentException on a key already present, so each letter may appear
            // only once. For Default, that throw would surface on first use of the type as a
            // TypeInitializationException.
            Add("A", "SMALL BUSINESS HEALTH OPTIONS PROGRAM (SHOP)");
            Add("B", "EMPLOYER-SPONSORED COVERAGE");
            Add("C", "GOVERNMENT-SPONSORED PROGRAM");
            Add("D", "INDIVIDUAL MARKET INSURANCE");
            Add("E", "MULTIEMPLOYER PLAN");
            Add("F", "OTHER DESIGNATED MINIMUM ESSENTIAL COVERAGE");
            // The keys here and the constants in OriginCodes are kept separately. A letter added
            // here is accepted by Validate2 at once, but it has no matching constant until one is
            // added to OriginCodes as well.
            Add("G", "INDIVIDUAL COVERAGE HEALTH REIMBURSEMENT ARRANGEMENT (HRA)");
        }
        /// <summary>
        /// Built once with the parameterless constructor and shared by every caller. The instance
        /// is still a mutable Dictionary, so an Add or Remove on Default changes what Validate2
        /// accepts for every record.
        /// </summary>
        public static OriginCodesList Default { get; } = new();
    }

    /// <summary>
    /// Gives the same seven letters used as keys in OriginCodesList, so code can assign or compare
    /// OriginCode without string literals.
    /// </summary>
    public static class OriginCodes
    {
        /// <summary>
        /// These are const, so any other assembly that uses them embeds the letter at build time
        /// and keeps the old value until it is rebuilt.
        /// </summary>
        public const string A = "A";
        public const string B = "B";
        public const string C = "C";
        public const string D = "D";
        public const string E = "E";
        public const string F = "F";
        public const string G = "G";
    }
}
