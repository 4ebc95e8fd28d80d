/*
 * Marks a property as a named command-line verb. Parser fills it with an object parsed from the
 * arguments that follow the name.
 */
using System;

namespace QuaveNix.CommandLine
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class VerbAttribute : Attribute
    {
        public VerbAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
        public string HelpText { get; set; }
        public bool Hidden { get; set; }
    }
}
