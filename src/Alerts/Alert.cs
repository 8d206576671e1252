/*
 * Holds compile-time string constants for the app's user-facing messages: English error and
 * validation texts grouped by page, plus a few Arabic confirmation texts. Because they are const,
 * each value is copied into the calling assembly at build time, so an edited text only shows up
 * once the callers are rebuilt.
 */
namespace Doaa.Alerts
{
    public class Alert
    {
        public const string ErrorBoxTitle = "Error";

        /// <summary>
        /// General connectivity message, not tied to one page like the page-specific retrieval
        /// errors below.
        /// </summary>
        public const string NoInternet = "No internet connection..";
        /// <summary>
        /// These five values are the only Arabic texts in the class; every other message is
        /// English.
        /// </summary>
        public const string CopySuccess = "تم النسخ بنجاح";
        public const string Copyfontype = "تم تغيير نوع الخط";
        public const string Copyfontsize = "تم تغيير حجم الخط";
        public const string resetfont = "تم استعادة الاعدادات الاصلية بنجاح";
        // news page
        public const string NewsPageError = "Cannot retrieve news at this time , please try again later..";
        // events page
        public const string EventsPageError = "Cannot retrieve events at this time , please try again later..";
        // Notifications page
        public const string NotificationsPageError = "Cannot retrieve notifications at this time , please try again later..";
        //memos
        public const string MemosPageError = "Cannot retrieve memos at this time , please try again later..";

        // Contacts page
        public const string ContactsPageError = "Cannot retrieve contacts at this time , please try again later..";
        /// <summary>
        /// These three report a device that lacks a capability (calling, texting, a configured mail
        /// account), not a failed retrieval.
        /// </summary>
        public const string PhoneCallNotSupportedError = "Your device cannot call number..";
        public const string SendSMSNotSupportedErorr = "Your device cannot send sms..";
        public const string SendEmailNotSupportedErorr = "Please configure your email..";

        //student prof page
        public const string StudentProfileError = "App Cannot retrieve student profile, please try again later..";

        // student bus page
        public const string StudentBusDataError = "App Cannot retrieve bus data , please try again later..";

        // studnt schedule
        public const string StudentScheduleError = "App Cannot retrieve schedule data , please try again later..";

        // students marks
        public const string StudentMarksError = "App Cannot retrieve student marks, please try again later..";
        public const string StudentAbsError = "App Cannot retrieve  absence , please try again later..";
        public const string StudentDocsError = "App Cannot retrieve documents list  , please try again later..";
        /// <summary>
        /// Input-validation texts: an empty field or rejected credentials. They differ from
        /// LoginPageError, which reports that retrieval itself failed.
        /// </summary>
        public const string ChkUserPassError = "Please enter username / password..";

        public const string UserPassNotValidError = "Invalid User name or password..";

        public const string LoginPageError = "Cannot retrieve login information , please try again later..";
        /// <summary>
        /// Email request texts, one each for missing input, bad format and a failed send.
        /// </summary>
        public const string ChkEmailError = "Please enter your registered email ..";
        public const string EmailNotValidError = "Email not valid!..";
        public const string EmailPageError = "Cannot send request , please try again later..";

        /// <summary>
        /// Password-change texts: one for each rule the user can break, followed by the success and
        /// failure outcomes.
        /// </summary>
        public const string CurrentPassNotValidError = "Please enter your current password correctly.";

        public const string NewPassNotValidError = "Please enter new password";
        public const string NewPassConfirmation = "Please confirm new password";
        public const string NewPassNotMatched = "The two passwords do not matched!..";
        public const string SamePassword = "The new and old password should not be the same..";
        /// <summary>
        /// The text states a six-character minimum, so any length check that shows this message
        /// should use the same limit.
        /// </summary>
        public const string NewPassSmall = "Password should not be leass than 6 charachters..";
        public const string ChangePassSuccess = "Your password has been changed successfully.";
        public const string ChangePassError = "Cannot change password now , please try again later..";


    }

}
