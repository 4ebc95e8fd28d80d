/*
 * Exposes five packed month fields, Individual12Months through Individual16Months, as separate
 * string properties, one per form checkbox, so each month can be bound or filled on its own. Every
 * getter reads one slot through GetMonth. Slot 0 is the all-12-months box, and slots 1 to 12 are
 * January through December. Every setter first compares the incoming string with the current
 * decoded value, then stores the result of SetMonth back into the same packed field, and only then
 * raises OnPropertyChanged with its own name. The Individual16 group here covers slots 0 to 3.
 */
using QuaveNix;
using System.ComponentModel.DataAnnotations.Schema;

namespace QuaveNix.Data;

public partial class Payee1095B : Payee
{
    #region Computed form helper properties 

    #region 34 #################################################
    /// <summary>
    /// [NotMapped] keeps Entity Framework from mapping Individual12All to a column of its own. The
    /// value is persisted only through Individual12Months, so any change made here has to go
    /// through that field to be saved. The QuaveNix attribute carries the box label text for this
    /// property.
    /// </summary>
    [NotMapped]
    [QuaveNix(ShortDescription = "Box 34d: All 12 Months (Y/N)")]
    public string Individual12All
    {
        // Slot 0 holds the all-months box. It is kept apart from the twelve monthly slots, 1 to
        // 12, that the properties below use.
        get { return GetMonth(Individual12Months, 0); }
        set
        {
            // The comparison reads through the getter, so it tests the decoded string rather than
            // the raw field. Writing the same value again, for example "Y" when the box already
            // reads "Y", returns here with no write and no change event. This lets a UI write back
            // the value it just read without setting off another notification. String == is
            // ordinal and case-sensitive, so "y" against "Y" falls through to SetMonth.
            if (Individual12All == value) return;
            // SetMonth returns the updated packed value, and that result must be assigned back to
            // Individual12Months. Without the assignment the stored months would stay unchanged.
            // The first argument, (byte)2, is the same in every setter in this file. The current
            // packed value and the slot index follow it.
            Individual12Months = SetMonth((byte)2, Individual12Months, 0, value);
            // The event is raised after the field is updated, so a listener that reads
            // Individual12All in its handler sees the new value. The name is a string literal.
            // Renaming the property without editing this text would announce a name that no
            // binding listens for.
            OnPropertyChanged("Individual12All");
        }
    }

    /// <summary>
    /// Monthly slots start at 1, so the index equals the calendar month number. From here on the
    /// box labels switch from letter d to letter e.
    /// </summary>
    [NotMapped]
    [QuaveNix(ShortDescription = "Box 34e: Jan (Y/N)")]
    public string Individual12Jan
    {
        // January uses index 1, Individual12Jun passes 6 and Individual12Dec passes 12. In this
        // file, month n always uses slot n.
        get { return GetMonth(Individual12Months, 1); }
        set
        {
            if (Individual12Jan == value) return;
            // Each month setter reads Individual12Months fresh at the moment of the call. Several
            // month writes in a row therefore build on each other's results instead of overwriting
            // them with an older copy.
            Individual12Months = SetMonth((byte)2, Individual12Months, 1, value);
            // Only the January property is announced. Listeners of Individual12All or of other
            // months get no event from this write, even if SetMonth changes the packed value they
            // decode.
            OnPropertyChanged("Individual12Jan");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 34e: Feb (Y/N)")]
    public string Individual12Feb
    {
        get { return GetMonth(Individual12Months, 2); }
        set
        {
            if (Individual12Feb == value) return;
            Individual12Months = SetMonth((byte)2, Individual12Months, 2, value);
            OnPropertyChanged("Individual12Feb");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 34e: Mar (Y/N)")]
    public string Individual12Mar
    {
        get { return GetMonth(Individual12Months, 3); }
        set
        {
            if (Individual12Mar == value) return;
            Individual12Months = SetMonth((byte)2, Individual12Months, 3, value);
            OnPropertyChanged("Individual12Mar");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 34e: Apr (Y/N)")]
    public string Individual12Apr
    {
        get { return GetMonth(Individual12Months, 4); }
        set
        {
            if (Individual12Apr == value) return;
            Individual12Months = SetMonth((byte)2, Individual12Months, 4, value);
            OnPropertyChanged("Individual12Apr");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 34e: May (Y/N)")]
    public string Individual12May
    {
        get { return GetMonth(Individual12Months, 5); }
        set
        {
            if (Individual12May == value) return;
            Individual12Months = SetMonth((byte)2, Individual12Months, 5, value);
            OnPropertyChanged("Individual12May");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 34e: Jun (Y/N)")]
    public string Individual12Jun
    {
        get { return GetMonth(Individual12Months, 6); }
        set
        {
            if (Individual12Jun == value) return;
            // Worked example: setting Individual12Jun to "Y" while it reads "N" passes the
            // equality check. It then calls SetMonth((byte)2, Individual12Months, 6, "Y"), stores
            // the returned value in Individual12Months, and raises "Individual12Jun".
            Individual12Months = SetMonth((byte)2, Individual12Months, 6, value);
            OnPropertyChanged("Individual12Jun");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 34e: Jul (Y/N)")]
    public string Individual12Jul
    {
        get { return GetMonth(Individual12Months, 7); }
        set
        {
            if (Individual12Jul == value) return;
            Individual12Months = SetMonth((byte)2, Individual12Months, 7, value);
            OnPropertyChanged("Individual12Jul");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 34e: Aug (Y/N)")]
    public string Individual12Aug
    {
        get { return GetMonth(Individual12Months, 8); }
        set
        {
            if (Individual12Aug == value) return;
            Individual12Months = SetMonth((byte)2, Individual12Months, 8, value);
            OnPropertyChanged("Individual12Aug");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 34e: Sep (Y/N)")]
    public string Individual12Sep
    {
        get { return GetMonth(Individual12Months, 9); }
        set
        {
            if (Individual12Sep == value) return;
            Individual12Months = SetMonth((byte)2, Individual12Months, 9, value);
            OnPropertyChanged("Individual12Sep");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 34e: Oct (Y/N)")]
    public string Individual12Oct
    {
        get { return GetMonth(Individual12Months, 10); }
        set
        {
            if (Individual12Oct == value) return;
            Individual12Months = SetMonth((byte)2, Individual12Months, 10, value);
            OnPropertyChanged("Individual12Oct");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 34e: Nov (Y/N)")]
    public string Individual12Nov
    {
        get { return GetMonth(Individual12Months, 11); }
        set
        {
            if (Individual12Nov == value) return;
            Individual12Months = SetMonth((byte)2, Individual12Months, 11, value);
            OnPropertyChanged("Individual12Nov");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 34e: Dec (Y/N)")]
    public string Individual12Dec
    {
        // Slot 12 is the last monthly slot. Together with slot 0, each packed field in this file
        // is addressed by indexes 0 to 12, thirteen in all.
        get { return GetMonth(Individual12Months, 12); }
        set
        {
            if (Individual12Dec == value) return;
            Individual12Months = SetMonth((byte)2, Individual12Months, 12, value);
            OnPropertyChanged("Individual12Dec");
        }
    }
    #endregion

    #region 35 #################################################
    /// <summary>
    /// Box 35 repeats the box 34 pattern against a separate field, Individual13Months. None of
    /// these accessors touch Individual12Months, so the two groups are independent in this code.
    /// </summary>
    [NotMapped]
    [QuaveNix(ShortDescription = "Box 35d: All 12 Months (Y/N)")]
    public string Individual13All
    {
        get { return GetMonth(Individual13Months, 0); }
        set
        {
            // This is the same early return as in box 34. Equality is tested against the decoded
            // value of Individual13All, and a no-op write leaves both the field and its listeners
            // untouched.
            if (Individual13All == value) return;
            // Slot 0 is used for the all-months box exactly as in box 34, so the index layout is
            // the same across the groups in this file.
            Individual13Months = SetMonth((byte)2, Individual13Months, 0, value);
            OnPropertyChanged("Individual13All");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 35e: Jan (Y/N)")]
    public string Individual13Jan
    {
        get { return GetMonth(Individual13Months, 1); }
        set
        {
            if (Individual13Jan == value) return;
            Individual13Months = SetMonth((byte)2, Individual13Months, 1, value);
            OnPropertyChanged("Individual13Jan");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 35e: Feb (Y/N)")]
    public string Individual13Feb
    {
        get { return GetMonth(Individual13Months, 2); }
        set
        {
            if (Individual13Feb == value) return;
            Individual13Months = SetMonth((byte)2, Individual13Months, 2, value);
            OnPropertyChanged("Individual13Feb");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 35e: Mar (Y/N)")]
    public string Individual13Mar
    {
        get { return GetMonth(Individual13Months, 3); }
        set
        {
            if (Individual13Mar == value) return;
            Individual13Months = SetMonth((byte)2, Individual13Months, 3, value);
            OnPropertyChanged("Individual13Mar");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 35e: Apr (Y/N)")]
    public string Individual13Apr
    {
        get { return GetMonth(Individual13Months, 4); }
        set
        {
            if (Individual13Apr == value) return;
            Individual13Months = SetMonth((byte)2, Individual13Months, 4, value);
            OnPropertyChanged("Individual13Apr");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 35e: May (Y/N)")]
    public string Individual13May
    {
        get { return GetMonth(Individual13Months, 5); }
        set
        {
            if (Individual13May == value) return;
            Individual13Months = SetMonth((byte)2, Individual13Months, 5, value);
            OnPropertyChanged("Individual13May");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 35e: Jun (Y/N)")]
    public string Individual13Jun
    {
        get { return GetMonth(Individual13Months, 6); }
        set
        {
            if (Individual13Jun == value) return;
            Individual13Months = SetMonth((byte)2, Individual13Months, 6, value);
            OnPropertyChanged("Individual13Jun");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 35e: Jul (Y/N)")]
    public string Individual13Jul
    {
        get { return GetMonth(Individual13Months, 7); }
        set
        {
            if (Individual13Jul == value) return;
            Individual13Months = SetMonth((byte)2, Individual13Months, 7, value);
            OnPropertyChanged("Individual13Jul");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 35e: Aug (Y/N)")]
    public string Individual13Aug
    {
        get { return GetMonth(Individual13Months, 8); }
        set
        {
            if (Individual13Aug == value) return;
            Individual13Months = SetMonth((byte)2, Individual13Months, 8, value);
            OnPropertyChanged("Individual13Aug");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 35e: Sep (Y/N)")]
    public string Individual13Sep
    {
        get { return GetMonth(Individual13Months, 9); }
        set
        {
            if (Individual13Sep == value) return;
            Individual13Months = SetMonth((byte)2, Individual13Months, 9, value);
            OnPropertyChanged("Individual13Sep");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 35e: Oct (Y/N)")]
    public string Individual13Oct
    {
        get { return GetMonth(Individual13Months, 10); }
        set
        {
            if (Individual13Oct == value) return;
            Individual13Months = SetMonth((byte)2, Individual13Months, 10, value);
            OnPropertyChanged("Individual13Oct");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 35e: Nov (Y/N)")]
    public string Individual13Nov
    {
        get { return GetMonth(Individual13Months, 11); }
        set
        {
            if (Individual13Nov == value) return;
            Individual13Months = SetMonth((byte)2, Individual13Months, 11, value);
            OnPropertyChanged("Individual13Nov");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 35e: Dec (Y/N)")]
    public string Individual13Dec
    {
        // Setting Individual13Dec raises only "Individual13Dec". Individual13All is not
        // re-announced, so a binding on the all-months box gets no event from this write.
        get { return GetMonth(Individual13Months, 12); }
        set
        {
            if (Individual13Dec == value) return;
            Individual13Months = SetMonth((byte)2, Individual13Months, 12, value);
            OnPropertyChanged("Individual13Dec");
        }
    }
    #endregion

    #region 36 #################################################
    /// <summary>
    /// Box 36 maps to Individual14Months. The box numbers in the labels run two ahead of the digits
    /// in the property names: 34 to 12, 35 to 13, 36 to 14, 37 to 15 and 38 to 16.
    /// </summary>
    [NotMapped]
    [QuaveNix(ShortDescription = "Box 36d: All 12 Months (Y/N)")]
    public string Individual14All
    {
        get { return GetMonth(Individual14Months, 0); }
        set
        {
            if (Individual14All == value) return;
            Individual14Months = SetMonth((byte)2, Individual14Months, 0, value);
            OnPropertyChanged("Individual14All");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 36e: Jan (Y/N)")]
    public string Individual14Jan
    {
        // A null arriving from a binding is compared with == like any other string. It is skipped
        // only if the getter also returns null; otherwise it is passed on to SetMonth.
        get { return GetMonth(Individual14Months, 1); }
        set
        {
            if (Individual14Jan == value) return;
            Individual14Months = SetMonth((byte)2, Individual14Months, 1, value);
            OnPropertyChanged("Individual14Jan");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 36e: Feb (Y/N)")]
    public string Individual14Feb
    {
        get { return GetMonth(Individual14Months, 2); }
        set
        {
            if (Individual14Feb == value) return;
            Individual14Months = SetMonth((byte)2, Individual14Months, 2, value);
            OnPropertyChanged("Individual14Feb");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 36e: Mar (Y/N)")]
    public string Individual14Mar
    {
        get { return GetMonth(Individual14Months, 3); }
        set
        {
            if (Individual14Mar == value) return;
            Individual14Months = SetMonth((byte)2, Individual14Months, 3, value);
            OnPropertyChanged("Individual14Mar");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 36e: Apr (Y/N)")]
    public string Individual14Apr
    {
        get { return GetMonth(Individual14Months, 4); }
        set
        {
            if (Individual14Apr == value) return;
            Individual14Months = SetMonth((byte)2, Individual14Months, 4, value);
            OnPropertyChanged("Individual14Apr");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 36e: May (Y/N)")]
    public string Individual14May
    {
        get { return GetMonth(Individual14Months, 5); }
        set
        {
            if (Individual14May == value) return;
            Individual14Months = SetMonth((byte)2, Individual14Months, 5, value);
            OnPropertyChanged("Individual14May");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 36e: Jun (Y/N)")]
    public string Individual14Jun
    {
        get { return GetMonth(Individual14Months, 6); }
        set
        {
            if (Individual14Jun == value) return;
            Individual14Months = SetMonth((byte)2, Individual14Months, 6, value);
            OnPropertyChanged("Individual14Jun");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 36e: Jul (Y/N)")]
    public string Individual14Jul
    {
        get { return GetMonth(Individual14Months, 7); }
        set
        {
            if (Individual14Jul == value) return;
            Individual14Months = SetMonth((byte)2, Individual14Months, 7, value);
            OnPropertyChanged("Individual14Jul");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 36e: Aug (Y/N)")]
    public string Individual14Aug
    {
        // August is slot 8. The month names follow calendar order, so the properties in each
        // region are in ascending slot order.
        get { return GetMonth(Individual14Months, 8); }
        set
        {
            if (Individual14Aug == value) return;
            Individual14Months = SetMonth((byte)2, Individual14Months, 8, value);
            OnPropertyChanged("Individual14Aug");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 36e: Sep (Y/N)")]
    public string Individual14Sep
    {
        get { return GetMonth(Individual14Months, 9); }
        set
        {
            if (Individual14Sep == value) return;
            Individual14Months = SetMonth((byte)2, Individual14Months, 9, value);
            OnPropertyChanged("Individual14Sep");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 36e: Oct (Y/N)")]
    public string Individual14Oct
    {
        get { return GetMonth(Individual14Months, 10); }
        set
        {
            if (Individual14Oct == value) return;
            Individual14Months = SetMonth((byte)2, Individual14Months, 10, value);
            OnPropertyChanged("Individual14Oct");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 36e: Nov (Y/N)")]
    public string Individual14Nov
    {
        get { return GetMonth(Individual14Months, 11); }
        set
        {
            if (Individual14Nov == value) return;
            Individual14Months = SetMonth((byte)2, Individual14Months, 11, value);
            OnPropertyChanged("Individual14Nov");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 36e: Dec (Y/N)")]
    public string Individual14Dec
    {
        get { return GetMonth(Individual14Months, 12); }
        set
        {
            if (Individual14Dec == value) return;
            Individual14Months = SetMonth((byte)2, Individual14Months, 12, value);
            OnPropertyChanged("Individual14Dec");
        }
    }
    #endregion

    #region 37 #################################################
    /// <summary>
    /// Box 37 is backed by Individual15Months. It has the same thirteen properties as boxes 34 to
    /// 36: All plus January to December.
    /// </summary>
    [NotMapped]
    [QuaveNix(ShortDescription = "Box 37d: All 12 Months (Y/N)")]
    public string Individual15All
    {
        get { return GetMonth(Individual15Months, 0); }
        set
        {
            if (Individual15All == value) return;
            // Each property in this pattern names its field three times: in the getter, as the
            // SetMonth argument and as the assignment target. It names itself twice: in the
            // comparison and in the notification literal. All five must agree when a block is
            // copied to another group.
            Individual15Months = SetMonth((byte)2, Individual15Months, 0, value);
            OnPropertyChanged("Individual15All");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 37e: Jan (Y/N)")]
    public string Individual15Jan
    {
        get { return GetMonth(Individual15Months, 1); }
        set
        {
            if (Individual15Jan == value) return;
            Individual15Months = SetMonth((byte)2, Individual15Months, 1, value);
            OnPropertyChanged("Individual15Jan");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 37e: Feb (Y/N)")]
    public string Individual15Feb
    {
        get { return GetMonth(Individual15Months, 2); }
        set
        {
            if (Individual15Feb == value) return;
            Individual15Months = SetMonth((byte)2, Individual15Months, 2, value);
            OnPropertyChanged("Individual15Feb");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 37e: Mar (Y/N)")]
    public string Individual15Mar
    {
        get { return GetMonth(Individual15Months, 3); }
        set
        {
            if (Individual15Mar == value) return;
            Individual15Months = SetMonth((byte)2, Individual15Months, 3, value);
            OnPropertyChanged("Individual15Mar");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 37e: Apr (Y/N)")]
    public string Individual15Apr
    {
        get { return GetMonth(Individual15Months, 4); }
        set
        {
            if (Individual15Apr == value) return;
            Individual15Months = SetMonth((byte)2, Individual15Months, 4, value);
            OnPropertyChanged("Individual15Apr");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 37e: May (Y/N)")]
    public string Individual15May
    {
        get { return GetMonth(Individual15Months, 5); }
        set
        {
            if (Individual15May == value) return;
            Individual15Months = SetMonth((byte)2, Individual15Months, 5, value);
            OnPropertyChanged("Individual15May");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 37e: Jun (Y/N)")]
    public string Individual15Jun
    {
        // Individual15Jun passes 6 in both its getter and its SetMonth call. In this file, the
        // getter and setter of a property always use the same slot, so a read after a write
        // decodes the slot that was just written.
        get { return GetMonth(Individual15Months, 6); }
        set
        {
            if (Individual15Jun == value) return;
            Individual15Months = SetMonth((byte)2, Individual15Months, 6, value);
            OnPropertyChanged("Individual15Jun");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 37e: Jul (Y/N)")]
    public string Individual15Jul
    {
        get { return GetMonth(Individual15Months, 7); }
        set
        {
            if (Individual15Jul == value) return;
            Individual15Months = SetMonth((byte)2, Individual15Months, 7, value);
            OnPropertyChanged("Individual15Jul");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 37e: Aug (Y/N)")]
    public string Individual15Aug
    {
        get { return GetMonth(Individual15Months, 8); }
        set
        {
            if (Individual15Aug == value) return;
            Individual15Months = SetMonth((byte)2, Individual15Months, 8, value);
            OnPropertyChanged("Individual15Aug");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 37e: Sep (Y/N)")]
    public string Individual15Sep
    {
        get { return GetMonth(Individual15Months, 9); }
        set
        {
            if (Individual15Sep == value) return;
            Individual15Months = SetMonth((byte)2, Individual15Months, 9, value);
            OnPropertyChanged("Individual15Sep");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 37e: Oct (Y/N)")]
    public string Individual15Oct
    {
        get { return GetMonth(Individual15Months, 10); }
        set
        {
            if (Individual15Oct == value) return;
            Individual15Months = SetMonth((byte)2, Individual15Months, 10, value);
            OnPropertyChanged("Individual15Oct");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 37e: Nov (Y/N)")]
    public string Individual15Nov
    {
        get { return GetMonth(Individual15Months, 11); }
        set
        {
            if (Individual15Nov == value) return;
            Individual15Months = SetMonth((byte)2, Individual15Months, 11, value);
            OnPropertyChanged("Individual15Nov");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 37e: Dec (Y/N)")]
    public string Individual15Dec
    {
        // December closes box 37 at slot 12, the highest monthly index.
        get { return GetMonth(Individual15Months, 12); }
        set
        {
            if (Individual15Dec == value) return;
            Individual15Months = SetMonth((byte)2, Individual15Months, 12, value);
            OnPropertyChanged("Individual15Dec");
        }
    }
    #endregion

    #region 38 #################################################
    /// <summary>
    /// Box 38 is backed by Individual16Months. In this file it has only the all-months property and
    /// January through March, which are slots 0 to 3.
    /// </summary>
    [NotMapped]
    [QuaveNix(ShortDescription = "Box 38d: All 12 Months (Y/N)")]
    public string Individual16All
    {
        get { return GetMonth(Individual16Months, 0); }
        set
        {
            if (Individual16All == value) return;
            // The write path is the same: the current Individual16Months value goes to SetMonth
            // with slot 0, and the result is stored back before the notification.
            Individual16Months = SetMonth((byte)2, Individual16Months, 0, value);
            OnPropertyChanged("Individual16All");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 38e: Jan (Y/N)")]
    public string Individual16Jan
    {
        get { return GetMonth(Individual16Months, 1); }
        set
        {
            if (Individual16Jan == value) return;
            Individual16Months = SetMonth((byte)2, Individual16Months, 1, value);
            OnPropertyChanged("Individual16Jan");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 38e: Feb (Y/N)")]
    public string Individual16Feb
    {
        get { return GetMonth(Individual16Months, 2); }
        set
        {
            if (Individual16Feb == value) return;
            Individual16Months = SetMonth((byte)2, Individual16Months, 2, value);
            OnPropertyChanged("Individual16Feb");
        }
    }

    [NotMapped]
    [QuaveNix(ShortDescription = "Box 38e: Mar (Y/N)")]
    public string Individual16Mar
    {
        // March reads slot 3, the highest slot of Individual16Months exposed here.
        get { return GetMonth(Individual16Months, 3); }
        set
        {
            if (Individual16Mar == value) return;
            // Writing March stores the result in Individual16Months like every other setter.
            // Raising "Individual16Mar" next is the final step of the pattern.
            Individual16Months = SetMonth((byte)2, Individual16Months, 3, value);
            OnPropertyChanged("Individual16Mar");
        }
    }
    #endregion 

    #endregion
}
