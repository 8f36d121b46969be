using System;

namespace MelvoVan.Core.DateAndTimeProvisioning
{
    /// <summary>
    /// Provides access to utc time.
    /// </summary>
    public class DateTimeProvider : IDateTimeProvider
    {
        #region IDateTimeProvider implementation
        /// <summary>
        /// Returns the current datetime in UTC timezone.
        /// </summary>
        public DateTime Now => (DateTime.Now).ToUniversalTime();
        #endregion IDateTimeProvider implementation
    }
}
