using System;



namespace Tallalix.Foundation.Utility
{
    /// <summary>
    /// The measure is a static class with diffrent methods
    /// interface for converting data.
    /// </summary>
    public static class Measure
    {
        #region Convert Angle From Radians To Degrees

        /// <summary>
        /// Convert value from Degrees to Radians.
        /// </summary>
        /// <param name="degrees">Degrees</param>
        /// <returns>Radians</returns>
        public static double ConvertDegreesToRadians(double degrees)
        {
            // 180 degrees give pi.
            return Math.PI / 180 * degrees;
        }

        /// <summary>
        /// Convert value from Radians to Degrees.
        /// </summary>
        /// <param name="radians">Radians</param>
        /// <returns></returns>
        public static double ConvertRadiansToDegrees(double radians)
        {
            // pi gives 180 degrees.
            return 180 / Math.PI * radians;
        }

        #endregion

        #region Convert Temperature From Celsius To Fahrenheit

        /// <summary>
        /// Convert value from Celsius to Fahrenheit
        /// </summary>
        /// <param name="celsius">Celsius</param>
        /// <returns></returns>
        public static double ConvertCelsiusToFahrenheit(double celsius)
        {
            // 1.8 is 9/5, so 100 gives 212.
            return 1.8d * celsius + 32;
        }

        /// <summary>
        /// Convert value from Fahrenheit to Celsius
        /// </summary>
        /// <param name="fahrenheit">Fahrenheit</param>
        /// <returns></returns>
        public static double ConvertFahrenheitToCelsius(double fahrenheit)
        {
            // The factor is 5/9, so 212 gives 100.
            return 0.5555555555555556d * (fahrenheit - 32);
        }

        #endregion

        #region Convert Distance

        #region DistanceOfTravel (Miles <-> Kilometer)

        /// <summary>
        /// Convert value from Miles to Kilometer
        /// </summary>
        /// <param name="miles">Miles</param>
        /// <returns></returns>
        public static double ConvertMilesToKilometer(double miles)
        {
            // 1.609344 km per mile, so 10 miles give 16.09344 km.
            return miles * 1.609344;
        }

        /// <summary>
        /// Convert value from Kilometer to Miles
        /// </summary>
        /// <param name="kilometer">Kilometer</param>
        /// <returns></returns>
        public static double ConvertKilometerToMiles(double kilometer)
        {
            return kilometer / 1.609344;
        }

        /// <summary>
        /// Convert value from Yard to Meter
        /// </summary>
        /// <param name="yard">Yard</param>
        /// <returns></returns>
        public static double ConvertYardToMeter(double yard)
        {
            // 0.9144 m per yard, so 100 yards give 91.44 m.
            return yard * 0.9144;
        }

        /// <summary>
        /// Convert value from Meter to Yard
        /// </summary>
        /// <param name="meter">Meter</param>
        /// <returns></returns>
        public static double ConvertMeterToYard(double meter)
        {
            return meter / 0.9144;
        }

        /// <summary>
        /// Convert value from Feet to Centimeter
        /// </summary>
        /// <param name="feet">Feet</param>
        /// <returns></returns>
        public static double ConvertFeetToCentimeter(double feet)
        {
            // 30.48 cm per foot, so 3 feet give 91.44 cm.
            return feet * 30.48;
        }

        /// <summary>
        /// Convert value from Centimeter to Feet
        /// </summary>
        /// <param name="centimeter">Centimeter</param>
        /// <returns></returns>
        public static double ConvertCentimeterToFeet(double centimeter)
        {
            return centimeter / 30.48;
        }

        /// <summary>
        /// Convert value from Inch to Centimeter
        /// </summary>
        /// <param name="inch">Inch</param>
        /// <returns></returns>
        public static double ConvertInchToCentimeter(double inch)
        {
            // 2.54 cm per inch, so 12 inches give 30.48 cm.
            return inch * 2.54;
        }

        /// <summary>
        /// Convert value from Centimeter to Inch
        /// </summary>
        /// <param name="centimeter">Centimeter</param>
        /// <returns></returns>
        public static double ConvertCentimeterToInch(double centimeter)
        {
            return centimeter / 2.54;
        }

        #endregion

        #endregion

        #region Power

        /// <summary>
        /// Convert horsepower to kw.
        /// </summary>
        /// <param name="value">Horsepower value</param>
        /// <returns></returns>
        public static double ConvertHPToKW(double value)
        {
            // The power factors are rounded constants, not exact reciprocals of each other. 100 hp
            // to kW and back gives 99.99986, not 100.
            return value * 0.7457;
        }

        /// <summary>
        /// Convert horsepower to ps.
        /// </summary>
        /// <param name="value">Horsepower value</param>
        /// <returns></returns>
        public static double ConvertHPToPS(double value)
        {
            return value * 1.01387;
        }

        /// <summary>
        /// Convert kilowatt to hp.
        /// </summary>
        /// <param name="value">Kilowatt value</param>
        /// <returns></returns>
        public static double ConvertKWToHP(double value)
        {
            // Roughly 1 / 0.7457.
            return value * 1.34102;
        }

        /// <summary>
        /// Convert kilowatt to ps.
        /// </summary>
        /// <param name="value">Kilowatt value</param>
        /// <returns></returns>
        public static double ConvertKWToPS(double value)
        {
            // Roughly 1 / 0.735499.
            return value * 1.35962;
        }

        /// <summary>
        /// Convert ps to hp.
        /// </summary>
        /// <param name="value">Pferde value</param>
        /// <returns></returns>
        public static double ConvertPSToHP(double value)
        {
            // Roughly 1 / 1.01387.
            return value * 0.98632;
        }

        /// <summary>
        /// Convert ps to kw.
        /// </summary>
        /// <param name="value">Pferde value</param>
        /// <returns></returns>
        public static double ConvertPSToKW(double value)
        {
            return value * 0.735499;
        }

        #endregion

        #region Convert Bytes

        /// <summary>
        /// Rechne eine übergebene Byte-Zahl in das angegebene Format um (1024 Bytes = 1KB), gerundet auf zwei Stellen.
        /// </summary>
        public static double ConvertBytes(long bytes, ByteFormat format)
        {
            // Example: 1,536 bytes to Kilobytes gives 1.5. Values above 2^53 lose precision in the
            // conversion to double.
            return ConvertBytes(Convert.ToDouble(bytes), format, ByteComputeDirection.BytesToByteFormat, 2);
        }

        /// <summary>
        /// Convert bytes to the given format parameter and round the result value with the defined digit round format.
        /// </summary>
        /// <param name="bytes">Bytes</param>
        /// <param name="format">Byte Format</param>
        /// <param name="roundDigits">Round digit format</param>
        /// <returns></returns>
        public static double ConvertBytes(double bytes, ByteFormat format, int roundDigits)
        {
            return ConvertBytes(bytes, format, ByteComputeDirection.BytesToByteFormat, roundDigits);
        }

        /// <summary>
        /// Convert bytes to the given format parameter and round the result value (default is two digits).
        /// </summary>
        /// <param name="bytes">Bytes</param>
        /// <param name="format">Byte Format</param>
        /// <param name="direction">Convert direction</param>
        /// <returns></returns>
        public static double ConvertBytes(double bytes, ByteFormat format, ByteComputeDirection direction)
        {
            return ConvertBytes(bytes, format, direction, 2);
        }

        /// <summary>
        /// Convert bytes to the given format parameter and round the result value with the defined digit round format.
        /// </summary>
        /// <param name="bytes">Bytes</param>
        /// <param name="format">Byte Format</param>
        /// <param name="direction">Convert direction</param>
        /// <param name="roundDigits">Round digit format</param>
        /// <returns></returns>
        public static double ConvertBytes(double bytes, ByteFormat format, ByteComputeDirection direction, int roundDigits)
        {
            // Rounding uses Math.Round with its default of midpoint to even, so 0.125 at two
            // digits gives 0.12. roundDigits outside 0 to 15 throws ArgumentOutOfRangeException.
            double result = 0.0;
            // A format not matched below leaves divisor at 0. Dividing then gives Infinity, or NaN
            // for 0 bytes, and multiplying gives 0.
            double divisor = 0;

            // Create divisor table (from byte up to yottabyte)
            switch (format)
            {
                case ByteFormat.Kilobytes:
                    divisor = 1024;
                    break;
                case ByteFormat.Megabytes:
                    // 1,572,864 bytes to Megabytes gives 1.5.
                    divisor = 1024 * 1024;
                    break;
                case ByteFormat.Gigabyte:
                    // 2^30 still fits in int. From Terabyte on, the leading (double) cast keeps
                    // the product from overflowing int.
                    divisor = 1024 * 1024 * 1024;
                    break;
                case ByteFormat.Terabyte:
                    divisor = (double)1024 * 1024 * 1024 * 1024;
                    break;
                case ByteFormat.Petabyte:
                    divisor = (double)1024 * 1024 * 1024 * 1024 * 1024;
                    break;
                case ByteFormat.Exabyte:
                    divisor = (double)1024 * 1024 * 1024 * 1024 * 1024 * 1024;
                    break;
                case ByteFormat.Zettabyte:
                    divisor = (double)1024 * 1024 * 1024 * 1024 * 1024 * 1024 * 1024;
                    break;
                case ByteFormat.Yottabyte:
                    divisor = (double)1024 * 1024 * 1024 * 1024 * 1024 * 1024 * 1024 * 1024;
                    break;
            }

            // Convert direction
            switch (direction)
            {
                case ByteComputeDirection.BytesToByteFormat:
                    result = bytes / divisor;
                    break;
                case ByteComputeDirection.ByteFormatToBytes:
                    result = bytes * divisor;
                    break;
            }

            // Round and return result
            return Math.Round(result, roundDigits);
        }
        #endregion
    }
}
