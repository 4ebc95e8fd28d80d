/*
 * Presents a payer's sixty numbered State/StateNum property pairs as a list of state filings,
 * reading and writing each pair through reflection. The collection keeps a weak reference to its
 * Payer, each filing keeps one back to its collection, and the enumerator keeps one to the
 * collection too. Positional indexing is 1-based and counts only slots where a state or a number
 * is set. The enumerator walks by asking for the next index until it gets null. A filing's number
 * is looked up from the payer each time it is read.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace QuaveNix.Data
{
  [Serializable]
  public class StateFiling
  {
    private string state;

    public StateFiling(StateFilings parent)
    {
      // Being weak, this reference does not keep the collection alive, so Parent yields null once
      // it has been collected.
      this.parent = new WeakReference<StateFilings>(parent);
    }

    protected StateFilings Parent
    {
      get
      {
        StateFilings result;
        parent.TryGetTarget(out result);
        return result;
      }
    }

    private WeakReference<StateFilings> parent;

    public string State { get => state; set => state = value; }

    public string Number
    {
      get
      {
        // Scans slots 1 to 60 and returns the StateNum of the first slot whose State matches,
        // ignoring case under the current culture. For example, State "ny" against State3 = "NY"
        // returns StateNum3 as a string.
        Payer payer = Parent.Payer;
        for (int i = 1; i <= 60; i++)
        {
          object property = payer.GetType().GetProperty(string.Format("State{0}", i)).GetValue(payer);
          string state = property == null ? null : property.ToString();
          if (String.Equals(state, State, StringComparison.CurrentCultureIgnoreCase))
          {
            property = payer.GetType().GetProperty(string.Format("StateNum{0}", i)).GetValue(payer);
            return property == null ? null : property.ToString();
          }
        }
        return null;
      }
      // The assigned value is discarded, so Number always reflects what the payer holds for this
      // State.
      set
      {
      }
    }
  }

  [Serializable]
  public class StateFilings : IList<StateFiling>
  {
    protected WeakReference<Payer> parent;

    internal StateFilings(Payer payer)
    {
      this.parent = new WeakReference<Payer>(payer);
    }

    internal Payer Payer
    {
      get
      {
        Payer result;
        parent.TryGetTarget(out result);
        return result;
      }
    }

    /// <summary>
    /// Counting is unsupported, so callers must enumerate to learn how many filings exist.
    /// </summary>
    public int Count => throw new NotSupportedException();

    public bool IsReadOnly => false;

    public StateFiling this[int index]
    {
      get
      {
        Payer parent = Payer;
        // Skips slots where both fields are empty. With slot 2 = "CA" and slot 5 = "TX", index 1
        // gives CA and index 2 gives TX. Index 0 never matches because the counter is raised
        // before the comparison.
        int foundSubscripts = 0;
        for (int i = 1; i <= 60; i++)
        {
          string state = parent.GetType().GetProperty(string.Format("State{0}", i)).GetValue(parent)?.ToString();
          string stateNb = parent.GetType().GetProperty(string.Format("StateNum{0}", i)).GetValue(parent)?.ToString();
          if (!(String.IsNullOrEmpty(state) && String.IsNullOrEmpty(stateNb)))
          {
            foundSubscripts++;
            if (foundSubscripts == index)
              return new StateFiling(this)
              {
                State = state,
                Number = stateNb
              };
          }
        }

        // Null past the last occupied slot is the end signal that MoveNext relies on.
        return null;
      }
      set => throw new NotSupportedException();
    }

    public StateFiling this[string state]
    {
      get
      {
        Payer parent = Payer;
        for (int i = 1; i <= 60; i++)
        {
          string currentState = parent.GetType().GetProperty(string.Format("State{0}", i)).GetValue(parent)?.ToString();
          if (String.Equals(currentState, state, StringComparison.CurrentCultureIgnoreCase))
            return new StateFiling(this) { State = state };
        }

        return null;
      }
      set
      {
        Payer parent = Payer;
        int subscriptofstate = 0;
        // Prefers the slot that already holds this state and otherwise takes the first blank one.
        // With "CA", blank, "TX", setting "TX" writes slot 3 and setting "NY" writes slot 2.
        for (int i = 1; i <= 60; i++)
        {
          string currentState = parent.GetType().GetProperty(string.Format("State{0}", i)).GetValue(parent)?.ToString();
          if (String.Equals(currentState, state, StringComparison.CurrentCultureIgnoreCase))
          {
            subscriptofstate = i;
            break;
          }
          else if (subscriptofstate == 0 && String.IsNullOrWhiteSpace(currentState))
            subscriptofstate = i;
        }
        parent.GetType().GetProperty(string.Format("State{0}", subscriptofstate)).SetValue(parent, state);
        // The state is written first, so value's Number is read afterwards; a null value clears
        // the number.
        parent.GetType().GetProperty(string.Format("StateNum{0}", subscriptofstate)).SetValue(parent, value?.Number);
      }
    }

    public void Add(StateFiling item)
    {
      throw new NotSupportedException();
    }

    public void Clear()
    {
      Payer parent = Payer;
      // Nulls every pair, including gaps between occupied slots.
      for (int i = 1; i <= 60; i++)
      {
        parent.GetType().GetProperty(string.Format("State{0}", i)).SetValue(parent, null);
        parent.GetType().GetProperty(string.Format("StateNum{0}", i)).SetValue(parent, null);
      }
    }

    public bool Contains(StateFiling item)
    {
      throw new NotSupportedException();
    }

    public void CopyTo(StateFiling[] array, int arrayIndex)
    {
      throw new NotSupportedException();
    }

    public IEnumerator<StateFiling> GetEnumerator()
    {
      return new StateFilingEnumerator(this);
    }

    public bool Remove(StateFiling item)
    {
      Payer parent = Payer;
      // Matches on State alone, clears only the first matching pair, and returns false when no
      // slot matches.
      for (int subscript = 1; subscript <= 60; subscript++)
      {
        System.Reflection.PropertyInfo state = parent.GetType().GetProperty(string.Format("State{0}", subscript));
        if (String.Equals(state.GetValue(parent)?.ToString(), item.State, StringComparison.CurrentCultureIgnoreCase))
        {
          state.SetValue(parent, null);
          parent.GetType().GetProperty(string.Format("StateNum{0}", subscript)).SetValue(parent, null);
          return true;
        }
      }
      return false;
    }

    public int IndexOf(StateFiling item)
    {
      throw new NotSupportedException();
    }

    public void Insert(int index, StateFiling item)
    {
      throw new NotSupportedException();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return new StateFilingEnumerator(this);
    }

    public void RemoveAt(int index)
    {
      throw new NotSupportedException();
    }

    public class StateFilingEnumerator : IEnumerator<StateFiling>
    {
      /// <summary>
      /// Starts at 0, one before the first 1-based item.
      /// </summary>
      private int position;

      public StateFilingEnumerator(StateFilings stateFilings)
      {
        this.parent = new WeakReference<StateFilings>(stateFilings);
      }

      protected StateFilings Parent
      {
        get
        {
          StateFilings result;
          parent.TryGetTarget(out result);
          return result;
        }
      }

      /// <summary>
      /// Builds a new filing on each access by rescanning the slots.
      /// </summary>
      public StateFiling Current => Parent[position];

      object IEnumerator.Current => Parent[position];

      public void Dispose()
      {
      }

      public bool MoveNext()
      {
        // Looks ahead one index and advances only when that index exists, so position always stays
        // on a valid item.
        if (Parent[position + 1] != null)
        {
          position++;
          return true;
        }
        else
          return false;
      }

      public void Reset()
      {
        // Returns to before the first item so that MoveNext starts again at index 1.
        position = 0;
      }

      private WeakReference<StateFilings> parent;
    }
  }
}
