using Newtonsoft.Json;
using System;
using System.Net.NetworkInformation;
using RenbeNor.Application.Response;
using RenbeNor.Domain.Models.EmployeeStatus;

namespace RenbeNor.Utilitys
{
    /// <summary>
    /// Provides helper methods for type conversion and common utility functions.
    /// </summary>
    public static class Helpers
    {
        /// <summary>
        /// Converts an object to the specified type by serializing and deserializing it as JSON.
        /// </summary>
        /// <typeparam name="T">The target type.</typeparam>
        /// <param name="value">The object to convert.</param>
        /// <returns>The converted object as type <typeparamref name="T"/>.</returns>
        public static T ConvertType<T>(object value)
        {
            // The round trip through JSON means only members Json.NET serializes are carried over;
            // a null value yields default(T).
            var intValue = JsonConvert.SerializeObject(value);
            return JsonConvert.DeserializeObject<T>(intValue);
        }

        /// <summary>
        /// Formats a decimal hour value as "HH:MM" by reusing the two decimal digits as minutes, so
        /// 7.5 gives "07:50", not "07:30".
        /// </summary>
        public static string FormatTime(double time)
        {
            // Rounding to two places can carry into the hour: 9.999 becomes "10.00" and formats as
            // "10:00".
            string[] timeStr = time.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture).Split('.');
            string hours = timeStr[0];
            int formattedHour = int.Parse(hours);
            // A negative hour is below 10 and gets a leading zero, so -3.25 gives "0-3:25".
            string formattedHours = formattedHour < 10 ? $"0{formattedHour}" : formattedHour.ToString();
            // "0.00" always yields two decimals, so this fallback only guards the split.
            string minutes = timeStr.Length > 1 ? timeStr[1].PadRight(2, '0').Substring(0, 2) : "00";
            return $"{formattedHours}:{minutes}";
        }

        /// <summary>
        /// Inverse of FormatTime: "07:50" becomes 7.5, with minutes read as a decimal fraction;
        /// null gives 0.
        /// </summary>
        public static double ParseTimeString(string? timeString)
        {
            try
            {
                if (timeString != null)
                {
                    // Replace ':' with '.' to prepare for double parsing
                    var parsedTimeString = timeString.Replace(':', '.');

                    // Parse the string to a double
                    double result = double.Parse(parsedTimeString);

                    // Return the result
                    return result;
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception)
            {
                // Any parse failure, including overflow, surfaces as FormatException with the
                // original cause dropped.
                throw new FormatException("The input string was not in a correct format.");
            }

        }

        public static string FormatDate(string date)
        {
            // Throws if the text is not a date; null gives DateTime.MinValue, i.e. "0001-01-01".
            return Convert.ToDateTime(date).ToString("yyyy-MM-dd");
        }


        public static bool CheckNullOrZero(double? value)
        {
            return value == null || value == 0;
        }
    }
}
