/*
 * Produces the "NC" 1220 file with K records on. FormatBRecord rewrites state fields of each base
 * B record: the payer's NC filing number, the state abbreviation, a state code that depends on a
 * condition, and a state income amount for each form type.
 */
using System;
using System.Linq;
using QuaveNix.Data;
using static QuaveNix.EFile.EFile1220;

namespace QuaveNix.EFile
{
    public class EFile1220_NC : EFile1220
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "NC";
            IncludeKRecords = true;

            var response = base.CreateEFile(eFileRequest);
            response.WebSite = "https://www.ncdor.gov/";
            return response;
        }

        protected override string FormatBRecord(Payee payee, decimal?[] paymentAmounts)
        {
            // The filing is matched case-insensitively, and its dashes are not removed, so a dash
            // counts toward the 9 characters written at 664.
            var stateId = payee.Payer.StateFilings.FirstOrDefault(sf => sf.State.Equals(StateBeingFiled, StringComparison.CurrentCultureIgnoreCase))?.Number;
            var record = base.FormatBRecord(payee, paymentAmounts);
            // Offsets 664–672 get the ID padded with '0' to 9 characters, and 687–688 get the two
            // letters "NC".
            record = record.Remove(664, 9).Insert(664, Utilities.SetLength(stateId, 9, '0')).Remove(687, 2).Insert(687, StateBeingFiled);
            // The state code at 746 is written only for payees that are not 1099-NEC and whose
            // payer has FedStateFiling exactly "Y". Otherwise the base value stays.
            if (!(payee is Payee1099NEC) && payee.Payer.FedStateFiling == "Y")
            {
                record = record.Remove(746, 2).Insert(746, GetStateCode(StateBeingFiled));
            }

            if (payee is Payee1099MISC)
            {
                var payee1099 = payee as Payee1099MISC;
                decimal? stateIncome = 0.00m;
                // Both slots are compared case-insensitively and added. With "nc" and 300 in slot
                // 1 and "NC" and 200 in slot 2, the record gets 500 at 710.
                if (string.Equals(payee1099.St1, StateBeingFiled, StringComparison.CurrentCultureIgnoreCase))
                {
                    stateIncome += payee1099.StIncome1;
                }
                if (string.Equals(payee1099.St2, StateBeingFiled, StringComparison.CurrentCultureIgnoreCase))
                {
                    stateIncome += payee1099.StIncome2;
                }
                record = record.Remove(710, 12).Insert(710, FormatAmount(stateIncome));
            }
            else if (payee is Payee1099NEC)
            {
                var payee1099 = payee as Payee1099NEC;
                decimal? stateIncome = 0.00m;
                if (string.Equals(payee1099.St1, StateBeingFiled, StringComparison.CurrentCultureIgnoreCase))
                {
                    stateIncome += payee1099.StIncome1;
                }
                if (string.Equals(payee1099.St2, StateBeingFiled, StringComparison.CurrentCultureIgnoreCase))
                {
                    stateIncome += payee1099.StIncome2;
                }
                record = record.Remove(710, 12).Insert(710, FormatAmount(stateIncome));
            }
            else if (payee is PayeeW2G)
            {
                var payeeW2G = payee as PayeeW2G;
                // W2G winnings go to 698–709 without checking the slot's state.
                record = record.Remove(698, 12).Insert(698, FormatAmount(payeeW2G.StWinnings1));
            }
            return record;
        }
    }
}
