/*
 * Fills an object tree from command-line arguments by reflection. Properties marked with
 * OptionAttribute take "--name" or "--name=value". Properties marked with VerbAttribute take a
 * nested object, parsed from the words that follow the verb name. One index, shared through the
 * recursive calls, tracks how far the arguments have been consumed. Any exception raised while
 * parsing, including the one thrown on purpose after help is printed, is reported as
 * HelpWasTriggered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace QuaveNix.CommandLine
{
    internal class Parser
    {
        public class ParseResults<T>
        {
            public T Value { get; set; }
            public bool HelpWasTriggered { get; set; }
        }

        public ParseResults<T> Parse<T>(string[] args) where T : class, new()
        {
            var rv = new ParseResults<T>();
            var idx = 0;

            try
            {
                rv.Value = Parse(typeof(T), args, ref idx) as T;
                // Only the root object is validated here, after all of its nested verbs have been
                // filled.
                if (rv.Value is Arguments arguments)
                {
                    arguments.Validate();
                }
                
            }
            catch (Exception)
            {
                // Silent is forced on for a failed parse or a help request. Value stays null
                // unless the failure came from Validate.
                Globals.Silent = true;
                rv.HelpWasTriggered = true;
            }

            return rv;
        }

        /// <summary>
        /// Help text lines up in one column. Options follow "  --" and are padded to the longest
        /// name plus 5; verbs follow "  " and are padded plus 7. With a longest name of 6, both
        /// texts start at column 15. Hidden options are left out of the list but still count toward
        /// the width.
        /// </summary>
        void WriteHelp(List<OptionItem> optionItems, List<VerbItem> verbItems)
        {
            var longestStringLength = 0;

            if (optionItems.Count > 0)
            {
                longestStringLength = optionItems.Max(o => o.Attribute.Name.Length);
            }
            if (verbItems.Count > 0)
            {
                var verbLength = verbItems.Max(v => v.Attribute.Name.Length);
                if (verbLength > longestStringLength)
                    longestStringLength = verbLength;
            }

            Console.WriteLine(Environment.NewLine);
            Console.WriteLine(Environment.NewLine + "  --" + "help".PadRight(longestStringLength + 5) + "Display this help screen");
            foreach (var optionItem in optionItems.Where(o => !o.Attribute.Hidden))
            {
                Console.WriteLine(Environment.NewLine + "  --" + optionItem.Attribute.Name.PadRight(longestStringLength + 5) + optionItem.Attribute.HelpText);
            }
                
            foreach (var verb in verbItems)
            {
                Console.WriteLine(Environment.NewLine + "  " + verb.Attribute.Name.PadRight(longestStringLength + 7) + verb.Attribute.HelpText);
            }
        }

        object Parse(Type type, string[] args, ref int idx)
        {
            var options = new List<OptionItem>();
            var verbs = new List<VerbItem>();
            var instance = Activator.CreateInstance(type);

            foreach (var property in type.GetProperties())
            {
                var option = property.GetCustomAttributes(typeof(OptionAttribute), true).FirstOrDefault() as OptionAttribute;
                if (option != null)
                {
                    if (string.IsNullOrEmpty(option.Name))
                    {
                        option.Name = property.Name;
                    }

                    // Set the default on the instance
                    if (option.Default != null)
                    {
                        property.SetValue(instance, Convert.ChangeType(option.Default, property.PropertyType));
                    }

                    options.Add(new OptionItem() { Attribute = option, Property = property });
                    continue;
                }

                var verb = property.GetCustomAttributes(typeof(VerbAttribute), true).FirstOrDefault() as VerbAttribute;
                if (verb != null)
                {
                    if (string.IsNullOrEmpty(verb.Name))
                    {
                        verb.Name = property.Name;
                    }
                    verbs.Add(new VerbItem() { Attribute = verb, Property = property });
                    continue;
                }
            }

            while (idx < args.Length)
            {
                var arg = args[idx];
                if (arg.StartsWith("--"))
                {
                    // Option
                    var argName = arg.Substring(2);
                    object argValue = null;
                    var idxEquals = argName.IndexOf('=');
                    // idxEquals must be above 0, so "--=x" keeps "=x" as the name and matches no
                    // option.
                    if (idxEquals > 0)
                    {
                        argValue = argName.Substring(idxEquals + 1);
                        argName = argName.Substring(0, idxEquals);
                    }
                    if (string.Equals(argName, "help", StringComparison.CurrentCultureIgnoreCase))
                    {
                        WriteHelp(options, verbs);
                        // The exception unwinds every nested Parse call back to Parse<T>, which
                        // turns it into HelpWasTriggered.
                        throw new Exception("");
                    }
                    // Names match without regard to case. An unknown option is skipped silently,
                    // and two options with the same name make SingleOrDefault throw.
                    var optionItem = options.SingleOrDefault(o => string.Equals(o.Attribute.Name, argName, StringComparison.CurrentCultureIgnoreCase));
                    if (optionItem != null)
                    {
                        // A bool option becomes true whenever it appears, and any "=value" given
                        // with it is ignored.
                        if (optionItem.Property.PropertyType == typeof(bool))
                        {
                            optionItem.Property.SetValue(instance, true);
                        }
                        else
                        {
                            // Without "=" the value is null. Convert.ChangeType accepts null for
                            // reference types but throws for value types such as int, which ends
                            // the parse as a help request.
                            optionItem.Property.SetValue(instance, Convert.ChangeType(argValue, optionItem.Property.PropertyType));
                        }
                    }
                    idx++;
                }
                else
                {
                    // Verb
                    var verbItem = verbs.SingleOrDefault(v => string.Equals(v.Attribute.Name, arg, StringComparison.CurrentCultureIgnoreCase));
                    if (verbItem == null)
                    {
                        // Hit a verb that we don't know about - just stop parsing;
                        break;
                    }
                    idx++;
                    // The nested call continues from the shared index and keeps taking options for
                    // the verb's object until it meets a word it does not know as one of its own
                    // verbs. That word is then tried as a verb at this level; if it is unknown
                    // here too, parsing stops.
                    verbItem.Property.SetValue(instance, Parse(verbItem.Property.PropertyType, args, ref idx));
                }
            }

            return instance;
        }

        class OptionItem
        {
            public OptionAttribute Attribute { get; set; }
            public PropertyInfo Property { get; set; }
        }

        class VerbItem
        {
            public VerbAttribute Attribute { get; set; }
            public PropertyInfo Property { get; set; }
        }
    }
}
