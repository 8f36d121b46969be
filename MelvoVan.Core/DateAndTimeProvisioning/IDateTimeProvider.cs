/*
 * Declares a source of the current date and time, exposed as a DateTime property.
 */
using System;

namespace MelvoVan.Core.DateAndTimeProvisioning
{
    public interface IDateTimeProvider
    {
        DateTime Now { get; }
    }
}
