/*
 * Tracks a trial period and a registered state in a value under the SOFTWARE key of
 * HKEY_LOCAL_MACHINE. The static constructor builds a single instance, whose constructor reads the
 * stored value once and caches registered, expired and days-left results for the static getters.
 * The value holds a not-run marker, a registered marker, or a first-run date. attemptRegister
 * compares a code derived from an e-mail address with the one entered. On a match it stores the
 * registered marker and rebuilds the instance so the cached results change.
 */
namespace OutlookOutloud {
    using System;
    using Microsoft.Win32;

    public class RegistryAccess {
        #region Member fields

        private static readonly string SOFTWARE;

        private static readonly string DATE_VALUE;
        private static readonly string NOT_RUN;
        private static readonly string REGISTERED;
        private static readonly string NAME_IN_REGISTRY;
        /// <summary>
        /// The static getters read whichever instance is current, and attemptRegister replaces it.
        /// </summary>
        private static RegistryAccess regAccess;

        static RegistryAccess() {
            SOFTWARE = "SOFTWARE";

            DATE_VALUE = "FirstRun";

            NOT_RUN = "inte";
            REGISTERED = "aldtid";

            NAME_IN_REGISTRY = "VoiceOutlook";
            regAccess = new RegistryAccess();
        }

        private bool isUnregistered = true;
        private int days2Unregistered = -2;
        private bool isRegistered = false;

        #endregion

        #region Constructors

        private RegistryAccess() {
            setIsUnregistered();
        }

        #endregion

        #region Methods

        /// <summary>
        /// First tries to open the program's subkey for writing. If that doesn't return the key,
        /// the second block creates or opens it with CreateSubKey. Null comes back when both blocks
        /// fail, for example when HKLM isn't writable.
        /// </summary>
        private RegistryKey getCreateSoftwareKey() {
            // Create a RegistryKey, which will access the HKLM hive.
            RegistryKey myKey;
            
            RegistryKey softKey;

            try {
                myKey = Registry.LocalMachine;

                myKey = myKey.CreateSubKey(SOFTWARE);

                myKey = myKey.OpenSubKey(NAME_IN_REGISTRY, true);
                if (myKey == null) {
                    myKey.CreateSubKey(NAME_IN_REGISTRY);
                    myKey.SetValue(DATE_VALUE, NOT_RUN);
                }
                
                return myKey;
            } catch {
            }

            try {
                // Create a RegistryKey, which will access the HKLM hive.
                softKey = Registry.LocalMachine;

                softKey = softKey.CreateSubKey(SOFTWARE);

                softKey = softKey.CreateSubKey(NAME_IN_REGISTRY);
                
                return softKey;

            } catch {
            }

            return null;
        }


        /// <summary>
        /// Stores zero-padded month, zero-padded day, then the year, so 5 March 2024 becomes
        /// 03052024, the layout getFirstRunDate parses. Any failure, including a null key, is
        /// swallowed.
        /// </summary>
        private void writeDate(DateTime aDate) {
            string day = aDate.Day.ToString();
            string month = aDate.Month.ToString();
            string year = aDate.Year.ToString();

            if (day.Length < 2)
                day = day.Insert(0, "0");

            if (month.Length < 2)
                month = month.Insert(0, "0");

            RegistryKey softKey;

            try {
                softKey = getCreateSoftwareKey();
                softKey.SetValue(DATE_VALUE, month + day + year);
            } catch {
            }
        }

        private DateTime getFirstRunDate() {
            RegistryKey softKey;

            string date;
            // Note the explicit cast of RegistryKey.GetValue
            try {
                softKey = getCreateSoftwareKey();

                // If the value is missing, date is null and Equals throws. That case and any parse
                // failure fall through to the end, which records the current time as the first
                // run.
                date = (string)softKey.GetValue(DATE_VALUE);
                if (date.Equals(NOT_RUN)) { //not run
                    DateTime firstRun = DateTime.Now;
                    writeDate(firstRun);
                    return firstRun;
                } else if (date.Equals(REGISTERED)) {
                    // For the registered marker, a first-run date three days ahead is returned;
                    // setIsUnregistered treats any date more than a day in the future as
                    // registered.
                    return DateTime.Now.AddDays(3);
                } else if (date != null) {
                    // Example: 03052024 gives month 3, day 5 and year 2024, with the year taking
                    // every character after the first four.
                    short month = short.Parse(date.Substring(0, 2));
                    short day = short.Parse(date.Substring(2, 2));
                    int year = int.Parse(date.Substring(4, date.Length - 4));

                    return new DateTime(year, month, day);
                }

            } catch {
            }

            // not run, Unable to find the needed subkey.
            DateTime newFirstRun = DateTime.Now;
            writeDate(newFirstRun);
            return newFirstRun;
        }

        private void setIsUnregistered() {
            DateTime then;
            then = getFirstRunDate();

            // A first-run date more than one day after now, as returned for the registered marker,
            // counts as registered.
            isRegistered = (then > DateTime.Now.AddDays(1));

            if (isRegistered) {
                days2Unregistered = 100;
                isUnregistered = false;
            } else {
                // Days left is the whole-day part of (first run + TRIAL_DAYS − now), so it turns
                // negative once the trial ends. Expiry is flagged only after BONUS_DAYS more have
                // passed.
                then = then.AddDays(Strings.TRIAL_DAYS);
                TimeSpan daysLeft = then.Subtract(DateTime.Now);

                days2Unregistered = daysLeft.Days;
                then = then.AddDays(Strings.BONUS_DAYS);

                isUnregistered = then < DateTime.Now;
            }
        }

        #region static methods
        public static int getDays2Unregistered() {
            return regAccess.days2Unregistered;
        }

        public static bool hasRegistrationExpired() {
            return regAccess.isUnregistered;
        }

        public static bool hasbeenRegistered() {
            return regAccess.isRegistered;
        }

        public static string scrambleCode(string anEmailAddress) {
            int pos = anEmailAddress.IndexOf('@');

            //Take care of invalid input
            if (anEmailAddress.Length < 4 || pos < 1 || pos > anEmailAddress.Length - 2) {
                anEmailAddress = "chloe@mailbox";
                pos = anEmailAddress.IndexOf('@');
            }

            string f = anEmailAddress.Substring(0, 1).ToLower();
            string s = anEmailAddress.Substring(pos - 1, 1).ToLower();
            string t = anEmailAddress.Substring(pos + 1, 1).ToLower();

            string registerCode = Strings.SOFTWARE_REG_CODE;
            registerCode = registerCode.Insert(2, s);
            registerCode = registerCode.Insert(5, t);
            registerCode = registerCode.Insert(6, f);

            return registerCode;
        }

        public static bool attemptRegister(string anEmailAddress, string aCode) {
            // The match is an exact, case-sensitive string comparison.
            if (scrambleCode(anEmailAddress).Equals(aCode)) {
                try {
                    // A null key or a failed write lands in the catch and returns false. On
                    // success, the new instance re-reads the registry so the getters report the
                    // registration.
                    RegistryKey softKey = regAccess.getCreateSoftwareKey();
                    softKey.SetValue(DATE_VALUE, REGISTERED);
                    regAccess = new RegistryAccess();
                    
                    return true;
                } catch {
                }
            }

            return false;
        }
        #endregion
        #endregion
    }
}
