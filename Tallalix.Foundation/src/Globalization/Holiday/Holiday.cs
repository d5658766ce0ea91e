using System;

namespace Tallalix.Foundation.Globalization.Holiday
{
    /// <summary>
    /// One holiday of a year.
    /// </summary>
    public class Holiday
    {
        /// <summary>
        /// Creates a holiday.
        /// </summary>
        /// <param name="isFixed">true for a holiday on a fixed date, false for one computed from Easter.</param>
        /// <param name="date">The date of the holiday.</param>
        /// <param name="name">The name of the holiday.</param>
        public Holiday(bool isFixed, DateTime date, string name)
        {
            this.IsFixed = isFixed;
            this.Date = date;
            this.Name = name;
        }

        /// <summary>
        /// true for a holiday on a fixed date, false for one computed from Easter.
        /// </summary>
        public bool IsFixed { get; private set; }

        /// <summary>
        /// The date of the holiday.
        /// </summary>
        public DateTime Date { get; private set; }

        /// <summary>
        /// The name of the holiday.
        /// </summary>
        public string Name { get; private set; }
    }
}
