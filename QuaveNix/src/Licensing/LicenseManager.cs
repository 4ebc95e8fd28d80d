/*
 * Caches the current license in a static field and persists its key in the executable's
 * appSettings under "key". The first read of CurrentLicense validates the stored key, and
 * SaveLicense writes a new key, saves the configuration and replaces the cached license.
 */
using System;
using System.Configuration;
using System.Collections.Generic;
using System.Windows;

namespace QuaveNix.Licensing
{
    public static class LicenseManager
    {
        private static License currentLicense;
        public static License CurrentLicense
        {
            get
            {
                // A null result is not kept as final: while no valid key is stored, each read
                // checks the configuration again.
                if (currentLicense == null)
                {
                    currentLicense = ValidateLicense(
                        ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings["key"]?.Value);
                }
                return currentLicense;
            }
            private set
            {
                currentLicense = value;
            }
        }

        public static License ValidateLicense(string licenseKey)
        {
            License license = null;
            // Any non-empty key produces a license filled with fixed company details; a null or
            // empty key returns null.
            if (!string.IsNullOrEmpty(licenseKey))
            {
                license = new License
                {
                    LicenseKey = licenseKey,
                    CompanyName = "Company",
                    CompanyAddress = "123 Sample Rd",
                    CompanyCity = "Anytown",
                    CompanyState = "ST",
                    CompanyZip = "00000",
                    CompanyPhone = "555-555-0100",
                    CompanyEmail = "test@company.example",
                    CompanyContact = "Person"
                };
            }
            return license;
        }
        public static void SaveLicense(License license)
        {
            var configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

            var setting = configuration.AppSettings.Settings["key"];
            if (setting == null)
            {
                // The setting is created on the first save when the configuration has none.
                setting = new KeyValueConfigurationElement("key", null);
                configuration.AppSettings.Settings.Add(setting);
            }
            setting.Value = license.LicenseKey;
            configuration.Save();
            // Updating the cache makes later reads return this license without reloading the
            // configuration.
            CurrentLicense = license;
        }

        public class License
        {
            public string LicenseKey
            {
                get;
                set;
            }
            public string CompanyName { get; set; }
            public string CompanyAddress { get; set; }
            public string CompanyCity { get; set; }
            public string CompanyState { get; set; }
            public string CompanyZip { get; set; }
            public string CompanyPhone { get; set; }
            public string CompanyEmail { get; set; }
            public string CompanyContact { get; set; }
            /// <summary>
            /// ValidateLicense never sets Installs, IsTrial or AllowedInstalls, so they keep their
            /// default values.
            /// </summary>
            public List<Install> Installs = new List<Install>();
            public bool IsTrial { get; set; }
            public int AllowedInstalls { get; set; }
            public class Install
            {
                public string MachineName
                {
                    get;
                    set;
                }
                public DateTime LastRunDate { get; set; }
            }
        }
    }
}
