/*
 * Calls the static print helpers in QuaveNix.Printing.Functions with sample values and checks the
 * strings they return.
 */
using QuaveNix.Printing.Functions;
using Xunit;

namespace QuaveNix.Tests
{
    /// <summary>
    /// The functions the form reports call to print names, TINs and amounts.
    /// </summary>
    public class PrintingFunctionsTests
    {
        [Fact]
        public void IndividualNamesAreTurnedAroundButBusinessNamesAreNot()
        {
            // Type "2" turns a comma name into first-name order; a leading asterisk keeps it as
            // written and drops the asterisk; type "1" leaves it unturned, and StartsWith allows
            // anything the helper adds after it.
            Assert.Equal("JOHN SMITH", Functions.FormatPayeeName("2", "SMITH,JOHN", null, 100f));
            Assert.Equal("SMITH,JOHN", Functions.FormatPayeeName("2", "*SMITH,JOHN", null, 100f));
            Assert.StartsWith("ACME,INC", Functions.FormatPayeeName("1", "ACME,INC", null, 100f));
        }

        [Fact]
        public void TinsAreMaskedByTheirPattern()
        {
            // With masking on, every digit but the last four becomes X and the dashes keep their
            // places; false gives the TIN back unchanged.
            Assert.Equal("XXX-XX-6789", Functions.MaskTin("123-45-6789", "2", true));
            Assert.Equal("XX-XXX6789", Functions.MaskTin("12-3456789", "1", true));
            Assert.Equal("123-45-6789", Functions.MaskTin("123-45-6789", "2", false));
        }

        [Fact]
        public void ZeroAmountsPrintOnlyOnCorrectedForms()
        {
            // The dollar sign and comma are stripped and two decimals printed; zero prints blank
            // under "N", "0" under "C", and a PRINTZERO prefix forces it out.
            Assert.Equal("1234.50", Functions.FormatAmount("$1,234.5", "N"));
            Assert.Equal("", Functions.FormatAmount("0", "N"));
            Assert.Equal("0", Functions.FormatAmount("0", "C"));
            Assert.Equal("0", Functions.FormatAmount("PRINTZERO0", "N"));
        }
    }
}
