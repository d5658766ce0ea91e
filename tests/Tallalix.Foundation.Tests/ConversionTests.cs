/*
 * Checks the static conversion helpers against hand-computed values: unit and power factors, byte
 * sizes in both directions, net, gross and tax prices, date texts in fixed formats, timestamped
 * file names and name-plus-address texts. Each test only calls helpers and compares their results,
 * so the tests share no state. The currency part alone sets a culture for its block, because
 * separators and decimal points depend on it.
 */
using System;
using Tallalix.Foundation.Mathematics;
using Tallalix.Foundation.Net;
using Tallalix.Foundation.Utility;
using Xunit;

namespace Tallalix.Foundation.Tests
{
    /// <summary>
    /// Units, prices, date texts and mail addresses.
    /// </summary>
    public class ConversionTests
    {
        [Fact]
        public void MeasureConvertsUnits()
        {
            // The third argument of Assert.Equal on doubles is the number of decimal places
            // compared, so 12 demands agreement to twelve places; for example 10 miles must come
            // out as exactly 16.09344 kilometres to that precision.
            Assert.Equal(Math.PI, Measure.ConvertDegreesToRadians(180), 12);
            Assert.Equal(180, Measure.ConvertRadiansToDegrees(Math.PI), 12);
            Assert.Equal(212, Measure.ConvertCelsiusToFahrenheit(100), 12);
            Assert.Equal(100, Measure.ConvertFahrenheitToCelsius(212), 12);
            Assert.Equal(16.09344, Measure.ConvertMilesToKilometer(10), 12);
            Assert.Equal(10, Measure.ConvertKilometerToMiles(16.09344), 12);
            Assert.Equal(91.44, Measure.ConvertYardToMeter(100), 12);
            Assert.Equal(100, Measure.ConvertMeterToYard(91.44), 12);
            Assert.Equal(91.44, Measure.ConvertFeetToCentimeter(3), 12);
            Assert.Equal(3, Measure.ConvertCentimeterToFeet(91.44), 12);
            Assert.Equal(30.48, Measure.ConvertInchToCentimeter(12), 12);
            Assert.Equal(12, Measure.ConvertCentimeterToInch(30.48), 12);
            Assert.Equal(74.57, Measure.ConvertHPToKW(100), 12);
            Assert.Equal(101.387, Measure.ConvertHPToPS(100), 12);
            Assert.Equal(134.102, Measure.ConvertKWToHP(100), 12);
            Assert.Equal(135.962, Measure.ConvertKWToPS(100), 12);
            Assert.Equal(98.632, Measure.ConvertPSToHP(100), 12);
            Assert.Equal(73.5499, Measure.ConvertPSToKW(100), 12);
        }

        [Fact]
        public void MeasureConvertsBytesPerFormatAndDirection()
        {
            // Each step between byte units is a factor of 1024: 1536 / 1024 gives 1.5 kilobytes,
            // and 1572864 / 1024 / 1024 gives 1.5 megabytes.
            Assert.Equal(1.5, Measure.ConvertBytes(1536L, ByteFormat.Kilobytes));
            Assert.Equal(1.5, Measure.ConvertBytes(1572864L, ByteFormat.Megabytes));
            Assert.Equal(2, Measure.ConvertBytes(2.0 * 1024 * 1024 * 1024, ByteFormat.Gigabyte, 0));
            // ByteFormatToBytes reverses the direction, so 1.5 terabytes multiplies out to 1.5 ×
            // 1024^4 bytes; 1024^8 bytes is exactly one yottabyte.
            Assert.Equal(1.5 * Math.Pow(1024, 4), Measure.ConvertBytes(1.5, ByteFormat.Terabyte, ByteComputeDirection.ByteFormatToBytes));
            Assert.Equal(1, Measure.ConvertBytes(Math.Pow(1024, 8), ByteFormat.Yottabyte, ByteComputeDirection.BytesToByteFormat, 2));
            // The trailing integer is the number of decimal places: 128 / 1024 is 0.125, and the
            // expected 0.12 shows how that midpoint is rounded to two places.
            Assert.Equal(0.12, Measure.ConvertBytes(128, ByteFormat.Kilobytes, 2));
        }

        [Fact]
        public void FinancialComputesPricesAndTaxes()
        {
            Financial financial = Financial.Self;
            // Tax is taken out of the gross price: 117.88 − 117.88 / 1.17 ≈ 17.128, which matches
            // 17.13 to two places; the int and double rate overloads must agree.
            Assert.Equal(17.13, financial.GetSalesTaxFromGrossPrice(117.88, 17), 2);
            Assert.Equal(17.13, financial.GetSalesTaxFromGrossPrice(117.88, 17.0), 2);
            Assert.Equal(100, financial.GetClearPriceFromGrossPrice(119, 19), 10);
            Assert.Equal(100, financial.GetClearPriceFromGrossPrice(119, 19.0), 10);
            Assert.Equal(100m, financial.GetClearPriceFromGrossPrice(119m, 19m));
            Assert.Equal(17, financial.GetSalesTaxForClearPrice(100, 17));
            Assert.Equal(0.12, financial.GetSalesTaxForClearPrice(1.25, 10.0));
            // An hourly price of 90 for 40 minutes gives 90 × 40 / 60 = 60.
            Assert.Equal(60, financial.ComputeSumByPriceOfHour(90, 40));
            Assert.Equal(119, financial.GetGrossPriceFromClearPrice(100.0, 19.0));
            Assert.Equal(11.9m, financial.GetGrossPriceFromClearPrice(10m, 19m));
            // The rate is recovered as (119 − 100) / 100 × 100 = 19; a zero net price makes the
            // decimal division throw instead of returning a value.
            Assert.Equal(19m, Financial.GetSalesTaxRateFromGrossPrice(119m, 100m));
            Assert.Throws<DivideByZeroException>(() => Financial.GetSalesTaxRateFromGrossPrice(119m, 0m));
            // en-US fixes the comma as group separator and the dot as decimal point, so the
            // expected texts do not depend on the machine's culture.
            using (new CultureScope("en-US"))
            {
                Assert.Equal("1,234.50", Financial.FormatCurrencyValue(1234.5m));
                // Extraction keeps the sign and the number and drops the currency symbol; a null
                // text is rejected with ArgumentNullException rather than giving zero.
                Assert.Equal(12.5m, Financial.ExtractCurrencyValue("12.50 €"));
                Assert.Equal(-12.5m, Financial.ExtractCurrencyValue("-12.50 €"));
                Assert.Throws<ArgumentNullException>(() => Financial.ExtractCurrencyValue(null));
            }
        }

        [Fact]
        public void DateTimeHelperParsesEachSupportedFormat()
        {
            // Without a format the text is read as yyyyMMdd; with the two-digit pattern a
            // single-digit day and month such as 1.2.2008 are still accepted.
            Assert.Equal(new DateTime(2008, 2, 20), DateTimeHelper.ParseByFormat("20080220"));
            Assert.Equal(new DateTime(2008, 2, 20), DateTimeHelper.ParseByFormat("20.02.2008", "dd.MM.yyyy"));
            Assert.Equal(new DateTime(2008, 2, 20), DateTimeHelper.ParseByFormat("20/02/2008", "dd/MM/yyyy"));
            Assert.Equal(new DateTime(2008, 2, 20), DateTimeHelper.ParseByFormat("02/20/2008", "MM/dd/yyyy"));
            Assert.Equal(new DateTime(2008, 2, 1), DateTimeHelper.ParseByFormat("1.2.2008", "dd.MM.yyyy"));
            Assert.Equal(new DateTime(2008, 1, 24), DateTimeHelper.ParseFromInt(20080124));
            // A day past the month's end comes back as that month's last day, the 29th in
            // leap-year February 2008, while a non-digit or an empty text yields the default
            // DateTime instead of throwing.
            Assert.Equal(new DateTime(2008, 2, 29), DateTimeHelper.ParseByFormat("20080231"));
            Assert.Equal(new DateTime(), DateTimeHelper.ParseByFormat("2008022x"));
            Assert.Equal(new DateTime(), DateTimeHelper.ParseByFormat(""));

            DateTimeProperties properties = DateTimeHelper.GetPropertiesByFormat("8012024", "ddMMyyyy");
            Assert.Equal(801, properties.Year);
            Assert.Equal(2008, DateTimeHelper.GetPropertiesByDefaultFormat("200802201530").Year);
            // Default is the same value as new DateTime(), 1 January of year 1, which is what the
            // failed parses above return.
            Assert.Equal(new DateTime(1, 1, 1), DateTimeHelper.Default);
        }

        [Fact]
        public void ConverterReadsTimestampsAndPadsNumbers()
        {
            // The first fourteen characters are read as yyyyMMddHHmmss and the rest of the name is
            // ignored; a non-digit among them gives DateTimeHelper.Default.
            Assert.Equal(new DateTime(2024, 3, 15, 14, 30, 5), Converter.ConvertTimestampFileNameToDateTime("20240315143005_log.txt"));
            Assert.Equal(DateTimeHelper.Default, Converter.ConvertTimestampFileNameToDateTime("2026xx05143015"));
            // Pads to two digits only; a number that already has three is returned unchanged.
            Assert.Equal("07", Converter.AddLeadingNil("7"));
            Assert.Equal("123", Converter.AddLeadingNil("123"));
        }

        [Fact]
        public void ConverterSplitsOutlookAddresses()
        {
            // The name is the trimmed text before the separator and the address the text inside
            // it; the default separator is the round bracket, and the second call passes the angle
            // bracket.
            MailContainer mail = Converter.ConvertOutlookMail("Max Mustermann (max@example.com)");
            Assert.Equal("Max Mustermann", mail.Name);
            Assert.Equal("max@example.com", mail.Mail);

            mail = Converter.ConvertOutlookMail("Erika Muster <erika@example.com>", "<");
            Assert.Equal("Erika Muster", mail.Name);
            Assert.Equal("erika@example.com", mail.Mail);

            // A bare address without the separator, and null, both yield an empty name and address
            // rather than an exception or a null field.
            mail = Converter.ConvertOutlookMail("max@example.com");
            Assert.Equal("", mail.Name);
            Assert.Equal("", mail.Mail);

            mail = Converter.ConvertOutlookMail(null);
            Assert.Equal("", mail.Name);
            Assert.Equal("", mail.Mail);
        }
    }
}
