/*
 * Holds fixed text and numbers: contact details, trial lengths in days, product and menu names,
 * control labels, and registration and trial messages. Several fields are built from others during
 * type initialization, so their order of declaration matters.
 */
using System;

namespace OutlookOutloud
{
	class Strings
	{
		public static readonly String EMAIL_ADDRESS = "help@mailvendor.example";

		public static readonly String WEBSITE_URL = "www.mailvendor.example";

		public static readonly String WEBSITE_URL_BUY = "www.mailvendor.example/purchase.htm";

		public static readonly String SOFTWARE_REG_CODE = "REG_CODE_PLACEHOLDER";

        /// <summary>
        /// These day counts are stored as doubles, and none of them is read in this code.
        /// </summary>
        public static readonly double TRIAL_DAYS = 30;
        public static readonly double EARLY_WARNING_DAYS = 10;
        public static readonly double BONUS_DAYS = 2;

        public static readonly String APP_NAME = "Talravo LoudMail";
        public static readonly String APP_OLD_NAME = "Speak2Me";

        /// <summary>
        /// In Windows menu and button captions the ampersand marks the next character as the access
        /// key, so "&amp;1 Play" is reached with Alt+1.
        /// </summary>
        public static readonly String APP_NAME_MENU = "&LoudMail";
        public static readonly String VERSION_STRING = "v1.0.20";
	
		public static readonly String PLAY_BUTTON = "&1 Play";
		public static readonly String STOP_BUTTON = "&2 Stop";
		public static readonly String REGISTER_MENU = "&Register";
		/// <summary>
		/// Static field initializers run in textual order, so APP_NAME and VERSION_STRING must stay
		/// above this line. If they were moved below it, they would still be null here and the
		/// concatenation would silently leave them out.
		/// </summary>
		public static readonly String REQUEST_REG_CODE =
			"Help with registering " + APP_NAME + " " + VERSION_STRING;
		public static readonly String REQUEST_BODY =
			"Please send me more information about registering LoudMail.";
		public static readonly String MESSAGE_BOX_TITLE =
			APP_NAME + " Message";
		public static readonly String PLEASE_REGISTER = "Please register " + APP_NAME + ".  ";
		public static readonly String IS_DISABLED = "  This is disabled because " + APP_NAME + " is unregistered.";
		/// <summary>
		/// These fragments end in spaces or punctuation because they are joined with other text
		/// rather than used alone.
		/// </summary>
		public static readonly String BUTTON = "Button.  ";
		public static readonly String CHECKBOX = "Checkbox ";
		public static readonly String SELECTED = "Selected";
		public static readonly String UNSELECTED = "Unselected";
		public static readonly String USE_ALT = "Hot key is Alt ";
		/// <summary>
		/// This ends with a space while RECOMMEND_REGISTER_BEFORE starts with a comma, so some text
		/// is expected between the two when they are joined.
		/// </summary>
		public static readonly String FREE_TRAIL_EXPIRE = "As your free trial of is going to expire ";
		public static readonly String RECOMMEND_REGISTER_BEFORE =
			", we recommend you register now so that you can use Talravo LoudMail to guide you through the process. ";
		public static readonly string FREE_TRIAL_EXPIRED =
			"As your free trial has expired, we recommend that you register now so you can continue to enjoy " +
			"the fully functional version of LoudMail.";
        public static readonly string FREE_TRIAL_EXPIRED_FULL =
            "As your free trial has expired, some of the functionality in this product is now blocked. " +
            "We recommend that you register now to enjoy the benefits of the fully functional version of Talravo LoudMail.";
		public static readonly String FOR_MORE_INFO = "For more information see ";
		public static readonly String OR_EMAIL = " or email ";
		public static readonly String COPYRIGHT = "Copyright 2006.  All rights reserved.";
		/// <summary>
		/// This is built from EMAIL_ADDRESS, which is declared above and so is already set; the
		/// "\n\n" leaves a blank line before the contact sentence.
		/// </summary>
		public static readonly String FAILURE_TO_LOAD = 
		"LoudMail has hit a problem while loading into Outlook on your system. " +
		"You may find that the program will still read your emails, but some of the functionality, for example, " +
		"automatic start for the reading, may not work correctly. " +
		"\n\n" +
		"Please contact " + Strings.EMAIL_ADDRESS + " for more details.";
	}
}
