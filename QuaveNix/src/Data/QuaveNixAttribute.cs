/*
 * Marks a property or field with a short and a long description, one per member, for showing on
 * screen or sending as option data.
 */
using System;
using System.Linq;

namespace QuaveNix.Data
{
    /// <summary>
    /// Used to provide descriptions from classes (for display on screen or to send option data)
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class QuaveNixAttribute : Attribute
    {
        public string ShortDescription { get; set; }
        public string Description { get; set; }
    }
}
