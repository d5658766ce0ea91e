using System.Collections.Generic;

namespace Tallalix.Foundation.Globalization.Holiday
{
    /// <summary>
    /// Base of the holiday lists of one country and year.
    /// </summary>
    public abstract class HolidayCalendarFactory
    {
        /// <summary>
        /// The year of the holidays.
        /// </summary>
        public int CurrentYear { get; protected set; }

        /// <summary>
        /// The kind of calendar the list is made for.
        /// </summary>
        public HolidayEventType EventType { get; protected set; }

        /// <summary>
        /// The holidays of the year.
        /// </summary>
        public List<Holiday> Holidays { get; protected set; }

        /// <summary>
        /// Fills the holiday list of CurrentYear for the given kind of calendar.
        /// </summary>
        /// <param name="eventType">The kind of calendar.</param>
        public abstract void Initialize(HolidayEventType eventType);
    }
}
