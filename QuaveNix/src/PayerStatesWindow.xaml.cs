/*
 * Edits a payer's state numbers, which are stored in sixty pairs of properties, State1–State60 and
 * StateNum1–StateNum60, read and written by reflection. The constructor builds one StateInfo per
 * key of StatesList.Default plus "BE". Each takes its number from the first slot whose state
 * matches, ignoring case, and is marked Required when the payer's payee filings include that
 * state. StateInfo reports a missing required number through IDataErrorInfo. OK writes each entry
 * back into its matching slot, or into the first empty slot when a number was entered.
 */
using QuaveNix.Data;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace QuaveNix
{
    /// <summary>
    /// Interaction logic for PayerStatesWindow.xaml
    /// </summary>
    public partial class PayerStatesWindow : Window
    {
        private Payer payer;
        public PayerStatesWindow(Payer payer)
        {
            InitializeComponent();

            this.payer = payer;

            StateInfos = new Dictionary<string, StateInfo>();

            var payeeStates = payer.GetPayeeStateFilings();

            // The keys are copied into a new list so that adding "BE" leaves the shared dictionary
            // unchanged.
            var allStates = new List<string>(StatesList.Default.Keys);
            allStates.Add("BE");
            foreach (string state in allStates)
            {
                string stateNum = null;
                for (int i = 1; i <= 60; i++)
                {
                    string stateName = payer.GetType().GetProperty($"State{i}").GetValue(payer)?.ToString();
                    if (string.Equals(state, stateName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        stateNum = payer.GetType().GetProperty($"StateNum{i}").GetValue(payer)?.ToString();
                        break;
                    }
                }
                // Whether "BE" is required depends on the "IA" filing key.
                StateInfos[state] = new StateInfo { State = state, StateNum = stateNum, Required = payeeStates.ContainsKey(state == "BE" ? "IA" : state) };
            }


            this.DataContext = this;
        }

        public class StateInfo : System.ComponentModel.IDataErrorInfo
        {
            public string State { get; set; }
            public string StateNum { get; set; }

            public bool Required { get; set; }

            /// <summary>
            /// The indexer ignores columnName, so Error and every column report the same message.
            /// </summary>
            public string Error => this[""];

            public string this[string columnName]
            {
                get
                {
                    // Example: Required with StateNum "  " gives "State number for OH is
                    // required".
                    if (Required && string.IsNullOrWhiteSpace(StateNum))
                    {
                        return "State number for " + State + " is required";
                    }
                    return null;
                }
            }
        }

        public Dictionary<string, StateInfo> StateInfos { get; set; }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (var si in StateInfos.Values)
            {
                int slot = 0;
                for (int i = 1; i <= 60; i++)
                {
                    string stateName = payer.GetType().GetProperty($"State{i}").GetValue(payer)?.ToString();
                    // A matching state ends the search and replaces any empty slot found earlier.
                    // With slot 3 empty and slot 7 holding "TX", TX is written to slot 7.
                    if (string.Equals(si.State, stateName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        slot = i;
                        break;
                    }
                    // An empty slot is taken only for entries that have a number, so unmatched
                    // entries without one get no slot.
                    if (slot == 0 && string.IsNullOrWhiteSpace(stateName) && !string.IsNullOrWhiteSpace(si.StateNum))
                    {
                        slot = i;
                    }
                }
                if (slot > 0)
                {
                    var si_state = payer.GetType().GetProperty($"State{slot}");
                    var si_statenum = payer.GetType().GetProperty($"StateNum{slot}");

                    // The comparison is case-sensitive, so a stored "tx" is rewritten as "TX".
                    if (!string.Equals(si_state.GetValue(payer)?.ToString(), si.State))
                    {
                        si_state.SetValue(payer, si.State);
                    }
                    if (!string.Equals(si_statenum.GetValue(payer)?.ToString(), si.StateNum))
                    {
                        si_statenum.SetValue(payer, si.StateNum);
                    }
                }
            }
            Close();

        }
    }
}
