/*
 * Base class for stored entities that raises property-change notifications and keeps a Modified
 * flag in step with Entity Framework change tracking. Each change clears the cached validation
 * results. Unless the change is to Modified itself, it asks the weakly held context for this
 * entity's state and sets Modified. Subclasses get save hooks. GetFields builds field metadata by
 * reflecting a type's properties and matching their column names against the DC3 rows for that
 * type's form number.
 */
namespace QuaveNix.Data
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
	using System.Data.Entity;
	using System.Linq;
	using System.Reflection;
	using Newtonsoft.Json;

	[Serializable]
	public abstract class Item : INotifyPropertyChanged
	{
		/// <summary>
		/// Set to null on every property change, so stale results never survive a value change.
		/// </summary>
		protected List<ValidationResult> validationResults;

		/// <summary>
		/// Entity Framework concurrency token; the setter notifies only when the value really
		/// differs.
		/// </summary>
		[ConcurrencyCheck]
		[JsonIgnore]
		public Guid RowVersion
		{
			get { return rowVersion; }
			set
			{
				if (this.rowVersion != value)
				{
					this.rowVersion = value;
					this.OnPropertyChanged(nameof(this.RowVersion));
				}
			}
		}

		#region INotifyPropertyChanged
		public Item()
		{
		}

		#region Validation

		[NotMapped]
		internal QuaveNixContext Context
		{
			// Returns null when the context was never set or has since been collected; the weak
			// reference lets the entity live without keeping the context alive.
			get => (QuaveNixContext) this.context?.Target;
			set => this.context = new WeakReference(value);
		}

		#endregion

		#region virtual methods
		public virtual void BeforeSave(IEnumerable<ChangeItem> Changes) { }

		public virtual void AfterSave() { }

		public virtual bool OkToAdd() => true;

		#endregion

		[JsonIgnore]
		[NotMapped]
		public bool Modified
		{
			get => this.modified;
			// Changes to Modified skip the state lookup in OnPropertyChanged, which also stops
			// that method from re-entering itself when it sets this property.
			set
			{
				if (this.modified != value)
				{
					this.modified = value;
					this.OnPropertyChanged(nameof(this.Modified));
				}
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		private Guid rowVersion;
		/// <summary>
		/// The context is left out when the item is serialized.
		/// </summary>
		[NonSerialized]
		private WeakReference context;
		private bool modified;
		#endregion
		protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = null)
		{
			this.validationResults = null;
			if (name != nameof(this.Modified))
			{
				var context = this.Context;
				if (context != null)
				{
					if (context.Configuration.AutoDetectChangesEnabled)
					{
						// State is looked up only while Modified is false, so once it becomes true
						// this path never resets it.
						if (! this.Modified)
						{
							// Added, Modified or Deleted mark the item modified; any other state,
							// or no entry at all, clears the flag.
							EntityState? state = context.Entry(this)?.State;
							if (state != null)
								switch (state.Value)
								{
									case EntityState.Added:
									case EntityState.Modified:
									case EntityState.Deleted:
										this.Modified = true;
										break;
									default:
										this.Modified = false;
										break;
								}
							else
								this.Modified = false;
						}
					}
				}
			}
			// Raised after Modified is updated, so handlers see the new Modified value.
			this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
		}
		public static class TinTypes
		{
			public const string EIN = "1";
			public const string SSN = "2";
		}
		public static class YesNo
		{
			public const string Yes = "Y";
			public const string No = "N";
		}


		/// <summary>
		/// Builds one Field per public property, keyed by property name, with names, descriptions
		/// and field numbers taken from attributes and the DC3 table.
		/// </summary>
		public static Fields GetFields(Type type)
		{
			Fields Fields = new Fields();

			using (MagSettingsContext c3Context = new MagSettingsContext())
			{
				// The DC3 rows are loaded once before the loop, so no query runs for each
				// property.
				float? formNumber = Utilities.ConvertTypeToFormNumber(type);
				List<DC3> DC3s = c3Context.DC3s
					.Where(dc3 => dc3.FormNumber == (double?)formNumber)
					.ToList();

				foreach (PropertyInfo prop in type.GetProperties())
				{
					Field Field = new Field
					{
						Property = prop,
					};

					// A property marked [Column("Amt")] gets FieldName "Amt"; when there is no
					// attribute or its name is empty, the property name is used.
					if (prop.GetCustomAttributes(typeof(ColumnAttribute), true).SingleOrDefault() is ColumnAttribute ColumnAttrib)
					{
						Field.FieldName = ColumnAttrib.Name;
					}
					if (string.IsNullOrEmpty(Field.FieldName))
					{
						Field.FieldName = prop.Name;
					}

					// Without a QuaveNixAttribute, the short description falls back to the
					// property name.
					if (prop.GetCustomAttributes(typeof(QuaveNixAttribute), true).FirstOrDefault() is QuaveNixAttribute MFAttrib)
					{
						Field.ShortDescription = MFAttrib.ShortDescription;
					}
					else
					{
						Field.ShortDescription = prop.Name;
					}

					// Takes the first DC3 row whose Fld matches the field name, ignoring case; if
					// none matches, FldNumber stays null.
					Field.FldNumber = DC3s.FirstOrDefault(d => String.Equals(d.Fld, Field.FieldName, StringComparison.CurrentCultureIgnoreCase))?.FldNumber;

					Fields.Add(prop.Name, Field);
				}
			}
			return Fields;
		}
	} // Class Item
} // Namespace
