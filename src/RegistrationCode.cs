/*
 * Encodes a date as a string of three-letter digit words and five-letter month words, and decodes
 * it back using a check value. ScrambleDate joins, in order: year ones, year tens, day tens, the
 * check word, day ones and the month word. unscrambleDate reads the same fixed-width fields in
 * that order, recomputes the check, and returns DateTime.MinValue on a mismatch or any failure.
 * The decoded two-digit year is taken as 2000 plus that value.
 */
namespace OutlookOutloud {
    using System;

    public class RegistrationCode {
        #region Methods

        public RegistrationCode() {
        }

        #endregion

        #region Static strings
        private static string[] digitStrings = 
                { "zer", "one", "two", "phr", "fou", "vif", "xis", "sev", "eig", "nin" };
        private static string[] monthStrings =
                { "prata", "taler", "tvatt", "tyckr", "hjalp", "kolla", "ansoe", "sprin", "paddl", "klatt", "vandr", "tanke"  };
        #endregion

        #region  ScrambleDate
        public string ScrambleDate(DateTime aDate) {
            int day = aDate.Day;
            int month = aDate.Month;
            int year = aDate.Year;
            int dayTens = day / 10;
            int dayOnes = day % 10;
            year = year % 100;
            int yearTens = year / 10;
            int yearOnes = year % 10;
            // The check is day times two-digit year times month, modulo 11, so it falls in 0..10
            // and indexes monthStrings. Example: 15 March 2024 gives 15*24*3 = 1080, and 1080 % 11
            // = 2. Since every index is in range, a valid date always yields 22 characters.
            int check = (day * year * month) % 11;

            string code = digitToCode(yearOnes);
            code += digitToCode(yearTens);
            code += digitToCode(dayTens);
            code += digitToMonth(check);
            code += digitToCode(dayOnes);
            code += digitToMonth(month - 1);

            char[] codeArr = code.ToCharArray();
            scramble(codeArr, 2, 3);
            scramble(codeArr, 1, 4);
            scramble(codeArr, 1, 5);

            return code;
        }

        /// <summary>
        /// The loop adds aEveryXLetter and then increments, so the stride is aEveryXLetter + 1.
        /// Each visited slot takes the previous visited character, and the last displaced character
        /// is written back to aStartPos, rotating those slots by one. With start 1 and step 4 on 22
        /// characters, the slots are 1, 6, 11, 16 and 21. aStartPos must be inside the array, or
        /// the final write throws.
        /// </summary>
        public void scramble(char[] aCode, int aStartPos, int aEveryXLetter) {
            char temp = 'a';
            for (int i = aStartPos; i < aCode.Length; i+=aEveryXLetter, i++) {
                char place = aCode[i];
                aCode[i] = temp;
                temp = place;
            }
            aCode[aStartPos] = temp;
        }

        public void unScramble(char[] aCode, int aStartPos, int aEveryXLetter) {
            char lastPosChar = aCode[aStartPos];
            for (int i = 0; i < aCode.Length; i+=aEveryXLetter, i++) {
                if (i + aEveryXLetter < aCode.Length)
                    aCode[i] = aCode[i + aEveryXLetter];
                else
                    aCode[i] = lastPosChar;
            }
        }

        public DateTime unscrambleDate(string aScrambledDate) {
            char[] codeArr = aScrambledDate.ToCharArray();
            scramble(codeArr, 1, 5);
            scramble(codeArr, 1, 4);
            scramble(codeArr, 2, 3);

            // Fields start at offsets 0, 3 and 6, then at 9 (five letters), 14, and 17 (five
            // letters). A string shorter than 22 characters makes Substring throw, which the catch
            // turns into DateTime.MinValue.
            try {
                int startPos = 0;
                int stringLength = 3;
                int yearOnes = Code2Digit(aScrambledDate.Substring(startPos, stringLength));
                startPos += stringLength;

                int yearTens = Code2Digit(aScrambledDate.Substring(startPos, stringLength));
                startPos += stringLength;
                int dayTens = Code2Digit(aScrambledDate.Substring(startPos, stringLength));
                startPos += stringLength;
                stringLength = 5;
                int check = Month2Digit(aScrambledDate.Substring(startPos, stringLength));
                startPos += stringLength;
                stringLength = 3;
                int dayOnes = Code2Digit(aScrambledDate.Substring(startPos, stringLength));
                startPos += stringLength;
                stringLength = 5;
                int month = Month2Digit(aScrambledDate.Substring(startPos, stringLength)) + 1;
                startPos += stringLength;

                int year = yearTens * 10 + yearOnes;
                int day = dayTens * 10 + dayOnes;
                // Same formula as ScrambleDate; the order of the factors doesn't change the
                // product.
                int checkNr = (year * day * month) % 11;

                // An impossible day or month makes the DateTime constructor throw, which ends in
                // the catch below.
                if (checkNr == check)
                    return new DateTime(year+2000, month,  day);
                else
                    return DateTime.MinValue;
            } catch {
                return DateTime.MinValue;
            }

        }

        /// <summary>
        /// Out-of-range input yields a three-letter placeholder instead of throwing. ScrambleDate
        /// passes only 0..9 here.
        /// </summary>
        private string digitToCode(int aNumber) {
            if (aNumber >= 0 && aNumber < digitStrings.Length)
                return digitStrings[aNumber];
            return "unk";
        }

        /// <summary>
        /// A word not in the table maps to -1.
        /// </summary>
        private int Code2Digit(string aCode) {
            for (int i = 0; i < digitStrings.Length; ++i)
                if (aCode.Equals(digitStrings[i]))
                    return i;
            return -1;
        }


        /// <summary>
        /// Callers pass either the check (0..10) or the month minus one (0..11), both within the
        /// twelve entries.
        /// </summary>
        private string digitToMonth(int aNumber) {
            if (aNumber >= 0 && aNumber < monthStrings.Length)
                return monthStrings[aNumber];
            return "unk";
        }

        private int Month2Digit(string aCode) {
            for (int i = 0; i < monthStrings.Length; ++i)
                if (aCode.Equals(monthStrings[i]))
                    return i;
            return -1;
        }
        #endregion

    }
}
