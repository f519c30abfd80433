namespace OfficeOpenXml
{
    /// <summary>
    /// The license setting the pages make before creating an ExcelPackage
    /// (ExcelPackage.LicenseContext = LicenseContext.Commercial). EPPlus 4.5, the version the app
    /// uses, is LGPL and asks for no license, so the setting is only kept.
    /// </summary>
    public enum LicenseContext
    {
        Commercial,
        NonCommercial,
    }
}

// In the root namespace, which encloses every page, so ExcelPackage.LicenseContext is found
// without an import.
namespace RenbeNor
{
    using OfficeOpenXml;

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
