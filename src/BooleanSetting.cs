/*
 * Provides two fixed, named boolean options as static instances built in the static constructor,
 * while the private constructor prevents other instances and getName returns each label.
 */
namespace OutlookOutloud {
    public class BooleanSetting {
        public static BooleanSetting SPEAK_ON_MOVE;
        public static BooleanSetting SPEAK_MAIL_INFO;

        static BooleanSetting() {
            SPEAK_ON_MOVE = new BooleanSetting("Speak on move");
            SPEAK_MAIL_INFO = new BooleanSetting("Speak mail info");

        }

        private string myName;

        private BooleanSetting(string aName) {
            myName = aName;
        }

        public string getName() {
            return myName;
        }
    }
}
