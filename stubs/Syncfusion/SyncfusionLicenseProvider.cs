// Stand-in for Syncfusion.Licensing (a paid package, not served here). It accepts no key: every
// Syncfusion control stays unlicensed and reports so once, then works as a trial does.
using System;

namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        private static bool reported;

        public static void RegisterLicense(string licenseKey)
        {
        }

        internal static void ReportUnlicensed()
        {
            if (reported)
                return;
            reported = true;
            Console.WriteLine("Syncfusion: no valid licence is registered; running as a trial.");
        }
    }
}
