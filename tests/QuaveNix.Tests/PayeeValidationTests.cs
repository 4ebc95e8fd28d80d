/*
 * Tests payee validation and payer copying. Each payee test starts from the shared name, address
 * and TIN fields, then sets or breaks fields for one form type and matches the exact messages
 * returned by Validate. The payer test copies one payer twice, with and without the split flag,
 * and compares what carries over.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq;
using QuaveNix.Data;
using Xunit;

namespace QuaveNix.Tests
{
    /// <summary>
    /// The rules a payee is checked against before it is printed or e-filed.
    /// </summary>
    public class PayeeValidationTests
    {
        /// <summary>
        /// Fills only the fields every payee type shares, so each test sets just what its own form
        /// needs; a 1095B payee built this way still reports a missing coverage origin.
        /// </summary>
        private static T Valid<T>() where T : Payee, new()
        {
            return new T { Name = "SMITH,JOHN", Address = "1 MAIN ST", City = "SPRINGFIELD", State = "IL", Zip = "62701", Tin = "234-56-7890" };
        }

        private static string[] Errors(Payee payee)
        {
            // Flattens the validation results to their message strings so the tests can match
            // exact text.
            return payee.Validate(new ValidationContext(payee)).Select(r => r.ErrorMessage).ToArray();
        }

        [Fact]
        public void ValidPayeesPassAndMarkNoError()
        {
            var nec = Valid<Payee1099NEC>();
            nec.NonEE = 1200m;
            var w2 = Valid<PayeeW2>();
            w2.Wages = 50000m;
            w2.BoxCode1 = "D";
            w2.BoxAmt1 = 100m;
            var c = Valid<Payee1099C>();
            c.DateIdEvent = new System.DateTime(2025, 3, 1);
            c.AmtDebt = 1000m;
            c.IdEventCode = "E";
            var donation = Valid<Payee1098C>();
            donation.ContributionDate = new System.DateTime(2025, 3, 1);

            Assert.Empty(Errors(nec));
            Assert.Empty(Errors(w2));
            Assert.Empty(Errors(c));
            Assert.Empty(Errors(donation));
            // Other stays unmarked when validation passes; the failing test below expects it to
            // read "Error" once errors are found.
            Assert.NotEqual("Error", nec.Other);
        }

        [Fact]
        public void MissingAndWrongValuesAreReportedByField()
        {
            var nec = Valid<Payee1099NEC>();
            nec.City = " ";
            nec.NonEE = -5m;
            var w2 = Valid<PayeeW2>();
            // An amount with no Box 12 code must raise the code-required error, and 1000 of tax on
            // 50000 of wages does not match the expected tax, so only the start of that message is
            // matched.
            w2.BoxAmt1 = 100m;
            w2.SSWage = 50000m;
            w2.SSTax = 1000m;
            var s = Valid<Payee1042S>();
            // A corrected 1042-S needs an amendment number, so clearing it must fail.
            s.Corrected = "Y";
            s.AmendmentNumber = null;
            var sold = Valid<Payee1098C>();
            sold.ContributionDate = new System.DateTime(2025, 3, 1);
            // Marking the 1098-C as an arm's length sale without a sale date reports the date as
            // invalid.
            sold.ArmsLength = "Y";

            Assert.Contains("City is a required entry", Errors(nec));
            Assert.Contains("Nonemployee compensation must be a positive amount", Errors(nec));
            Assert.Equal("Error", nec.Other);
            Assert.Contains("Box 12 code is required", Errors(w2));
            Assert.Contains(Errors(w2), e => e.StartsWith("Soc Sec Tax is 1000 but expected"));
            Assert.Contains("Amendment# is required for amendments", Errors(s));
            Assert.Contains("Sale Date must be a valid date", Errors(sold));
            Assert.Contains("Valid Origin of the Health Coverage is required", Errors(Valid<Payee1095B>()));
            // The payee indexer returns the messages for one field, looked up by property name.
            Assert.Contains("City is a required entry", nec[nameof(Payee.City)]);
        }

        [Fact]
        public void PayerCopyKeepsItsOwnKeysAndTypeUnlessSplitting()
        {
            var source = new Payer { FileType = "1099NEC", Name = "ACME INC", Ein = "12-3456789", State1 = "IL", StateNum1 = "1234" };
            var copy = new Payer { FileType = "1099MISC" };
            // A plain copy takes the name and state numbers but keeps the target's own file type
            // and Id; with split set, the source's file type is copied too.
            source.CopyTo(copy, false);
            var split = new Payer();
            source.CopyTo(split, true);

            Assert.Equal("ACME INC", copy.Name);
            Assert.Equal("1234", copy.GetStateNumber("IL"));
            Assert.Equal("1099MISC", copy.FileType);
            Assert.NotEqual(source.Id, copy.Id);
            Assert.Equal("1099NEC", split.FileType);
        }
    }
}
