/*
 * Pairs a property name with a value; Item.BeforeSave receives sequences of these.
 */
namespace QuaveNix.Data
{
	public class ChangeItem
	{
		public string PropertyName { get; set; }
		public object OriginalValue { get; set; }
	} // class ChangeItem
} // Namespace
