/*
 * Works on a payee record's eighteen numbered individual slots, each made of a name, TIN, date of
 * birth and months string, and handles compacting, copying and parent lookup for it.
 * RemoveEmptyIndividuals tests one chosen slot with IsEmptyIndividual. If that slot is empty, it
 * shifts every later slot up by one and clears slot 18, so later calls see the new positions. Copy
 * takes the generic Copy<Payee1095B> result and then assigns the origin, date of birth, employer
 * and all slot fields by hand. Parent finds the record whose Id equals ParentId through Context on
 * each read, and GetAmounts reports no amounts for this record.
 */
using QuaveNix.Printing;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace QuaveNix.Data
{
    public partial class Payee1095B
    {

        /// <summary>
        /// A slot counts as empty only when all four parts are blank: name and TIN null or
        /// whitespace, no date of birth, and a months string that is null or has no uppercase 'Y'.
        /// For example, name "", TIN null, no date and months "NNN" is empty. The same slot with
        /// months "NYN", or with any date of birth set, is kept. An empty months string also counts
        /// as empty, since Contains('Y') is false on it.
        /// </summary>
        private static bool IsEmptyIndividual(string name, string tin, DateTime? dob, string months)
        {
            // The && chain stops at the first filled part, so months is only inspected when the
            // other three are blank. The null test must come before Contains so that Contains is
            // never called on null.
            return string.IsNullOrWhiteSpace(name) && string.IsNullOrWhiteSpace(tin) && !dob.HasValue
                && (months == null || !months.Contains('Y'));
        }

        /// <summary>
        /// Removes at most one slot per call: the slot numbered startingWith, and only if
        /// IsEmptyIndividual finds it empty. Each block below handles slot k by moving slot k+1
        /// into it and clearing slot k+1. Once one block fires, changed is true and every following
        /// block runs without testing, so the whole tail moves up one place and slot 18 ends up
        /// null. Example: with startingWith 3 and slot 3 empty, slots 4..18 move to 3..17, slot 18
        /// is cleared and the method returns true. If slot 3 is filled, nothing moves and the
        /// result is false.
        /// </summary>
        public bool RemoveEmptyIndividuals(byte startingWith)
        {
            // changed doubles as the cascade flag. Before any shift it is false, so only the block
            // whose number equals startingWith can enter; after a shift it forces every later
            // block through.
            bool changed = false;
            // Here changed is still false, so this block runs only for startingWith == 1.
            if (changed || startingWith == 1)
            {
                // In the matching block the slot itself must be empty before anything moves. In
                // later blocks changed skips this test, because the slot was just overwritten by
                // the shift above and must take the next one regardless.
                if (changed || IsEmptyIndividual(Individual1Name, Individual1Tin, Individual1Dob, Individual1Months))
                {
                    // The copy happens before slot 2 is cleared; reversing the order would lose
                    // slot 2's values. Slot 2 moves up even when it is empty itself, and the new
                    // slot 1 is not tested again, so two empty slots in a row take two calls to
                    // remove.
                    Individual1Name = Individual2Name;
                    Individual1Tin = Individual2Tin;
                    Individual1Dob = Individual2Dob;
                    Individual1Months = Individual2Months;
                    // Clearing slot 2 leaves the tail correct if this turns out to be the last
                    // shift. Every later block overwrites slot 2 with slot 3's data, so after a
                    // cascade only the clear of slot 18 stays.
                    Individual2Name = null;
                    Individual2Tin = null;
                    Individual2Dob = null;
                    Individual2Months = null;
                    changed = true;
                }
            }
            // From here on each block repeats the same pattern one slot further down. A block is
            // entered either because startingWith names its slot or because an earlier block
            // already shifted.
            if (changed || startingWith == 2)
            {
                if (changed || IsEmptyIndividual(Individual2Name, Individual2Tin, Individual2Dob, Individual2Months))
                {
                    Individual2Name = Individual3Name;
                    Individual2Tin = Individual3Tin;
                    Individual2Dob = Individual3Dob;
                    Individual2Months = Individual3Months;
                    Individual3Name = null;
                    Individual3Tin = null;
                    Individual3Dob = null;
                    Individual3Months = null;
                    changed = true;
                }
            }
            if (changed || startingWith == 3)
            {
                if (changed || IsEmptyIndividual(Individual3Name, Individual3Tin, Individual3Dob, Individual3Months))
                {
                    Individual3Name = Individual4Name;
                    Individual3Tin = Individual4Tin;
                    Individual3Dob = Individual4Dob;
                    Individual3Months = Individual4Months;
                    Individual4Name = null;
                    Individual4Tin = null;
                    Individual4Dob = null;
                    Individual4Months = null;
                    changed = true;
                }
            }
            if (changed || startingWith == 4)
            {
                if (changed || IsEmptyIndividual(Individual4Name, Individual4Tin, Individual4Dob, Individual4Months))
                {
                    Individual4Name = Individual5Name;
                    Individual4Tin = Individual5Tin;
                    Individual4Dob = Individual5Dob;
                    Individual4Months = Individual5Months;
                    Individual5Name = null;
                    Individual5Tin = null;
                    Individual5Dob = null;
                    Individual5Months = null;
                    changed = true;
                }
            }
            if (changed || startingWith == 5)
            {
                if (changed || IsEmptyIndividual(Individual5Name, Individual5Tin, Individual5Dob, Individual5Months))
                {
                    Individual5Name = Individual6Name;
                    Individual5Tin = Individual6Tin;
                    Individual5Dob = Individual6Dob;
                    Individual5Months = Individual6Months;
                    Individual6Name = null;
                    Individual6Tin = null;
                    Individual6Dob = null;
                    Individual6Months = null;
                    changed = true;
                }
            }
            if (changed || startingWith == 6)
            {
                if (changed || IsEmptyIndividual(Individual6Name, Individual6Tin, Individual6Dob, Individual6Months))
                {
                    Individual6Name = Individual7Name;
                    Individual6Tin = Individual7Tin;
                    Individual6Dob = Individual7Dob;
                    Individual6Months = Individual7Months;
                    Individual7Name = null;
                    Individual7Tin = null;
                    Individual7Dob = null;
                    Individual7Months = null;
                    changed = true;
                }
            }
            if (changed || startingWith == 7)
            {
                if (changed || IsEmptyIndividual(Individual7Name, Individual7Tin, Individual7Dob, Individual7Months))
                {
                    Individual7Name = Individual8Name;
                    Individual7Tin = Individual8Tin;
                    Individual7Dob = Individual8Dob;
                    Individual7Months = Individual8Months;
                    Individual8Name = null;
                    Individual8Tin = null;
                    Individual8Dob = null;
                    Individual8Months = null;
                    changed = true;
                }
            }
            if (changed || startingWith == 8)
            {
                if (changed || IsEmptyIndividual(Individual8Name, Individual8Tin, Individual8Dob, Individual8Months))
                {
                    Individual8Name = Individual9Name;
                    Individual8Tin = Individual9Tin;
                    Individual8Dob = Individual9Dob;
                    Individual8Months = Individual9Months;
                    Individual9Name = null;
                    Individual9Tin = null;
                    Individual9Dob = null;
                    Individual9Months = null;
                    changed = true;
                }
            }
            if (changed || startingWith == 9)
            {
                if (changed || IsEmptyIndividual(Individual9Name, Individual9Tin, Individual9Dob, Individual9Months))
                {
                    Individual9Name = Individual10Name;
                    Individual9Tin = Individual10Tin;
                    Individual9Dob = Individual10Dob;
                    Individual9Months = Individual10Months;
                    Individual10Name = null;
                    Individual10Tin = null;
                    Individual10Dob = null;
                    Individual10Months = null;
                    changed = true;
                }
            }
            if (changed || startingWith == 10)
            {
                if (changed || IsEmptyIndividual(Individual10Name, Individual10Tin, Individual10Dob, Individual10Months))
                {
                    Individual10Name = Individual11Name;
                    Individual10Tin = Individual11Tin;
                    Individual10Dob = Individual11Dob;
                    Individual10Months = Individual11Months;
                    Individual11Name = null;
                    Individual11Tin = null;
                    Individual11Dob = null;
                    Individual11Months = null;
                    changed = true;
                }
            }
            if (changed || startingWith == 11)
            {
                if (changed || IsEmptyIndividual(Individual11Name, Individual11Tin, Individual11Dob, Individual11Months))
                {
                    Individual11Name = Individual12Name;
                    Individual11Tin = Individual12Tin;
                    Individual11Dob = Individual12Dob;
                    Individual11Months = Individual12Months;
                    Individual12Name = null;
                    Individual12Tin = null;
                    Individual12Dob = null;
                    Individual12Months = null;
                    changed = true;
                }
            }
            if (changed || startingWith == 12)
            {
                if (changed || IsEmptyIndividual(Individual12Name, Individual12Tin, Individual12Dob, Individual12Months))
                {
                    Individual12Name = Individual13Name;
                    Individual12Tin = Individual13Tin;
                    Individual12Dob = Individual13Dob;
                    Individual12Months = Individual13Months;
                    Individual13Name = null;
                    Individual13Tin = null;
                    Individual13Dob = null;
                    Individual13Months = null;
                    changed = true;
                }
            }
            if (changed || startingWith == 13)
            {
                if (changed || IsEmptyIndividual(Individual13Name, Individual13Tin, Individual13Dob, Individual13Months))
                {
                    Individual13Name = Individual14Name;
                    Individual13Tin = Individual14Tin;
                    Individual13Dob = Individual14Dob;
                    Individual13Months = Individual14Months;
                    Individual14Name = null;
                    Individual14Tin = null;
                    Individual14Dob = null;
                    Individual14Months = null;
                    changed = true;
                }
            }
            if (changed || startingWith == 14)
            {
                if (changed || IsEmptyIndividual(Individual14Name, Individual14Tin, Individual14Dob, Individual14Months))
                {
                    Individual14Name = Individual15Name;
                    Individual14Tin = Individual15Tin;
                    Individual14Dob = Individual15Dob;
                    Individual14Months = Individual15Months;
                    Individual15Name = null;
                    Individual15Tin = null;
                    Individual15Dob = null;
                    Individual15Months = null;
                    changed = true;
                }
            }
            if (changed || startingWith == 15)
            {
                if (changed || IsEmptyIndividual(Individual15Name, Individual15Tin, Individual15Dob, Individual15Months))
                {
                    Individual15Name = Individual16Name;
                    Individual15Tin = Individual16Tin;
                    Individual15Dob = Individual16Dob;
                    Individual15Months = Individual16Months;
                    Individual16Name = null;
                    Individual16Tin = null;
                    Individual16Dob = null;
                    Individual16Months = null;
                    changed = true;
                }
            }
            if (changed || startingWith == 16)
            {
                if (changed || IsEmptyIndividual(Individual16Name, Individual16Tin, Individual16Dob, Individual16Months))
                {
                    Individual16Name = Individual17Name;
                    Individual16Tin = Individual17Tin;
                    Individual16Dob = Individual17Dob;
                    Individual16Months = Individual17Months;
                    Individual17Name = null;
                    Individual17Tin = null;
                    Individual17Dob = null;
                    Individual17Months = null;
                    changed = true;
                }
            }
            // Last block: slot 18 has no successor, so it is only cleared here and never tested. A
            // startingWith of 18 therefore matches no block, and the method returns false without
            // touching slot 18.
            if (changed || startingWith == 17)
            {
                if (changed || IsEmptyIndividual(Individual17Name, Individual17Tin, Individual17Dob, Individual17Months))
                {
                    // Whenever any block from startingWith to 17 fired, slot 18's values end up
                    // here in slot 17.
                    Individual17Name = Individual18Name;
                    Individual17Tin = Individual18Tin;
                    Individual17Dob = Individual18Dob;
                    Individual17Months = Individual18Months;
                    Individual18Name = null;
                    Individual18Tin = null;
                    Individual18Dob = null;
                    Individual18Months = null;
                    changed = true;
                }
            }
            // True means one slot was removed and every slot from startingWith onward now holds
            // its successor's values. False means the record was left untouched, which includes
            // any startingWith of 0 or above 17.
            return changed;
        }


        /// <summary>
        /// Sets nothing beyond what base.SetDefaultValues does.
        /// </summary>
        public override void SetDefaultValues()
        {
            base.SetDefaultValues();
        }

        /// <summary>
        /// Returns a new empty list on each call, so callers that sum or print amounts get nothing
        /// for this record type. Adding to the returned list does not affect the record.
        /// </summary>
        public override IEnumerable<Amount> GetAmounts()
        {
            return new List<Amount>();
        }

        /// <summary>
        /// Declared with new, so it hides the base Copy rather than overriding it. A call through a
        /// base-typed reference runs the base method, not this one.
        /// </summary>
        public new Payee1095B Copy()
        {
            // Starts from the generic Copy<Payee1095B> result and then assigns the fields below
            // explicitly. Every field listed here therefore matches the source after the call,
            // whatever the generic copy did with it.
            Payee1095B copy = this.Copy<Payee1095B>();
            copy.OriginCode = OriginCode;
            copy.Dob = Dob;
            copy.EmployerName = EmployerName;
            copy.EmployerEin = EmployerEin;
            copy.EmployerAddress = EmployerAddress;

            copy.EmployerCity = EmployerCity;
            copy.EmployerState = EmployerState;
            copy.EmployerZip = EmployerZip;

            // Each slot's four fields are assigned together, in slot order 1 to 18, matching the
            // layout that RemoveEmptyIndividuals shifts. A new slot field has to be added here as
            // well as in RemoveEmptyIndividuals for both methods to handle it.
            copy.Individual1Name = Individual1Name;
            copy.Individual1Tin = Individual1Tin;
            copy.Individual1Dob = Individual1Dob;
            copy.Individual1Months = Individual1Months;
            copy.Individual2Name = Individual2Name;
            copy.Individual2Tin = Individual2Tin;
            copy.Individual2Dob = Individual2Dob;
            copy.Individual2Months = Individual2Months;
            copy.Individual3Name = Individual3Name;
            copy.Individual3Tin = Individual3Tin;
            copy.Individual3Dob = Individual3Dob;
            copy.Individual3Months = Individual3Months;
            copy.Individual4Name = Individual4Name;
            copy.Individual4Tin = Individual4Tin;
            copy.Individual4Dob = Individual4Dob;
            copy.Individual4Months = Individual4Months;
            copy.Individual5Name = Individual5Name;
            copy.Individual5Tin = Individual5Tin;
            copy.Individual5Dob = Individual5Dob;
            copy.Individual5Months = Individual5Months;
            copy.Individual6Name = Individual6Name;
            copy.Individual6Tin = Individual6Tin;
            copy.Individual6Dob = Individual6Dob;
            copy.Individual6Months = Individual6Months;
            copy.Individual7Name = Individual7Name;
            copy.Individual7Tin = Individual7Tin;
            copy.Individual7Dob = Individual7Dob;
            copy.Individual7Months = Individual7Months;
            copy.Individual8Name = Individual8Name;
            copy.Individual8Tin = Individual8Tin;
            copy.Individual8Dob = Individual8Dob;
            copy.Individual8Months = Individual8Months;
            copy.Individual9Name = Individual9Name;
            copy.Individual9Tin = Individual9Tin;
            copy.Individual9Dob = Individual9Dob;
            copy.Individual9Months = Individual9Months;
            copy.Individual10Name = Individual10Name;
            copy.Individual10Tin = Individual10Tin;
            copy.Individual10Dob = Individual10Dob;
            copy.Individual10Months = Individual10Months;
            copy.Individual11Name = Individual11Name;
            copy.Individual11Tin = Individual11Tin;
            copy.Individual11Dob = Individual11Dob;
            copy.Individual11Months = Individual11Months;
            copy.Individual12Name = Individual12Name;
            copy.Individual12Tin = Individual12Tin;
            copy.Individual12Dob = Individual12Dob;
            copy.Individual12Months = Individual12Months;
            copy.Individual13Name = Individual13Name;
            copy.Individual13Tin = Individual13Tin;
            copy.Individual13Dob = Individual13Dob;
            copy.Individual13Months = Individual13Months;
            copy.Individual14Name = Individual14Name;
            copy.Individual14Tin = Individual14Tin;
            copy.Individual14Dob = Individual14Dob;
            copy.Individual14Months = Individual14Months;
            copy.Individual15Name = Individual15Name;
            copy.Individual15Tin = Individual15Tin;
            copy.Individual15Dob = Individual15Dob;
            copy.Individual15Months = Individual15Months;
            copy.Individual16Name = Individual16Name;
            copy.Individual16Tin = Individual16Tin;
            copy.Individual16Dob = Individual16Dob;
            copy.Individual16Months = Individual16Months;
            copy.Individual17Name = Individual17Name;
            copy.Individual17Tin = Individual17Tin;
            copy.Individual17Dob = Individual17Dob;
            copy.Individual17Months = Individual17Months;
            copy.Individual18Name = Individual18Name;
            copy.Individual18Tin = Individual18Tin;
            copy.Individual18Dob = Individual18Dob;
            copy.Individual18Months = Individual18Months;
            return copy;
        }

        #region Relationships

        /// <summary>
        /// NotMapped keeps Entity Framework from treating Parent as a stored column or navigation,
        /// so its value comes only from the getter below.
        /// </summary>
        [NotMapped]
        public virtual Payee1095B Parent
        {
            get
            {
                // A null, empty or whitespace ParentId means there is no parent, and the getter
                // returns null without touching Context.
                if (!string.IsNullOrWhiteSpace(ParentId))
                {
                    // Searches Context.Payee1095Bs on every read, comparing each Id to ParentId,
                    // and nothing is cached here. When no record has that Id, FirstOrDefault
                    // yields null, the same result as a blank ParentId.
                    return Context.Payee1095Bs.FirstOrDefault(p => p.Id == ParentId);
                }
                return null;
            }
        }
        #endregion Relationships
    }
}
