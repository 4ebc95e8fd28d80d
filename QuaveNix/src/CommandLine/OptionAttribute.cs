/*
 * Marks a property as a named command-line option for Parser, with help text, visibility, a
 * required flag and a default value.
 */
using System;

namespace QuaveNix.CommandLine
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class OptionAttribute : Attribute
    {
        public string Name { get; set; }
        public string HelpText { get; set; }
        public bool Hidden { get; set; }
        public bool Required { get; set; }
        public object Default { get; set; }
    }
}
