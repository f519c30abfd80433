// EPPlus 4.5.3.3 (LGPL, the version the app references) needs no licence setting; the pages set
// ExcelPackage.LicenseContext, which EPPlus 5 and newer (not free) brought in. This gives them
// that setting: a value that is kept and that the library does not read.
namespace OfficeOpenXml
{
    public enum LicenseContext
    {
        NonCommercial,
        Commercial,
    }

    public static class ExcelPackageLicense
    {
        private static LicenseContext? licenseContext;

        extension(ExcelPackage)
        {
            public static LicenseContext? LicenseContext
            {
                get => licenseContext;
                set => licenseContext = value;
            }
        }
    }
}
