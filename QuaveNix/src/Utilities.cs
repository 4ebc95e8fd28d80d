/*
 * Provides the program's shared helpers as one static class. It builds a diagnostic report
 * covering program, data, Windows, .NET Framework and hardware details, and saves and restores
 * window placement through MagIni. It converts between payee types, form numbers and file-type
 * strings, and offers text routines for TINs, zips, phones, city lines, names and fixed-width
 * fields. Most members are stateless and work on plain strings. The shared state is static and
 * filled lazily: the two state-code dictionaries are built on first request and then reused, and
 * GetEdition caches the edition that CurrentEdition reads back.
 */
using QuaveNix.Data;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Windows;
using WinForms = System.Windows.Forms;

namespace QuaveNix
{
   public static class Utilities
   {
      /// <summary>
      /// The two parts print as "year.release" in GetSystemInformation, so { 2025, 2 } shows
      /// "Version: 2025.2"; code reading it indexes elements 0 and 1.
      /// </summary>
      public static readonly int[] Version = new[]
        {
            2025,
            2,
        };

      public const string ActivationKey = "2020MAG-PRINT";

      public const string EFileKey = "NOTYET";

      public const int CurrentYear = 2025;  // Also increment the Version number above
      /// <summary>
      /// Text form of CurrentYear; nothing in the code ties the two together, so both must change
      /// at once.
      /// </summary>
      public const string CurrentYearString = "2025";

      /// <summary>
      /// Reports which of read and write the current Windows user holds on a file or folder, as a
      /// short letter string. Every rule, explicit or inherited, whose identity the user belongs to
      /// is scanned in order, and "r" or "w" is appended the first time a matching rule carries it.
      /// The result is therefore "", "r", "w", "rw" or "wr". A failure comes back as text instead:
      /// "Access Denied" or the exception message.
      /// </summary>
      private static string GetFileAccessRules(string path)
      {
         var accessRules = "";
         try
         {
            AuthorizationRuleCollection collection;
            // Directories and files expose their access lists through different classes, so the
            // attribute bit picks which one to ask; a missing path throws here and its message
            // becomes the result.
            if (((File.GetAttributes(path) & FileAttributes.Directory) == FileAttributes.Directory))
            {
               collection = Directory.GetAccessControl(path)
                .GetAccessRules(true, true, typeof(NTAccount));
            }
            else
            {
               collection = File.GetAccessControl(path)
              .GetAccessRules(true, true, typeof(NTAccount));
            }

            // IsInRole on the token's principal matches both the user's own account name and any
            // group the token holds, which is how rights granted through a group are counted.
            var currentUser = new WindowsPrincipal(WindowsIdentity.GetCurrent());

            foreach (FileSystemAccessRule fsar in collection)
            {
               if (currentUser.IsInRole(fsar.IdentityReference.Value))
               {
                  // FileSystemRights.Read and Write each combine several bits, and the mask test
                  // needs all of them, so a rule granting only part of Read, such as ReadData
                  // alone, adds no "r". The IndexOf check keeps each letter to one occurrence.
                  if (((fsar.FileSystemRights & FileSystemRights.Read) == FileSystemRights.Read) && accessRules.IndexOf('r') == -1)
                  {
                     accessRules += "r";
                  }

                  if (((fsar.FileSystemRights & FileSystemRights.Write) == FileSystemRights.Write) && accessRules.IndexOf('w') == -1)
                  {
                     accessRules += "w";
                  }
               }
            }
         }
         catch (UnauthorizedAccessException)
         {
            // This text holds no "rw", so GetSystemInformation counts an unreadable access list as
            // an access issue.
            accessRules = "Access Denied";
         }
         catch (Exception ex)
         {
            accessRules = ex.Message;
         }

         return accessRules;
      }

      /// <summary>
      /// Builds the plain-text report in fixed sections: QuaveNix, Windows, .NET Framework and
      /// System. Each detail is indented five spaces. Most probes sit in their own try blocks, so a
      /// failing one drops or blanks its lines and the report still goes on. Paths are printed with
      /// the letters from GetFileAccessRules in parentheses, such as "(rw)".
      /// </summary>
      public static string GetSystemInformation()
      {
         var sb = new StringBuilder();

         // Set when any path in a group lacks "rw"; it is reset after each warning so the data
         // group and the user-folder group are judged separately.
         var accessIssue = false;

         sb.AppendLine("QuaveNix:");
         sb.AppendLine(string.Format("     Version: {0}.{1}", Version[0], Version[1]));

         var path = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
         var accessRules = GetFileAccessRules(path);
         // Anything short of a result containing "rw", including error text from
         // GetFileAccessRules, marks an access issue.
         if (!accessRules.Contains("rw"))
         {
            accessIssue = true;
         }
         sb.AppendLine(string.Format("     Executable path: {0} ({1})", path, accessRules));

         // The database folder and the database file are checked separately, since rights on a
         // file can differ from those on the folder holding it.
         path = Path.GetDirectoryName(MagDataIni.DatabaseName);
         accessRules = GetFileAccessRules(path);
         if (!accessRules.Contains("rw"))
         {
            accessIssue = true;
         }
         sb.AppendLine(string.Format("     Database path: {0} ({1})", path, accessRules));

         path = MagDataIni.DatabaseName;
         accessRules = GetFileAccessRules(path);
         if (!accessRules.Contains("rw"))
         {
            accessIssue = true;
         }
         sb.AppendLine(string.Format("     Database file: {0} ({1})", path, accessRules));

         // One warning line covers the program folder, database folder and database file together.
         if (accessIssue)
         {
            sb.AppendLine(" *** Possible User Rights Issue accessing the Data - consider checking with your system administrator");
            accessIssue = false;
         }
         // Opening the context reaches the database itself; any exception here is swallowed, so
         // only the lines not yet written from this block go missing and the report carries on.
         try
         {
            using (QuaveNixContext quavenixContext = new QuaveNixContext())
            {
               sb.AppendLine(string.Format("     Security enabled: {0}", quavenixContext.IsSecurityEnabled));
               if (quavenixContext.IsSecurityEnabled)
               {
                  // Globals.User is read only when security is on.
                  sb.AppendLine(string.Format("          User: {0}", Globals.User.UserName));
                  sb.AppendLine(string.Format("          Admin: {0}", Globals.User.IsAdmin));
               }
               // Metadata rows are looked up by key; an absent row gives "Unknown" through the
               // null-conditional and ?? chain.
               sb.AppendLine(string.Format("     Database year: {0}", quavenixContext.Metadata.FirstOrDefault(m => m.Key == "Year")?.Value ?? "Unknown"));
               sb.AppendLine(string.Format("     Database creation date: {0}", quavenixContext.Metadata.FirstOrDefault(m => m.Key == "DateCreated")?.Value ?? "Unknown"));
               // One line per payer, ordered by FileType, such as "1099MISC payer with 12 payees".
               foreach (var payer in quavenixContext.Payers.OrderBy(p => p.FileType))
               {
                  sb.AppendLine(string.Format("        {0} payer with {1} payees", payer.FileType, payer.PayeeCount));
               }
            }
         }
         catch
         {
         }

         // Second access group: the settings folder and both ini files, with its own warning line.
         path = Settings.ApplicationDataPath;
         accessRules = GetFileAccessRules(path);
         if (!accessRules.Contains("rw"))
         {
            accessIssue = true;
         }
         sb.AppendLine(string.Format("     Settings path: {0} ({1})", path, accessRules));

         path = MagIni.Filename;
         accessRules = GetFileAccessRules(path);
         if (!accessRules.Contains("rw"))
         {
            accessIssue = true;
         }
         sb.AppendLine(string.Format("     Mag.ini: {0} ({1})", path, accessRules));

         path = MagDataIni.Filename;
         accessRules = GetFileAccessRules(path);
         if (!accessRules.Contains("rw"))
         {
            accessIssue = true;
         }
         sb.AppendLine(string.Format("     MagData.ini: {0} ({1})", path, accessRules));

         if (accessIssue)
         {
            sb.AppendLine(" *** Possible User Rights Issue accessing User folders - consider checking with your system administrator");
            accessIssue = false;
         }

         sb.AppendLine(string.Format("     Activation Email: {0}", MagIni.Email));

         string osCaption = null;
         string osVersion = null;

         // The OS edition and version come from WMI first. Each property read has its own try, so
         // a missing value leaves that variable null instead of stopping the loop.
         try
         {
            using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem"))
            using (var information = searcher.Get())
            foreach (ManagementObject obj in information)
            {
               var properties = obj.Properties;

               try
               {
                  osCaption = properties["Caption"].Value.ToString();
               }
               catch
               {
               }

               try
               {
                  osVersion = properties["Version"].Value.ToString();
               }
               catch
               {
               }
            }

            // Fallback for the edition is the ProductName value under the 32-bit Windows NT key,
            // then the literal "Unknown".
            if (string.IsNullOrWhiteSpace(osCaption))
            {
               try
               {
                  osCaption = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\WOW6432Node\Microsoft\Windows NT\CurrentVersion", "ProductName", null)?.ToString();
               }
               catch
               {
               }

               if (string.IsNullOrWhiteSpace(osCaption))
               {
                  osCaption = "Unknown";
               }
            }

            // Fallback for the version is a second WMI query by class. If that also fails,
            // osVersion stays null and string.Format prints an empty value.
            if (string.IsNullOrWhiteSpace(osVersion))
            {
               using (var system = new ManagementClass("Win32_OperatingSystem"))
               {
                  foreach (var o in system.GetInstances())
                  {
                     var management = o as ManagementObject;
                     if (management != null)
                     {
                        osVersion = management["Version"]?.ToString();
                        break;
                     }
                  }
               }
            }
         }
         catch
         {
         }

         sb.AppendLine();
         sb.AppendLine("Windows:");
         sb.AppendLine(string.Format("     Edition: {0}", osCaption));
         sb.AppendLine(string.Format("     Version: {0}", osVersion));

         string dotNetVersion = null;

         try
         {
            // The Release DWORD under the v4 Full key is read through the 32-bit registry view. A
            // missing key or value leaves releaseKey null, every comparison with null is false,
            // and the final else prints "Version 4.5 or later not detected."
            using (var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            using (var subKey = baseKey.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\", false))
            {
               var releaseKey = (int?)subKey?.GetValue("Release");
               const string versionText = @"Version {0} detected.";
               // Thresholds are checked from highest down, so the first one reached wins: a
               // Release of 461810 fails 528040, passes 461808 and reports "Version 4.7.2
               // detected."
               if (releaseKey >= 528040)
               {
                  dotNetVersion = string.Format(versionText, @"4.8 or later");
               }
               else if (releaseKey >= 461808)
               {
                  dotNetVersion = string.Format(versionText, @"4.7.2");
               }
               else if (releaseKey >= 461308)
               {
                  dotNetVersion = string.Format(versionText, @"4.7.1");
               }
               else if (releaseKey >= 460798)
               {
                  dotNetVersion = string.Format(versionText, @"4.7");
               }
               else if (releaseKey >= 394802)
               {
                  dotNetVersion = string.Format(versionText, @"4.6.2");
               }
               else if (releaseKey >= 394254)
               {
                  dotNetVersion = string.Format(versionText, @"4.6.1");
               }
               else if (releaseKey >= 393295)
               {
                  dotNetVersion = string.Format(versionText, @"4.6");
               }
               else if (releaseKey >= 379893)
               {
                  dotNetVersion = string.Format(versionText, @"4.5.2");
               }
               else if (releaseKey >= 378675)
               {
                  dotNetVersion = string.Format(versionText, @"4.5.1");
               }
               else if (releaseKey >= 378389)
               {
                  dotNetVersion = string.Format(versionText, @"4.5");
               }
               else
               {
                  dotNetVersion = string.Format(versionText, @"4.5 or later not");
               }
            }
         }
         catch (Exception ex)
         {
            // The whole exception, stack trace included, goes into the report line, because ex is
            // formatted rather than ex.Message.
            dotNetVersion = string.Format("Unable to get .NET Framework Version - {0}", ex);
         }

         sb.AppendLine();
         sb.AppendLine(".NET Framework:");
         sb.AppendLine(string.Format("     {0}", dotNetVersion));

         sb.AppendLine();
         sb.AppendLine("System:");

         try
         {
            // One block of CPU lines is written per processor object WMI returns, so a machine
            // with two reports two sets. Each value has its own try, so one missing property does
            // not hide the rest.
            using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_Processor"))
            using (var information = searcher.Get())
            foreach (ManagementObject obj in information)
            {
               var properties = obj.Properties;

               try
               {
                  sb.AppendLine(string.Format("     CPU Name: {0}", properties["Name"].Value));
               }
               catch
               {
               }

               try
               {
                  sb.AppendLine(string.Format("     CPU Cores: {0}", properties["NumberOfCores"].Value));
               }
               catch
               {
               }

               try
               {
                  // Prints current then maximum clock speed, such as "2400 MHz/3600 MHz".
                  sb.AppendLine(string.Format("     CPU Clock: {0} MHz/{1} MHz", properties["CurrentClockSpeed"].Value, properties["MaxClockSpeed"].Value));
               }
               catch
               {
               }
            }
         }
         catch
         {
         }

         try
         {
            using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem"))
            using (var information = searcher.Get())
            {
               foreach (ManagementObject obj in information)
               {
                  var properties = obj.Properties;

                  try
                  {
                     // WMI reports these memory sizes in kilobytes, and dividing by 1000 gives the
                     // printed MB figure, so 16000000 becomes 16000 MB. The free figure comes
                     // first, then the total.
                     var freePhysicalMemory = Convert.ToUInt64(properties["FreePhysicalMemory"].Value);
                     var totalVisibleMemorySize = Convert.ToUInt64(properties["TotalVisibleMemorySize"].Value);

                     sb.AppendLine(string.Format("     Physical Memory: {0} MB/{1} MB", freePhysicalMemory / 1000, totalVisibleMemorySize / 1000));
                  }
                  catch
                  {
                  }

                  try
                  {
                     var freeVirtualMemory = Convert.ToUInt64(properties["FreeVirtualMemory"].Value);
                     var totalVirtualMemorySize = Convert.ToUInt64(properties["TotalVirtualMemorySize"].Value);

                     sb.AppendLine(string.Format("     Virtual Memory: {0} MB/{1} MB", freeVirtualMemory / 1000, totalVirtualMemorySize / 1000));
                  }
                  catch
                  {
                  }
               }
            }
         }
         catch
         {
         }
         return sb.ToString();
      }

      /// <summary>
      /// Stores the maximized flag and the Top, Left, Width and Height values in MagIni. The
      /// section is named by the window's full type name, so each window class keeps its own
      /// placement and all instances of one class share it. LoadWindowPosition reads the same keys
      /// back.
      /// </summary>
      public static void SaveWindowPosition(Window window)
      {
         var name = window.GetType().FullName;
         MagIni.WriteBoolean("Maximized", window.WindowState == WindowState.Maximized, name);
         MagIni.WriteDouble("Top", window.Top, name);
         MagIni.WriteDouble("Left", window.Left, name);
         MagIni.WriteDouble("Width", window.Width, name);
         MagIni.WriteDouble("Height", window.Height, name);
      }

      /// <summary>
      /// Restores what SaveWindowPosition stored. The maximized state is applied on its own.
      /// Position and size are applied only when the stored top-left corner lies strictly inside
      /// one of the current screens, so a window does not reopen on a monitor that is no longer
      /// there. Because the tests are strict, a corner exactly on an edge is not restored, such as
      /// Left 0 on a screen whose left bound is 0, and the window keeps its default placement.
      /// </summary>
      public static void LoadWindowPosition(Window window)
      {
         var name = window.GetType().FullName;

         if (MagIni.ReadBoolean("Maximized", name) == true)
         {
            window.WindowState = WindowState.Maximized;
         }

         var top = MagIni.ReadDouble("Top", name);
         var left = MagIni.ReadDouble("Left", name);
         if (top != null && left != null)
         {
            foreach (var screen in WinForms.Screen.AllScreens)
            {
               if (left < screen.Bounds.Right)
               {
                  if (left > screen.Bounds.Left)
                  {
                     if (top > screen.Bounds.Top)
                     {
                        if (top < screen.Bounds.Bottom)
                        {
                           // Manual start-up location is needed, or WPF would place the window
                           // itself and ignore Top and Left.
                           window.WindowStartupLocation = WindowStartupLocation.Manual;
                           window.Top = top.Value;
                           window.Left = left.Value;
                           var width = MagIni.ReadDouble("Width", name);
                           if (width != null)
                           {
                              // A stored width only holds if the window stops sizing its width to
                              // content. The bit is tested first because XOR would switch it on if
                              // it were off; height below follows the same rule.
                              if ((window.SizeToContent & SizeToContent.Width) == SizeToContent.Width)
                              {
                                 window.SizeToContent = window.SizeToContent ^ SizeToContent.Width;
                              }

                              window.Width = width.Value;
                           }

                           var windowHeight = MagIni.ReadDouble("Height", name);
                           if (windowHeight != null)
                           {
                              if ((window.SizeToContent & SizeToContent.Height) == SizeToContent.Height)
                              {
                                 window.SizeToContent = window.SizeToContent ^ SizeToContent.Height;
                              }

                              window.Height = windowHeight.Value;
                           }

                           // The first screen containing the corner wins, and later screens are
                           // not checked.
                           break;
                        }
                     }
                  }
               }
            }
         }
      }

      /// <summary>
      /// Builds once, then returns the same cached dictionary on every call, so a caller that
      /// changes it changes it for all later callers. It maps 30 two-digit code strings to
      /// two-letter state abbreviations. Codes differ from the SSA table for some states: here "07"
      /// is CO and "08" is CT, while GetSSAStateCodes has "08" for CO and "09" for CT. A missing
      /// code read with the indexer throws KeyNotFoundException.
      /// </summary>
      public static Dictionary<string, string> GetIRSStateCodes()
      {
         if (irsStateCodes == null)
         {
            irsStateCodes = new Dictionary<string, string>();
            irsStateCodes["01"] = "AL";
            irsStateCodes["04"] = "AZ";
            irsStateCodes["05"] = "AR";
            irsStateCodes["06"] = "CA";
            irsStateCodes["07"] = "CO";
            irsStateCodes["08"] = "CT";
            irsStateCodes["10"] = "DE";
            irsStateCodes["13"] = "GA";
            irsStateCodes["15"] = "HI";
            irsStateCodes["16"] = "ID";
            irsStateCodes["18"] = "IN";
            irsStateCodes["22"] = "LA";
            irsStateCodes["20"] = "KS";
            irsStateCodes["23"] = "ME";
            irsStateCodes["24"] = "MD";
            irsStateCodes["25"] = "MA";
            irsStateCodes["26"] = "MI";
            irsStateCodes["27"] = "MN";
            irsStateCodes["28"] = "MS";
            irsStateCodes["29"] = "MO";
            irsStateCodes["30"] = "MT";
            irsStateCodes["31"] = "NE";
            irsStateCodes["34"] = "NJ";
            irsStateCodes["35"] = "NM";
            irsStateCodes["37"] = "NC";
            irsStateCodes["38"] = "ND";
            irsStateCodes["39"] = "OH";
            irsStateCodes["40"] = "OK";
            irsStateCodes["45"] = "SC";
            irsStateCodes["55"] = "WI";
         }

         return irsStateCodes;
      }

      /// <summary>
      /// Same lazy caching as GetIRSStateCodes, with 51 entries including DC under "11". Keys are
      /// strings, so "8" without its leading zero does not match "08".
      /// </summary>
      public static Dictionary<string, string> GetSSAStateCodes()
      {
         if (ssaStateCodes == null)
         {
            ssaStateCodes = new Dictionary<string, string>();
            ssaStateCodes["01"] = "AL";
            ssaStateCodes["02"] = "AK";
            ssaStateCodes["04"] = "AZ";
            ssaStateCodes["05"] = "AR";
            ssaStateCodes["06"] = "CA";
            ssaStateCodes["08"] = "CO";
            ssaStateCodes["09"] = "CT";
            ssaStateCodes["10"] = "DE";
            ssaStateCodes["11"] = "DC";
            ssaStateCodes["12"] = "FL";
            ssaStateCodes["13"] = "GA";
            ssaStateCodes["15"] = "HI";
            ssaStateCodes["16"] = "ID";
            ssaStateCodes["17"] = "IL";
            ssaStateCodes["18"] = "IN";
            ssaStateCodes["19"] = "IA";
            ssaStateCodes["20"] = "KS";
            ssaStateCodes["21"] = "KY";
            ssaStateCodes["22"] = "LA";
            ssaStateCodes["23"] = "ME";
            ssaStateCodes["24"] = "MD";
            ssaStateCodes["25"] = "MA";
            ssaStateCodes["26"] = "MI";
            ssaStateCodes["27"] = "MN";
            ssaStateCodes["28"] = "MS";
            ssaStateCodes["29"] = "MO";
            ssaStateCodes["30"] = "MT";
            ssaStateCodes["31"] = "NE";
            ssaStateCodes["32"] = "NV";
            ssaStateCodes["33"] = "NH";
            ssaStateCodes["34"] = "NJ";
            ssaStateCodes["35"] = "NM";
            ssaStateCodes["36"] = "NY";
            ssaStateCodes["37"] = "NC";
            ssaStateCodes["38"] = "ND";
            ssaStateCodes["39"] = "OH";
            ssaStateCodes["40"] = "OK";
            ssaStateCodes["41"] = "OR";
            ssaStateCodes["42"] = "PA";
            ssaStateCodes["44"] = "RI";
            ssaStateCodes["45"] = "SC";
            ssaStateCodes["46"] = "SD";
            ssaStateCodes["47"] = "TN";
            ssaStateCodes["48"] = "TX";
            ssaStateCodes["49"] = "UT";
            ssaStateCodes["50"] = "VT";
            ssaStateCodes["51"] = "VA";
            ssaStateCodes["53"] = "WA";
            ssaStateCodes["54"] = "WV";
            ssaStateCodes["55"] = "WI";
            ssaStateCodes["56"] = "WY";
         }

         return ssaStateCodes;
      }

      /// <summary>
      /// Maps field names from the older ini layout to current property names, ignoring case, so
      /// "ADDR2" gives "Address2". Payee and payer name keys both map to "Name" and "Name2". Any
      /// name not listed, null included, comes back as given.
      /// </summary>
      public static string ConvertToNewFieldName(string oldFieldName)
      {
         if (string.Equals(oldFieldName, "Payee", StringComparison.CurrentCultureIgnoreCase))
         {
            return "Name";
         }

         if (string.Equals(oldFieldName, "Payee2", StringComparison.CurrentCultureIgnoreCase))
         {
            return "Name2";
         }

         if (string.Equals(oldFieldName, "Addr", StringComparison.CurrentCultureIgnoreCase))
         {
            return "Address";
         }

         if (string.Equals(oldFieldName, "Addr2", StringComparison.CurrentCultureIgnoreCase))
         {
            return "Address2";
         }

         if (string.Equals(oldFieldName, "Payer", StringComparison.CurrentCultureIgnoreCase))
         {
            return "Name";
         }

         if (string.Equals(oldFieldName, "Payer2", StringComparison.CurrentCultureIgnoreCase))
         {
            return "Name2";
         }

         // Deal with some misspellings that I made when I created MagData.ini
         if (string.Equals(oldFieldName, "ExamptInt", StringComparison.CurrentCultureIgnoreCase))
         {
            return "ExemptInt";
         }

         if (string.Equals(oldFieldName, "ataaPmts", StringComparison.CurrentCultureIgnoreCase))
         {
            return "RtaaPmts";
         }

         return oldFieldName;
      }

      /// <summary>
      /// A Substring that never throws for a start past the end: ("ABCDEFG", 2, 3) gives "CDE" and
      /// ("AB", 5, 3) gives "". A null value also gives "", because the lifted comparison with null
      /// is false. A start equal to the length yields "". Negative arguments still reach
      /// string.Substring, which rejects them.
      /// </summary>
      public static string Substring(string value, int startIndex, int length)
      {
         if (value?.Length >= startIndex)
         {
            value = value.Substring(startIndex);
            if (value.Length > length)
            {
               value = value.Substring(0, length);
            }
         }
         else
         {
            value = string.Empty;
         }

         return value;
      }

      /// <summary>1989 through CurrentYear</summary>
      public static List<int> YearsList
      {
         // A new list on every read, newest year first: with CurrentYear 2025 it holds 37 years,
         // 2025 down to 1989.
         get
         {
            var result = new List<int>();
            for (var year = CurrentYear; year >= 1989; year--)
            {
               result.Add(year);
            }

            return
               result;
         }
      }

      /// <summary>
      /// Convert a form object type to a form number (which is the order in the IRS Updated Program File Specifications doc)
      /// </summary>
      public static float? ConvertTypeToFormNumber(Type type)
      {
         // Exact type match only, so a subclass of a listed type, an unlisted type or null all
         // return null. The numbers come from DC1.FormNums. The same set of forms appears in
         // ConvertFormNumberToFileType and ConvertFileTypeToFormNumber, so adding a form means
         // adding it in all three.
         if (typeof(Payer) == type)
         {
            return DC1.FormNums.Payer;
         }

         if (typeof(Payee1042S) == type)
         {
            return DC1.FormNums.Payee1042S;
         }

         if (typeof(Payee1095B) == type)
         {
            return DC1.FormNums.Payee1095B;
         }

         if (typeof(Payee1095C) == type)
         {
            return DC1.FormNums.Payee1095C;
         }

         if (typeof(Payee1097BTC) == type)
         {
            return DC1.FormNums.Payee1097BTC;
         }

         if (typeof(Payee1098) == type)
         {
            return DC1.FormNums.Payee1098;
         }

         if (typeof(Payee1098C) == type)
         {
            return DC1.FormNums.Payee1098C;
         }

         if (typeof(Payee1098E) == type)
         {
            return DC1.FormNums.Payee1098E;
         }

         if (typeof(Payee1098F) == type)
         {
            return DC1.FormNums.Payee1098F;
         }

         if (typeof(Payee1098Q) == type)
         {
            return DC1.FormNums.Payee1098Q;
         }

         if (typeof(Payee1098T) == type)
         {
            return DC1.FormNums.Payee1098T;
         }

         if (typeof(Payee1099A) == type)
         {
            return DC1.FormNums.Payee1099A;
         }

         if (typeof(Payee1099B) == type)
         {
            return DC1.FormNums.Payee1099B;
         }

         if (typeof(Payee1099C) == type)
         {
            return DC1.FormNums.Payee1099C;
         }

         if (typeof(Payee1099CAP) == type)
         {
            return DC1.FormNums.Payee1099CAP;
         }

         if (typeof(Payee1099DIV) == type)
         {
            return DC1.FormNums.Payee1099DIV;
         }

         if (typeof(Payee1099G) == type)
         {
            return DC1.FormNums.Payee1099G;
         }

         if (typeof(Payee1099INT) == type)
         {
            return DC1.FormNums.Payee1099INT;
         }

         if (typeof(Payee1099K) == type)
         {
            return DC1.FormNums.Payee1099K;
         }

         if (typeof(Payee1099LS) == type)
         {
            return DC1.FormNums.Payee1099LS;
         }

         if (typeof(Payee1099LTC) == type)
         {
            return DC1.FormNums.Payee1099LTC;
         }

         if (typeof(Payee1099MISC) == type)
         {
            return DC1.FormNums.Payee1099MISC;
         }
         if (typeof(Payee1099NEC) == type)
         {
            return DC1.FormNums.Payee1099NEC;
         }

         if (typeof(Payee1099OID) == type)
         {
            return DC1.FormNums.Payee1099OID;
         }

         if (typeof(Payee1099PATR) == type)
         {
            return DC1.FormNums.Payee1099PATR;
         }

         if (typeof(Payee1099Q) == type)
         {
            return DC1.FormNums.Payee1099Q;
         }

         if (typeof(Payee1099R) == type)
         {
            return DC1.FormNums.Payee1099R;
         }

         if (typeof(Payee1099S) == type)
         {
            return DC1.FormNums.Payee1099S;
         }

         if (typeof(Payee1099SA) == type)
         {
            return DC1.FormNums.Payee1099SA;
         }

         if (typeof(Payee1099SB) == type)
         {
            return DC1.FormNums.Payee1099SB;
         }

         if (typeof(Payee3921) == type)
         {
            return DC1.FormNums.Payee3921;
         }

         if (typeof(Payee3922) == type)
         {
            return DC1.FormNums.Payee3922;
         }

         if (typeof(Payee5498) == type)
         {
            return DC1.FormNums.Payee5498;
         }

         if (typeof(Payee5498ESA) == type)
         {
            return DC1.FormNums.Payee5498ESA;
         }

         if (typeof(Payee5498SA) == type)
         {
            return DC1.FormNums.Payee5498SA;
         }

         if (typeof(PayeeW2) == type)
         {
            return DC1.FormNums.PayeeW2;
         }

         if (typeof(PayeeW2G) == type)
         {
            return DC1.FormNums.PayeeW2G;
         }

         return null;
      }

      /// <summary>
      /// Convert a form number (which is the order in the IRS Updated Program File Specifications doc) to the a FileType
      /// </summary>
      public static string ConvertFormNumberToFileType(float? formNumber)
      {
         // Compares the number with each DC1.FormNums entry in turn, and the first equal entry
         // decides, so the mapping relies on those numbers being distinct. An unmatched number
         // gives null. The returned strings are the upper-case file types, such as "1099MISC".
         if (formNumber == DC1.FormNums.Payer)
         {
            return "PAYER";
         }

         if (formNumber == DC1.FormNums.Payee1042S)
         {
            return "1042S";
         }

         if (formNumber == DC1.FormNums.Payee1095B)
         {
            return "1095B";
         }

         if (formNumber == DC1.FormNums.Payee1095C)
         {
            return "1095C";
         }

         if (formNumber == DC1.FormNums.Payee1097BTC)
         {
            return "1097BTC";
         }

         if (formNumber == DC1.FormNums.Payee1098)
         {
            return "1098";
         }

         if (formNumber == DC1.FormNums.Payee1098C)
         {
            return "1098C";
         }

         if (formNumber == DC1.FormNums.Payee1098E)
         {
            return "1098E";
         }

         if (formNumber == DC1.FormNums.Payee1098F)
         {
            return "1098F";
         }

         if (formNumber == DC1.FormNums.Payee1098Q)
         {
            return "1098Q";
         }

         if (formNumber == DC1.FormNums.Payee1098T)
         {
            return "1098T";
         }

         if (formNumber == DC1.FormNums.Payee1099A)
         {
            return "1099A";
         }

         if (formNumber == DC1.FormNums.Payee1099B)
         {
            return "1099B";
         }

         if (formNumber == DC1.FormNums.Payee1099C)
         {
            return "1099C";
         }

         if (formNumber == DC1.FormNums.Payee1099CAP)
         {
            return "1099CAP";
         }

         if (formNumber == DC1.FormNums.Payee1099DIV)
         {
            return "1099DIV";
         }

         if (formNumber == DC1.FormNums.Payee1099G)
         {
            return "1099G";
         }

         if (formNumber == DC1.FormNums.Payee1099INT)
         {
            return "1099INT";
         }

         if (formNumber == DC1.FormNums.Payee1099K)
         {
            return "1099K";
         }

         if (formNumber == DC1.FormNums.Payee1099LS)
         {
            return "1099LS";
         }

         if (formNumber == DC1.FormNums.Payee1099LTC)
         {
            return "1099LTC";
         }

         if (formNumber == DC1.FormNums.Payee1099MISC)
         {
            return "1099MISC";
         }

         if (formNumber == DC1.FormNums.Payee1099NEC)
         {
            return "1099NEC";
         }

         if (formNumber == DC1.FormNums.Payee1099OID)
         {
            return "1099OID";
         }

         if (formNumber == DC1.FormNums.Payee1099PATR)
         {
            return "1099PATR";
         }

         if (formNumber == DC1.FormNums.Payee1099Q)
         {
            return "1099Q";
         }

         if (formNumber == DC1.FormNums.Payee1099R)
         {
            return "1099R";
         }

         if (formNumber == DC1.FormNums.Payee1099S)
         {
            return "1099S";
         }

         if (formNumber == DC1.FormNums.Payee1099SA)
         {
            return "1099SA";
         }

         if (formNumber == DC1.FormNums.Payee1099SB)
         {
            return "1099SB";
         }

         if (formNumber == DC1.FormNums.Payee3921)
         {
            return "3921";
         }

         if (formNumber == DC1.FormNums.Payee3922)
         {
            return "3922";
         }

         if (formNumber == DC1.FormNums.Payee5498)
         {
            return "5498";
         }

         if (formNumber == DC1.FormNums.Payee5498ESA)
         {
            return "5498ESA";
         }

         if (formNumber == DC1.FormNums.Payee5498SA)
         {
            return "5498SA";
         }

         if (formNumber == DC1.FormNums.PayeeW2)
         {
            return "W2";
         }

         if (formNumber == DC1.FormNums.PayeeW2G)
         {
            return "W2G";
         }

         return null;
      }

      /// <summary>
      /// Convert a FileType to a form number (which is the order in the IRS Updated Program File Specifications doc)
      /// </summary>
      public static float? ConvertFileTypeToFormNumber(string fileType)
      {
         // Goes from string to payee type and then through ConvertTypeToFormNumber, so the number
         // always comes from that one table. Matching ignores case, so "1099misc" works. An
         // unknown or null string ends in ConvertTypeToFormNumber(null), which matches no type and
         // returns null.
         if (string.Equals(fileType, "PAYER", StringComparison.CurrentCultureIgnoreCase))
         {
            return ConvertTypeToFormNumber(typeof(Payer));
         }

         if (string.Equals(fileType, "1042S", StringComparison.CurrentCultureIgnoreCase))
         {
            return ConvertTypeToFormNumber(typeof(Payee1042S));
         }

         if (string.Equals(fileType, "1095B", StringComparison.CurrentCultureIgnoreCase))
         {
            return ConvertTypeToFormNumber(typeof(Payee1095B));
         }

         if (string.Equals(fileType, "1095C", StringComparison.CurrentCultureIgnoreCase))
         {
            return ConvertTypeToFormNumber(typeof(Payee1095C));
         }

         if (string.Equals(fileType, "1097BTC", StringComparison.CurrentCultureIgnoreCase))
         {
            return ConvertTypeToFormNumber(typeof(Payee1097BTC));
         }

         if (string.Equals(fileType, "1098", StringComparison.CurrentCultureIgnoreCase))
         {
            return ConvertTypeToFormNumber(typeof(Payee1098));
         }

         if (string.Equals(fileType, "1098C", StringComparison.CurrentCultureIgnoreCase))
         {
            return ConvertTypeToFormNumber(typeof(Payee1098C));
         }

         if (string.Equals(fileType, "1098E", StringComparison.CurrentCultureIgnoreCase))
         {
            return ConvertTypeToFormNumber(typeof(Payee1098E));
         }

         if (string.Equals(fileType, "1098F", StringComparison.CurrentCultureIgnoreCase))
         {
            return ConvertTypeToFormNumber(typeof(Payee1098F));
         }
         if (string.Equals(fileType, "1098Q", StringComparison.CurrentCultureIgnoreCase))
         {
            return ConvertTypeToFormNumber(typeof(Payee1098Q));
         }

         if (string.Equals(fileType, "1098T", StringComparison.CurrentCultureIgnoreCase))
         {
            return ConvertTypeToFormNumber(typeof(Payee1098T));
         }

         if (string.Equals(fileType, "1099A", StringComparison.CurrentCultureIgnoreCase))
         {
            return ConvertTypeToFormNumber(typeof(Payee1099A));
         }

         if (string.Equals(fileType, "1099B", StringComparison.CurrentCultureIgnoreCase))
         {
            return ConvertTypeToFormNumber(typeof(Payee1099B));
         }

         if (string.Equals(fileType, "1099C", StringComparison.CurrentCultureIgnoreCase))
         {
            return ConvertTypeToFormNumber(typeof(Payee1099C));
         }

         if (string.Equals(fileType, "1099CAP", StringComparison.CurrentCultureIgnoreCase))
         {
            return ConvertTypeToFormNumber(typeof(Payee1099CAP));
         }

         if (string.Equals(fileType, "1099DIV", StringComparison.CurrentCultureIgnoreCase))
         {
            return ConvertTypeToFormNumber(typeof(Payee1099DIV));
         }

         if (string.Equals(fileType, "1099G", StringComparison.CurrentCultureIgnoreCase))
         {
            return ConvertTypeToFormNumber(typeof(Payee1099G));
         }

         if (string.Equals(fileType, "1099INT", StringComparison.CurrentCultureIgnoreCase))
         {
            return ConvertTypeToFormNumber(typeof(Payee1099INT));
         }

         if (string.Equals(fileType, "1099K", StringComparison.CurrentCultureIgnoreCase))
         {
            return ConvertTypeToFormNumber(typeof(Payee1099K));
         }

         if (string.Equals(fileType, "1099LS", StringComparison.CurrentCultureIgnoreCase))
         {
            return ConvertTypeToFormNumber(typeof(Payee1099LS));
         }

         if (string.Equals(fileType, "1099LTC", StringComparison.CurrentCultureIgnoreCase))
         {
            return ConvertTypeToFormNumber(typeof(Payee1099LTC));
         }

         if (string.Equals(fileType, "1099MISC", StringComparison.CurrentCultureIgnoreCase))
         {
            return ConvertTypeToFormNumber(typeof(Payee1099MISC));
         }

         if (string.Equals(fileType, "1099NEC", StringComparison.CurrentCultureIgnoreCase))
         {
            return ConvertTypeToFormNumber(typeof(Payee1099NEC));
         }

         if (string.Equals(fileType, "1099OID", StringComparison.CurrentCultureIgnoreCase))
         {
            return ConvertTypeToFormNumber(typeof(Payee1099OID));
         }

         if (string.Equals(fileType, "1099PATR", StringComparison.CurrentCultureIgnoreCase))
         {
            return ConvertTypeToFormNumber(typeof(Payee1099PATR));
         }

         if (string.Equals(fileType, "1099Q", StringComparison.CurrentCultureIgnoreCase))
         {
            return ConvertTypeToFormNumber(typeof(Payee1099Q));
         }

         if (string.Equals(fileType, "1099R", StringComparison.CurrentCultureIgnoreCase))
         {
            return ConvertTypeToFormNumber(typeof(Payee1099R));
         }

         if (string.Equals(fileType, "1099S", StringComparison.CurrentCultureIgnoreCase))
         {
            return ConvertTypeToFormNumber(typeof(Payee1099S));
         }

         if (string.Equals(fileType, "1099SA", StringComparison.CurrentCultureIgnoreCase))
         {
            return ConvertTypeToFormNumber(typeof(Payee1099SA));
         }

         if (string.Equals(fileType, "1099SB", StringComparison.CurrentCultureIgnoreCase))
         {
            return ConvertTypeToFormNumber(typeof(Payee1099SB));
         }

         if (string.Equals(fileType, "3921", StringComparison.CurrentCultureIgnoreCase))
         {
            return ConvertTypeToFormNumber(typeof(Payee3921));
         }

         if (string.Equals(fileType, "3922", StringComparison.CurrentCultureIgnoreCase))
         {
            return ConvertTypeToFormNumber(typeof(Payee3922));
         }

         if (string.Equals(fileType, "5498", StringComparison.CurrentCultureIgnoreCase))
         {
            return ConvertTypeToFormNumber(typeof(Payee5498));
         }

         if (string.Equals(fileType, "5498ESA", StringComparison.CurrentCultureIgnoreCase))
         {
            return ConvertTypeToFormNumber(typeof(Payee5498ESA));
         }

         if (string.Equals(fileType, "5498SA", StringComparison.CurrentCultureIgnoreCase))
         {
            return ConvertTypeToFormNumber(typeof(Payee5498SA));
         }

         if (string.Equals(fileType, "W2", StringComparison.CurrentCultureIgnoreCase))
         {
            return ConvertTypeToFormNumber(typeof(PayeeW2));
         }

         if (string.Equals(fileType, "W2G", StringComparison.CurrentCultureIgnoreCase))
         {
            return ConvertTypeToFormNumber(typeof(PayeeW2G));
         }

         return ConvertTypeToFormNumber(null);
      }

      /// <summary>
      /// Picks the TIN type from where the first dash sits: "12-3456789" gives "1" and
      /// "123-45-6789" gives "2". Without a dash at index 2 or 3, or for null or empty input,
      /// defaultTinType is returned unchanged. Index 2 is tested first, so a value dashed at both
      /// places counts as "1".
      /// </summary>
      public static string FigureTinType(string tin, string defaultTinType)
      {
         if (!string.IsNullOrEmpty(tin))
         {
            if (tin.Length > 2 && tin[2] == '-')
            {
               return "1";
            }

            if (tin.Length > 3 && tin[3] == '-')
            {
               return "2";
            }
         }

         return defaultTinType;
      }

      /// <summary>return true if tin is 10 or 11 characters and contains the right dashes (the string will contain the dashes)</summary>
      public static bool IsFormattedTin(string tin)
      {
         // Checks only length and dash positions, not that the other characters are digits, so
         // "AB-CDEFGHI" passes.
         if (tin == null)
         {
            return false;
         }

         if (tin.Length == 10 && tin[2] == '-')
         {
            return true;
         }

         if (tin.Length == 11 && tin[3] == '-' && tin[6] == '-')
         {
            return true;
         }

         return false;
      }

      public static bool IsDate(string value)
      {
         DateTime tmpValue;
         // Parsing uses the current culture, so the same text can pass on one machine and fail on
         // another with different regional settings; null gives false.
         return DateTime.TryParse(value, out tmpValue);
      }

      /// <summary>
      /// Strips dashes and outer spaces, then inserts dashes by type. Type "1" gives the
      /// two-then-rest shape: "123456789" becomes "12-3456789". Any other type gives the
      /// three-two-rest shape: "123456789" becomes "123-45-6789". Short values get only the dashes
      /// that fit, so type "2" with "1234" gives "123-4". Three or fewer characters come back
      /// stripped but undashed, and null or empty return as passed.
      /// </summary>
      public static string FormatTin(string tin, string tinType)
      {
         if (!string.IsNullOrEmpty(tin))
         {
            if (tinType == "1")
            {
               tin = UnformatTin(tin);
               if (tin.Length > 2)
               {
                  tin = tin.Substring(0, 2) + "-" + tin.Substring(2);
               }

               return tin;
            }

            tin = UnformatTin(tin);
            if (tin.Length > 3)
            {
               tin = tin.Substring(0, 3) + "-" + tin.Substring(3);
               // The length is tested after the first dash is in, so index 6 is the spot just
               // after "123-45".
               if (tin.Length > 6)
               {
                  tin = tin.Substring(0, 6) + "-" + tin.Substring(6);
               }

               return tin;
            }
         }

         return tin;
      }

      public static string UnformatTin(string tin)
      {
         // Removes every dash, then trims whitespace at both ends; inner spaces stay.
         return tin?.Replace("-", "").Trim();
      }

      /// <summary>
      /// Replaces every character except the last four with the mask character ("*" unless
      /// given) and keeps the dashes in place: "123-45-6789" becomes "***-**-6789". Strings of
      /// four characters or fewer come back unchanged.
      /// </summary>
      public static string MaskTin(string tin, char mask = '*')
      {
         // A null tin gives a null array, the lifted loop bound is null and its comparison false,
         // and new string with a null array returns an empty string rather than null.
         var chars = tin?.ToArray();

         for (var index = 0; index < chars?.Length - 4; index++)
         {
            if (chars[index] != '-') chars[index] = mask;
         }

         return new string(chars);
      }

      /// <summary>
      /// Returns "1" when index 2 holds a dash, and "2" in every other case, including null, empty
      /// and undashed values.
      /// </summary>
      public static string GetTinType(string tin, string defaultTinType)
      {
         var result = defaultTinType;
         if (tin?.Length > 2 && tin[2] == '-')
         {
            result = "1";
         }
         else
         {
            result = "2";
         }

         return
            result;
      }

      public static string FormatZipForDatabase(string zip)
      {
         // Trim removes underscores and spaces only at the ends, as in "12345-____" which becomes
         // "12345"; ToUpper keeps any letters in one case.
         return zip?.Replace("-", "").Trim(new char[] { '_', ' ' }).ToUpper();  // sometimes the zip is the full zip+4 and sometimes it's just the zip5
      }

      public static string UnformatZip(string zip)
      {
         // Unlike FormatZipForDatabase, this removes underscores anywhere, does not trim spaces
         // and keeps case.
         return zip?.Replace("-", "").Replace("_", "");
      }

      /// <summary>Consider reformatting the zip into zip5+zip4 or just zip5</summary>
      public static string FormatZip(string zip)
      {
         // A dash goes in only for an all-digit value longer than five: "123456789" becomes
         // "12345-6789" and "123456" becomes "12345-6". A value already holding a dash or a letter
         // is returned trimmed but otherwise unchanged.
         zip = zip?.Trim();
         if (zip?.Length > 5)
         {
            if (!zip.Any(c => !char.IsNumber(c)))
            {
               zip = zip.Substring(0, 5) + "-" + zip.Substring(5);
            }
         }

         return zip;
      }

      /// <summary>
      /// Strips punctuation and spaces, then rebuilds the number as "(AAA)BBB-CCCC", so "555 123
      /// 4567" gives "(555)123-4567". Each group is padded on the right with spaces to its width
      /// but never cut, so "55512" gives "(555)12 -    " and extra digits stay in the last group.
      /// Blank input comes back in its stripped form.
      /// </summary>
      public static string FormatPhoneForDatabase(string phone)
      {
         phone = UnformatPhone(phone);
         if (!string.IsNullOrWhiteSpace(phone))
         {
            string phone1 = phone, phone2 = null, phone3 = null;
            // phone2 holds everything after the first three digits until the next step cuts it to
            // three and moves the rest into phone3.
            if (phone.Length >= 3)
            {
               phone1 = phone1.Substring(0, 3);
               phone2 = phone.Substring(3);
            }

            if (phone.Length >= 6)
            {
               phone2 = phone2.Substring(0, 3);
               phone3 = phone.Substring(6);
            }

            phone = string.Format("({0,-3}){1,-3}-{2,-4}", phone1, phone2, phone3);
         }

         return
            phone;
      }

      public static string UnformatPhone(string phone)
      {
         return phone?.Replace("_", "").Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", "");
      }

      /// <summary>
      /// Splits one line of "city state zip" text into its parts. It returns true only if the state
      /// found is two letters and the zip normalises to 5 or 9 digits. Otherwise all three outputs
      /// are emptied and false is returned, which is also the outcome for null or empty input.
      /// </summary>
      public static bool ParseCityToCityStateZip(string currentCity, out string newCity, out string newState, out string newZip)
      {
         newCity = string.Empty;
         newState = string.Empty;
         newZip = string.Empty;
         if (!string.IsNullOrEmpty(currentCity))
         {
            newCity = currentCity.Trim();
            // Collapsing runs of spaces first makes the last-space searches land between real
            // tokens.
            while (newCity.Contains("  "))
            {
               newCity = newCity.Replace("  ", " ");
            }

            var lastSpacePosition = newCity.LastIndexOf(' '); // zip
            if (lastSpacePosition > 0)
            {
               // The last token counts as a zip if it parses as a number once dashes are removed,
               // so "62704-1234" qualifies; the zip keeps its dash, and ZipIsValid normalises it
               // later.
               if (decimal.TryParse(newCity.Substring(lastSpacePosition + 1).Replace("-", ""), out decimal tmp))
               {
                  newZip = newCity.Substring(lastSpacePosition + 1);
                  newCity = newCity.Substring(0, lastSpacePosition).TrimEnd(',', ' '); // state
               }
            }

            lastSpacePosition = newCity.LastIndexOf(' '); // state
            // A state is taken only when exactly two characters follow the last space. Worked:
            // "Springfield, IL 62704" loses "62704" as the zip, leaving "Springfield, IL". Its
            // last space is three from the end, so "IL" is the state and the trailing comma is
            // trimmed from "Springfield".
            if (lastSpacePosition > 0 && lastSpacePosition == newCity.Length - 3)
            {
               newState = newCity.Substring(lastSpacePosition + 1);
               newCity = newCity.Substring(0, lastSpacePosition).TrimEnd(',', ' '); // city
            }
         }

         if (!StateIsValid(newState) || !ZipIsValid(newZip))
         {
            newCity = string.Empty;
            newState = string.Empty;
            newZip = string.Empty;
            return false;
         }

         return true;
      }

      /// <summary>
      /// Turns "Last, First" into "First Last", so "Smith, John" becomes "John Smith". A leading
      /// "*" marks a name to keep as written, and only the star is removed. Names without a comma
      /// return unchanged, and only the part after the comma is trimmed.
      /// </summary>
      public static string MakeFirstNameFirst(string name)
      {
         if (!string.IsNullOrEmpty(name))
         {
            if (name.StartsWith("*"))
            {
               name = name.Substring(1);
            }
            else
            {
               var commaPos = name.IndexOf(',');
               if (commaPos >= 0)
               {
                  name = name.Substring(commaPos + 1).Trim() + " " + name.Substring(0, commaPos);
               }
            }
         }

         return name;
      }

      /// <summary>
      /// Handles names that are neither starred nor already hold a comma: ParseName splits them and
      /// they are rebuilt as "Last Suffix, First Middle". Worked: "John A Smith Jr" gives "Smith
      /// Jr, John A". A single word such as "Smith" comes back as itself with no comma.
      /// </summary>
      public static string MakeLastNameFirst(string name)
      {
         if (!string.IsNullOrEmpty(name))
         {
            if (!name.StartsWith("*") && !name.Contains(","))
            {
               var nameStruct = ParseName(name);
               name = nameStruct.LastName;
               if (!string.IsNullOrWhiteSpace(nameStruct.Suffix))
               {
                  name += " " + nameStruct.Suffix;
               }

               if (!string.IsNullOrWhiteSpace(nameStruct.FirstName) || !string.IsNullOrWhiteSpace(nameStruct.MiddleName))
               {
                  name += ", " + (nameStruct.FirstName + " " + nameStruct.MiddleName).Trim();
               }
            }
         }

         return name;
      }

      /// <summary>
      /// Parts filled by ParseName; all four start empty, never null.
      /// </summary>
      public struct Name
      {
         public string FirstName;
         public string MiddleName;
         public string LastName;
         public string Suffix;
      }

      /// <summary>
      /// Splits a person or business name into first, middle, last and suffix. When a comma follows
      /// at least one character, the text before it is the last name plus an optional suffix, and
      /// the text after it holds the given names. Otherwise the name is read as "First Middle Last
      /// Suffix".
      /// </summary>
      public static Name ParseName(string name)
      {
         Name result;
         result.FirstName = string.Empty;
         result.MiddleName = string.Empty;
         result.LastName = string.Empty;
         result.Suffix = string.Empty;
         var commaPos = name?.IndexOf(',');
         // A comma at index 0, no comma (-1) or a null name (null commaPos) all take the else
         // branch.
         if (commaPos > 0)
         {
            var lastName = name.Substring(0, commaPos.Value);
            var given = name.Substring(commaPos.Value + 1);

            var lastNameParts = lastName.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

            for (var index = 0; index < lastNameParts.Length; index++)
            {
               var namePart = lastNameParts[index];
               // Scanning stops at the first suffix token, so "Smith Jr Extra, John" keeps last
               // name "Smith" and suffix "Jr" and drops "Extra".
               if (Suffixes.Any(s => string.Equals(namePart, s, StringComparison.CurrentCultureIgnoreCase)))
               {
                  result.Suffix = namePart;
                  break; // always the last one
               }

               if (!string.IsNullOrEmpty(result.LastName))
               {
                  result.LastName += " ";
               }

               result.LastName += namePart;
            }

            var nameParts = given.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            var realNameCount = nameParts.Length;
            // With two or more given names the last one is the middle name and the rest form the
            // first name, so "Smith, John Paul Q" gives first "John Paul" and middle "Q".
            if (nameParts.Length > 1)
            {
               result.MiddleName = nameParts.Last();
               realNameCount--;
            }

            for (var index = 0; index < realNameCount; index++)
            {
               if (!string.IsNullOrEmpty(result.FirstName))
               {
                  result.FirstName += " ";
               }

               result.FirstName += nameParts[index];
            }
         }
         else
         {
            // A null name reaches this call and throws NullReferenceException.
            if (name.StartsWith("*"))
            {
               name = name.Substring(1);
            }

            var nameParts = name.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            var count = nameParts.Length;

            if (count > 0)
            {
               // See if the suffix is in the last name part
               if (Suffixes.Any(s => string.Equals(nameParts[count - 1], s, StringComparison.CurrentCultureIgnoreCase)))
               {
                  result.Suffix = nameParts[count - 1];
                  count--;
               }
            }

            // Walks back from the end. The last remaining part is the last name, and any
            // two-letter parts just before it are joined in front of it, so "Ana de la Cruz" gives
            // last name "de la Cruz". A two-letter first name is absorbed the same way: "Jo Smith"
            // gives last name "Jo Smith" and no first name.
            for (var index = count - 1; index >= 0; index--)
            {
               if (string.IsNullOrEmpty(result.LastName))
               {
                  result.LastName = nameParts[index];
               }
               else
               {
                  if (nameParts[index].Length == 2)
                  {
                     result.LastName = nameParts[index] + " " + result.LastName;
                  }
                  else
                  {
                     break;
                  }
               }

               count--;
            }

            // Remaining parts fill first and middle. When more than two remain, each new part
            // becomes the middle name and the previous middle moves into the first name, so "Mary
            // Ann Lee Jones" gives first "Mary Ann" and middle "Lee".
            for (var index = 0; index < count; index++)
            {
               if (string.IsNullOrEmpty(result.FirstName))
               {
                  result.FirstName = nameParts[index];
               }
               else
               {
                  if (string.IsNullOrEmpty(result.MiddleName))
                  {
                     result.MiddleName = nameParts[index];
                  }
                  else
                  {
                     result.FirstName += " " + result.MiddleName;
                     result.MiddleName = nameParts[index];
                  }
               }
            }
         }

         return result;
      }

      public static bool StateIsValid(string state)
      {
         // Any two letters in either case pass; the value is not checked against a list of states.
         return state?.Length == 2 && state.All(char.IsLetter);
      }

      public static bool ZipIsValid(string zip)
      {
         // Normalising first lets "12345-6789" and "12345" pass, while "1234" and "12345-67" fail.
         zip = FormatZipForDatabase(zip);
         return (zip?.Length == 5 || zip?.Length == 9) && zip.All(char.IsNumber);
      }

      /// <summary>
      /// True only when four things hold. Ignoring dashes and outer spaces, the digits must be
      /// exactly nine. They must not be one of the listed repeated or sequential patterns, and must
      /// not start with "000". The original text must also carry dashes in the two-digit or
      /// three-two layout. Undashed "987654321" therefore fails, while "987-65-4321" and
      /// "98-7654321" pass.
      /// </summary>
      public static bool ValidateTin(string tin)
      {
         if (string.IsNullOrWhiteSpace(tin))
         {
            return false;
         }

         var tinString = UnformatTin(tin);
         var tinOk = tinString.Length == 9 && tinString.All(char.IsNumber) &&
                     tinString != "111111111" && tinString != "222222222" && tinString != "333333333" &&
                     tinString != "444444444" && tinString != "555555555" && tinString != "666666666" &&
                     tinString != "777777777" && tinString != "888888888" && tinString != "999999999" &&
                     tinString != "123456789" && tinString.Substring(0, 3) != "000";
         if (tinOk)
         {
            // Here tin holds at least the nine digits, so indexes 2, 3 and 6 exist.
            tinOk = tin[2] == '-' || (tin[3] == '-' && tin[6] == '-');
         }

         return tinOk;
      }

      public static string RemovePunctuation(string value)
      {
         // Drops punctuation and whitespace of any kind, so "A.B. Co, Ltd." gives "ABCoLtd"; a
         // null value throws from Where.
         return value.Where(c => !char.IsPunctuation(c) && !char.IsWhiteSpace(c)).Aggregate("", (current, c) => current + c);
      }

      public static string RemoveBadChars(string value)
      {
         // Keeps only upper-case letters, digits, spaces, dashes and ampersands. Lower case is
         // dropped, not converted, so "Smith & Co." gives "S & C".
         return new string(value.Where(c => char.IsUpper(c) || char.IsNumber(c) || c == ' ' || c == '-' || c == '&').ToArray());
      }

      public static string SetLength(string value, int length)
      {
         // Line breaks are flattened before padding. Environment.NewLine goes first, so a "\r\n"
         // pair becomes one space; lone "\n" then become spaces and lone "\r" vanish. The result
         // is padded on the right with spaces.
         return SetLength(value?.Replace(Environment.NewLine, " ").Replace("\n", " ").Replace("\r", ""), length, ' ', true);
      }

      /// <summary>
      /// Fixes a value to exactly length characters. Null becomes all padding, shorter values are
      /// padded on the chosen side, and longer ones keep their first length characters. ("ABCDEF",
      /// 4, ' ', true) gives "ABCD"; ("AB", 4, '0', false) gives "00AB".
      /// </summary>
      public static string SetLength(string value, int length, char paddingCharacter, bool padRight)
      {
         if (value == null)
         {
            return new string(paddingCharacter, length);
         }

         if (value.Length == length)
         {
            return value;
         }

         if (value.Length < length)
         {
            if (padRight)
            {
               return value + new string(paddingCharacter, length - value.Length);
            }

            return new string(paddingCharacter, length - value.Length) + value;
         }

         return value.Substring(0, length);
      }

      /// <summary>
      /// Makes a fresh payee of the same type for a second correction, marked Modified with
      /// Corrected set to "2". It copies only the shared identity fields listed below, including
      /// the Payer link. Every property T declares itself keeps whatever new T() gives it.
      /// </summary>
      internal static T CopyPayeeForSecondCorrection<T>(T payee) where T : Payee, new()
      {
         var result = new T();

         result.Payer = payee.Payer;
         result.Modified = true;

         result.Corrected = "2";

         result.Account = payee.Account;
         result.Tin = payee.Tin;
         result.TinType = payee.TinType;
         result.Name = payee.Name;
         result.Name2 = payee.Name2;
         result.Address = payee.Address;
         result.Address2 = payee.Address2;
         result.City = payee.City;
         result.State = payee.State;
         result.Zip = payee.Zip;
         result.EntryDate = payee.EntryDate;
         result.Email = payee.Email;
         result.NameControl = payee.NameControl;
         result.Special = payee.Special;
         result.TinNot = payee.TinNot;
         result.BatchPrint = payee.BatchPrint;
         result.Keywords = payee.Keywords;
         result.Other = payee.Other;

         return result;
      }

      /// <summary>
      /// Both stay null until the matching Get method first runs.
      /// </summary>
      private static Dictionary<string, string> ssaStateCodes = null;
      private static Dictionary<string, string> irsStateCodes = null;

      /// <summary>
      /// Whole-token suffixes that ParseName recognises, compared ignoring case. A trailing period
      /// is not stripped, so "Jr." does not match. Company endings such as INC and LTD are handled
      /// like personal suffixes.
      /// </summary>
      private static string[] Suffixes = new[]
      {
         "JR",
         "SR",
         "PE",
         "II",
         "III",
         "IV",
         "MD",
         "PHD",
         "CO",
         "INC",
         "JD",
         "ESQ",
         "LTD",
      };

      /// <summary>
      /// Trial is the evaluation (not activated); Light and Unlimited are the editions sold.
      /// </summary>
      public enum Editions
      {
         /// <summary>
         /// The declared order makes Trial less than Light and Light less than Unlimited, which
         /// CheckEditionAsync uses to detect an upgrade.
         /// </summary>
         Trial,
         Light,
         Unlimited,
      }

      /// <summary>
      /// Null until GetEdition first runs; every later GetEdition call overwrites it.
      /// </summary>
      private static Editions? currentEdition;

      /// <summary>
      /// The edition found by the last GetEdition; found on first use.
      /// </summary>
      public static Editions CurrentEdition => currentEdition ?? GetEdition();

      /// <summary>
      /// Not activated, or a trial licence, is Trial. An activated copy is Light until a licence
      /// is registered in the License window, which makes it Unlimited.
      /// </summary>
      public static Editions GetEdition()
      {
         // The trial test comes first, so a trial licence stays Trial even on an activated copy.
         var license = Licensing.LicenseManager.CurrentLicense;
         if (!Settings.IsActivated || license?.IsTrial == true)
         {
            currentEdition = Editions.Trial;
         }
         else
         {
            currentEdition = license == null ? Editions.Light : Editions.Unlimited;
         }
         return currentEdition.Value;
      }

      /// <summary>
      /// Finds the edition again (the licence may have been registered since the program started)
      /// and greets a user whose edition went up.
      /// </summary>
      public static async System.Threading.Tasks.Task CheckEditionAsync(Window owner)
      {
         // Reading CurrentEdition before the await captures the old value; on first use this read
         // itself runs GetEdition on the calling thread. GetEdition then runs again on a
         // thread-pool thread and updates the cache there. After the await, execution resumes on
         // the captured WPF context, so the message box opens on the UI thread. A drop, such as
         // Unlimited to Light, shows nothing.
         var previousEdition = CurrentEdition;
         var edition = await System.Threading.Tasks.Task.Run(() => GetEdition());
         if (edition > previousEdition)
         {
            // The edition prints as its enum name, such as "Unlimited".
            MessageBox.Show(owner, $"Thank you for upgrading to QUAVENIX {edition} Edition.");
         }
      }

      /// <summary>
      /// Puts the columns every payee list shares (account, name, TIN) in front of the columns the
      /// form has added, in place of the columns the grid would make by itself.
      /// </summary>
      public static void LoadColumns(this System.Windows.Controls.DataGrid dataGrid)
      {
         // Turning off auto-generation stops the grid from adding a column for every property. The
         // three inserts at indexes 0 to 2 go ahead of any columns already defined, so each
         // further call adds three more.
         dataGrid.AutoGenerateColumns = false;

         // Each row is a header and a binding path; the TIN column binds to "Tin". Bindings are
         // OneWay, so these columns only display values.
         string[,] columns = { { "Account", "Account" }, { "Name", "Name" }, { "TIN", "Tin" } };
         for (int i = 0; i < columns.GetLength(0); i++)
         {
            dataGrid.Columns.Insert(i, new System.Windows.Controls.DataGridTextColumn()
            {
               Header = columns[i, 0],
               Binding = new System.Windows.Data.Binding(columns[i, 1]) { Mode = System.Windows.Data.BindingMode.OneWay },
            });
         }
      }

      /// <summary>
      /// Pads on the left with the given character, as numeric fixed-width fields need:
      /// ("123", 5, '0') gives "00123".
      /// </summary>
      public static string SetLength(string value, int length, char paddingCharacter)
      {
         return SetLength(value, length, paddingCharacter, false);
      }

      /// <summary>
      /// Cuts a value to at most maxLength characters; null and shorter values pass unchanged.
      /// </summary>
      public static string TrimToMaxLength(string value, int maxLength)
      {
         return value?.Length > maxLength ? value.Substring(0, maxLength) : value;
      }

      /// <summary>
      /// Drops the characters a file name may not hold, so a payer name can name a file.
      /// </summary>
      public static string RemoveInvalidFileNameChars(string filename)
      {
         // Invalid characters are removed outright, not replaced, so "A/B Corp" gives "AB Corp"; a
         // null filename throws from Where.
         return new string(filename.Where(c => !Path.GetInvalidFileNameChars().Contains(c)).ToArray());
      }

      /// <summary>
      /// The TIN type a formatted TIN shows: "1" (EIN) for "12-3456789", else "2" (SSN).
      /// </summary>
      public static string GetTinType(string tin)
      {
         return GetTinType(tin, "2");
      }

      /// <summary>
      /// The rest of the value from startIndex on; empty when the value is shorter.
      /// </summary>
      public static string Substring(string value, int startIndex)
      {
         // int.MaxValue as the length means the cut never applies, so only startIndex matters.
         return Substring(value, startIndex, int.MaxValue);
      }
   }
}
