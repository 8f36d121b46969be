/*
 * Translates an ExceptionError by using its enum name as the localization key. A null localization
 * manager throws before any lookup.
 */
using MelvoVan.Core.Localization;
using System;

namespace MelvoVan.Core.Diagnostics
{
	public static class UserExceptionExtensionMethods
	{
		public static string TranslateUsing(this ExceptionError error, ILocalizationManager localizationManager)
		{
			if (localizationManager == null)
				throw new ArgumentNullException(nameof(localizationManager), "Localization manager must not be NULL.");
			var result = localizationManager.GetLocalizedString(error.ToString());
            return result;
		}
	}
}
