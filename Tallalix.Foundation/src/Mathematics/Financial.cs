using System;

namespace Tallalix.Foundation.Mathematics
{

    /// <summary>
    /// Class for accouting purposes.
    /// </summary>
    public class Financial
    {
        /// <summary>
        /// Static object to access.
        /// </summary>
        public static Financial Self = new Financial();

        #region Constructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        public Financial()
        {
        }
        #endregion Constructor

        #region Methods

        /// <summary>
        /// ::Explizit::Get the price from customer input.
        /// </summary>
        /// <param name="value">From customer input.</param>
        /// <returns>Clean currency value.</returns>
        [Obsolete]
        public double ExtractPrice(string value)
        {
            return Convert.ToDouble(ExtractCurrencyValue(value));
        }
       
       /// <summary>
       /// Method convert double price to string.
       /// </summary>
       /// <param name="price">The price as double.</param>
       /// <returns>The price as string.</returns>
      [Obsolete]
       public string ConvertPrice(double price)
        {
            return FormatCurrencyValue(Convert.ToDecimal(price));
        }
       
       /// <summary>
        /// Method convert double price to string in the format XXXXX,YY or -XXXXX,YY
        /// </summary>
        /// <param name="price">The price as double.</param>
        /// <returns>The price as format string.</returns>
      [Obsolete]
        public string FormatCurrencyString(double price)
        {
            return FormatCurrencyValue(Convert.ToDecimal(price));
        }

        /// <summary>
        /// Method calculates the sales tax rate from the gross and the clear price.
        /// </summary>
        /// <param name="grossPrice">Price with tax.</param>
        /// <param name="clearPrice">Price without tax.</param>
        /// <returns>Sales Tax Rate in Percent.</returns>
        [Obsolete]
        public double GetSalesTaxRateFromGrossPrice(double grossPrice, double clearPrice)
        {
            return Convert.ToDouble(GetSalesTaxRateFromGrossPrice(Convert.ToDecimal(grossPrice), Convert.ToDecimal(clearPrice)));
        }
       
       /// <summary>
        /// Method computes the tax of a gross price by given tax percentage rate.
        /// Example: soldprice = 117.88 EUR.
        /// Calculation: 117.88 (sold price) - [117.88 (sold price) / (17 (%) / 100 + 1)] = 17.13.
        /// </summary>
        /// <param name="soldprice">Sold Price in Price.</param>
        /// <param name="taxRate">Tax Rate in Percent (Percantage points)</param>
        /// <returns>The PercentValue with given Tax rate.</returns>
        public double GetSalesTaxFromGrossPrice(double soldprice, int taxRate)
        {
            // The int rate is converted before dividing, so a rate of 17 gives 0.17 and not
            // integer 0. For 117.88 the result is 117.88 - 100.75, which is 17.13.
            return soldprice - (soldprice/((Convert.ToDouble(taxRate)/100.0) + 1));
        }

        /// <summary>
        /// Method computes the tax of a gross price by given tax percentage rate.
        /// Example: soldprice = 117.88 EUR.
        /// Calculation: 117.88 (sold price) - [117.88 (sold price) / (17 (%) / 100 + 1)] = 17.13.
        /// </summary>
        /// <param name="soldprice">Sold Price in Price.</param>
        /// <param name="taxRate">Tax Rate in Percent (Percantage points)</param>
        /// <returns>The PercentValue with given Tax rate.</returns>
        public double GetSalesTaxFromGrossPrice(double soldprice, double taxRate)
        {
            return soldprice - (soldprice/((taxRate/100.0) + 1));
        }
       
       /// <summary>
        /// Method gets the clear price (price without tax) out from a given gross price and tax rate.
        /// Example: soldprice = 117.88 EUR.
        /// Calculation: 117.88 (sold price) / (17 (%) / 100 + 1) = 100.75.
        /// </summary>
        /// <param name="soldprice">Sold Price in Price.</param>
        /// <param name="taxRate">Tax Rate in Percant.</param>
        /// <returns>The clear price.</returns>
        public double GetClearPriceFromGrossPrice(double soldprice, int taxRate)
        {
            // Gross 119 at a rate of 19 gives 119 / 1.19, which is 100.
            return soldprice/((Convert.ToDouble(taxRate)/100.0) + 1);
        }
        
        /// <summary>
        /// Method gets the clear price (price without tax) out from a given gross price and tax rate.
        /// Example: soldprice = 117.88 EUR.
        /// Calculation: 117.88 (sold price) / (17 (%) / 100 + 1) = 100.75.
        /// </summary>
        /// <param name="soldprice">Sold Price in Price.</param>
        /// <param name="taxRate">Tax Rate in Percant.</param>
        /// <returns>The clear price.</returns>
        public double GetClearPriceFromGrossPrice(double soldprice, double taxRate)
        {
            return soldprice/((taxRate/100.0) + 1);
        }
       
       /// <summary>
        /// Calculates the sales tax from clear price and tax rate, rounded to two digits.
        /// Example: 100.00 (clear price) * (17 (%) / 100) = 17.00
        /// </summary>
        /// <param name="clearPrice">Clear Price.</param>
        /// <param name="taxRate">Tax Rate in Percent.</param>
        /// <returns>The sales tax.</returns>
        public double GetSalesTaxForClearPrice(double clearPrice, int taxRate)
        {
            // The result is rounded to cents. Math.Round uses banker's rounding by default, so
            // 0.125 becomes 0.12.
            return Math.Round(clearPrice*((Convert.ToDouble(taxRate)/100.0)), 2);
        }
        
        /// <summary>
        /// Calculates the sales tax from clear price and tax rate, rounded to two digits.
        /// Example: 100.00 (clear price) * (17 (%) / 100) = 17.00
        /// </summary>
        /// <param name="clearPrice">Clear Price.</param>
        /// <param name="taxRate">Tax Rate in Percent.</param>
        /// <returns>The sales tax.</returns>
        public double GetSalesTaxForClearPrice(double clearPrice, double taxRate)
        {
            return Math.Round(clearPrice*((taxRate/100.0)), 2);
        }

        /// <summary>
        /// Method compute the forwarding cost by minutes and fee per hour.
        /// </summary>
        /// <param name="timeInMinutes">Time for calculation.</param>
        /// <param name="tarif">Fee per hour.</param>
        /// <returns>Value for sum.</returns>
        public double ComputeSumByPriceOfHour(int timeInMinutes, double tarif)
        {
            // For example, 90 minutes at 40 per hour gives 1.5 * 40, which is 60. The result is
            // not rounded.
            return (Convert.ToDouble(timeInMinutes)/60.0)*tarif;
        }

       /// <summary>
       /// Method calculates the gross price from the as parameter transmitted clear price.
       /// </summary>
       /// <param name="clearPrice">The price without tax.</param>
       /// <param name="taxRate">The Taxrate in percent.</param>
       /// <returns>The gross price.</returns>
      public double GetGrossPriceFromClearPrice(double clearPrice, double taxRate)
        {
            // The tax is rounded to cents before it is added, and the sum is rounded again, so the
            // gross price always equals the clear price plus the rounded tax. For example, 100 at
            // a rate of 19 gives 119.00.
            return Math.Round((clearPrice) + Math.Round(clearPrice * ((taxRate) / 100.0), 2, MidpointRounding.ToEven), 2, MidpointRounding.ToEven);
        }

       /// <summary>
       /// Method calculates the gross price from the as parameter transmitted clear price.
       /// </summary>
       /// <param name="clearPrice">The price without tax.</param>
       /// <param name="taxRate">The Taxrate in percent.</param>
       /// <returns>The gross price.</returns>
      public decimal GetGrossPriceFromClearPrice(decimal clearPrice, decimal taxRate)
      {
         // Both values are decimal, so taxRate / 100 keeps its fraction; 19 becomes 0.19.
         return Math.Round((clearPrice) + Math.Round(clearPrice * ((taxRate) / 100), 2, MidpointRounding.ToEven), 2, MidpointRounding.ToEven);
      }

      /// <summary>
      /// Method computes the clear price (price without VAT/Tax) out of the gross price and a discounted tax rate.
      /// </summary>
      /// <param name="soldprice">The price of the object with tax rate.</param>
      /// <param name="taxRate">The tax rate in percent (Prozent).</param>
      /// <returns>The clear price.</returns>
      public decimal GetClearPriceFromGrossPrice(decimal soldprice, decimal taxRate)
      {
         // The divisor is 1 + taxRate/100. For example, 119 at a rate of 19 gives 100.
         return (soldprice / (1 + taxRate / 100));
      }
             
       /// <summary>
        /// ::Explizit::Get the price from customer input.
        /// </summary>
        /// <param name="value">From customer input.</param>
        /// <returns>Clean currency value.</returns>
        public static decimal ExtractCurrencyValue(string value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            if (value.Substring(0, 1) == "-")
            {
                value = "-" + value.Substring(1, value.Length-2);
            }
            else
            {
                value = value.Substring(0, value.Length-2);
            }

            return Convert.ToDecimal(value);
        }

        /// <summary>
        /// Method convert decimal price to string.
        /// </summary>
        /// <param name="price">The price as decimal.</param>
        /// <returns>The price as string.</returns>
        public static string FormatCurrencyValue(decimal price)
        {
            // The "n" format uses the current culture for group and decimal separators, with two
            // decimals by default.
            return string.Format("{0:n}", price);
        }

        /// <summary>
        /// Method calculates the sales tax rate from the gross and the clear price.
        /// </summary>
        /// <param name="grossPrice">Price with tax.</param>
        /// <param name="clearPrice">Price without tax.</param>
        /// <returns>Sales Tax Rate in Percent.</returns>
        public static decimal GetSalesTaxRateFromGrossPrice(decimal grossPrice, decimal clearPrice)
        {
            // A clear price of zero makes the divisor zero and throws DivideByZeroException. For
            // example, gross 119 and clear 100 give 19 / 1, which is 19.
            return (grossPrice - clearPrice) / (clearPrice/100);
        }
      #endregion Methods
   }

}
