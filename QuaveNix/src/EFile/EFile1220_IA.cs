/*
 * Produces the 1220 e-file for state "IA" by customizing the shared EFile1220 run. CreateEFile
 * sets the state, turns the base K-record flag off and renames the output from the first requested
 * payer's state ID, then hands off to the base run. During that run FormatBRecord overwrites the
 * state ID, income, tax and state-code fields of each base B record. OnAfterLastPayee then writes
 * a K record of its own after base.OnAfterLastPayee, using the shared stateTotals and
 * recordSequencyNumber.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using QuaveNix.Data;
using static QuaveNix.EFile.EFile1220;

namespace QuaveNix.EFile
{
    public class EFile1220_IA : EFile1220
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "IA";
            // The base flag is off here, and OnAfterLastPayee below writes its own K record
            // instead.
            IncludeKRecords = false;
            var stateId = string.Empty;
            using (var context = new QuaveNixContext())
            {
                // Only the first payer ID is used, because the loop breaks after one pass. If
                // there are no payer IDs, or no matching payer or filing, stateId is empty or
                // null, and the name has nothing between its dashes.
                foreach (var payerID in eFileRequest.PayerIDs)
                {
                    // Dashes are stripped from the filing number, so "12-345" becomes "12345".
                    stateId = context.Payers.FirstOrDefault(p => p.RecordNumber == payerID)?.StateFilings.FirstOrDefault(sf => sf.State.Equals(IowaStateBENCode, StringComparison.CurrentCultureIgnoreCase))?.Number?.Replace("-", "");
                    break;
                }
            }
            // The folder of the requested path is kept and the name becomes IAIR-<state
            // ID>-<yyyyMMddHHmm>.txt, with the timestamp in local time to the minute.
            eFileRequest.Filename = Path.Combine(Path.GetDirectoryName(eFileRequest.Filename), $"IAIR-{stateId}-{DateTime.Now.ToString("yyyyMMddHHmm")}.txt");

            // The base call comes after StateBeingFiled, IncludeKRecords and the filename are
            // assigned, so the shared run works with these values.
            var response = base.CreateEFile(eFileRequest);
            response.WebSite = "https://tax.iowa.gov/efile-pay";
            return response;
        }

        /// <summary>
        /// Only "IA" maps to "19". Any other state gives an empty string, which FormatBRecord
        /// passes through SetLength to width 2.
        /// </summary>
        protected override string GetStateCode(string state)
        {
            if (state == "IA")
            {
                return "19";
            }
            return string.Empty;
        }

        protected override string FormatBRecord(Payee payee, decimal?[] paymentAmounts)
        {
            // Income and tax are summed from whichever of the payee's two state slots equal "IA"
            // exactly (case-sensitive). With St1 = St2 = "IA" and incomes 1000 and 250, the income
            // is 1250. A null amount in a matching slot makes the sum null, because decimal?
            // arithmetic carries null through. Payee types not listed keep both at zero.
            decimal? stateIncome = 0.00m;
            decimal? stateTax = 0.00m;
            if (payee is Payee1099MISC)
            {
                var payee1099 = payee as Payee1099MISC;
                if (string.Equals(StateBeingFiled, payee1099.St1))
                {
                    stateIncome += payee1099.StIncome1;
                    stateTax += payee1099.StTax1;
                }
                if (string.Equals(StateBeingFiled, payee1099.St2))
                {
                    stateIncome += payee1099.StIncome2;
                    stateTax += payee1099.StTax2;
                }
            }
            else if (payee is Payee1099NEC)
            {
                var payee1099 = payee as Payee1099NEC;
                if (string.Equals(StateBeingFiled, payee1099.St1))
                {
                    stateIncome += payee1099.StIncome1;
                    stateTax += payee1099.StTax1;
                }
                if (string.Equals(StateBeingFiled, payee1099.St2))
                {
                    stateIncome += payee1099.StIncome2;
                    stateTax += payee1099.StTax2;
                }
            }
            else if (payee is Payee1099R)
            {
                var payee1099 = payee as Payee1099R;
                if (string.Equals(StateBeingFiled, payee1099.St1))
                {
                    stateIncome += payee1099.StDist1;
                    stateTax += payee1099.StTax1;
                }
                if (string.Equals(StateBeingFiled, payee1099.St2))
                {
                    stateIncome += payee1099.StDist2;
                    stateTax += payee1099.StTax2;
                }
            }
            else if (payee is PayeeW2G)
            {
                var payeeW2G = payee as PayeeW2G;
                // W2G takes slot 1 with no check of its state.
                stateIncome = payeeW2G.StWinnings1;
                stateTax = payeeW2G.StTax1;
            }

            // Here the ID is looked up by StateBeingFiled, case-insensitively, with dashes
            // removed.
            var stateId = payee.Payer.StateFilings.FirstOrDefault(sf => sf.State.Equals(StateBeingFiled, StringComparison.CurrentCultureIgnoreCase))?.Number?.Replace("-", "");
            var record = base.FormatBRecord(payee, paymentAmounts);
            // Each Remove is followed by an Insert at the same offset. Later offsets stay put as
            // long as each insert matches the removed width. The fields are: 662 state ID
            // zero-padded to 12, 674 state income, 686 35 blanks, 722 state tax, 734 a zero
            // amount, 746 the two-character state code. Offset 721 keeps what the base wrote.
            var result = record.Remove(662, 12).Insert(662, Utilities.SetLength(stateId, 12, '0'))
                .Remove(674, 12).Insert(674, FormatAmount(stateIncome, 12))
                .Remove(686, 35).Insert(686, new string(' ', 35))
                .Remove(722, 12).Insert(722, FormatAmount(stateTax, 12))
                .Remove(734, 12).Insert(734, FormatAmount(0, 12))
                .Remove(746, 2).Insert(746, Utilities.SetLength(GetStateCode(StateBeingFiled), 2));
            return result;
        }

        protected override void OnAfterLastPayee(StreamWriter writer, Payer payer)
        {
            // The base hook runs first, so anything it writes comes before this K record.
            base.OnAfterLastPayee(writer, payer);
            // A payer with no stateTotals entry for "IA" gets no K record.
            if (!stateTotals.Any(t => t.Value.State == StateBeingFiled))
            {
                return;
            }
            // The shared sequence counter goes up once for each K record, and its new value is
            // written into the record.
            recordSequencyNumber++;
            var stateId = payer.StateFilings.FirstOrDefault(sf => sf.State.Equals(IowaStateBENCode, StringComparison.CurrentCultureIgnoreCase))?.Number?.Replace("-", "");
            // A total matching this state exists here, since a payer without one returns above.
            var stateTotal = stateTotals.FirstOrDefault(t => t.Value.State == StateBeingFiled).Value;

            // The widths are: 1 for "K", 8 for the payee count, 6 blanks, eighteen control totals
            // of 18 each, 160 blanks, 8 for the sequence number, 174 blanks, 8 for the state ID,
            // 10 zeros, 7 blanks, 18 each for state and local tax, and 4 blanks. They total 746,
            // so the state code starts at offset 746, the same offset B records use.
            writer.Write("K");
            // A count above 99999999 prints with more digits and pushes every later field to the
            // right.
            writer.Write($"{stateTotal.NumberOfPayees:00000000}");
            writer.Write(new string(' ', 6));
            writer.Write(FormatAmount(stateTotal.ControlTotals[0], 18));
            writer.Write(FormatAmount(stateTotal.ControlTotals[1], 18));
            writer.Write(FormatAmount(stateTotal.ControlTotals[2], 18));
            writer.Write(FormatAmount(stateTotal.ControlTotals[3], 18));
            writer.Write(FormatAmount(stateTotal.ControlTotals[4], 18));
            writer.Write(FormatAmount(stateTotal.ControlTotals[5], 18));
            writer.Write(FormatAmount(stateTotal.ControlTotals[6], 18));
            writer.Write(FormatAmount(stateTotal.ControlTotals[7], 18));
            writer.Write(FormatAmount(stateTotal.ControlTotals[8], 18));
            writer.Write(FormatAmount(stateTotal.ControlTotals[9], 18));
            writer.Write(FormatAmount(stateTotal.ControlTotals[10], 18));
            writer.Write(FormatAmount(stateTotal.ControlTotals[11], 18));
            writer.Write(FormatAmount(stateTotal.ControlTotals[12], 18));
            writer.Write(FormatAmount(stateTotal.ControlTotals[13], 18));
            writer.Write(FormatAmount(stateTotal.ControlTotals[14], 18));
            writer.Write(FormatAmount(stateTotal.ControlTotals[15], 18));
            writer.Write(FormatAmount(stateTotal.ControlTotals[16], 18));
            writer.Write(FormatAmount(stateTotal.ControlTotals[17], 18));
            writer.Write(new string(' ', 160));
            writer.Write($"{recordSequencyNumber:00000000}");
            writer.Write(new string(' ', 174));
            writer.Write(Utilities.SetLength(stateId, 8, '0'));
            writer.Write(new string('0', 10));
            writer.Write(new string(' ', 7));
            writer.Write(FormatAmount(stateTotal.StateIncomeTax, 18));
            writer.Write(FormatAmount(stateTotal.LocalIncomeTax, 18));
            writer.Write(new string(' ', 4));
            writer.Write(stateTotal.StateCode);
            writer.Write(EndOfLine);
        }
    }
}
