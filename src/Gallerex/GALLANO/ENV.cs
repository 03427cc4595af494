/*
 * Holds the endpoint hosts, currency ids and URL templates for the currency, auth and app-version
 * API calls. getBaseURL picks one of three hosts from Settings.EnvType, and its result fits the
 * leading {0} slot of each template. BalanceDTO compares each returned currency_id against the
 * currency ids here.
 */
using UnityEngine;

namespace Gallerex.GALLANO {
	public class ENV
	{
		private static string SAND_URL = "http://api.sand.cmn.example";
		private static string BASE_URL = "http://api.trial.cmn.example";
		private static string PROD_URL = "https://api.prod.cmn.example";

		public const int CURRENCY_FREE    = 1;
		public const int CURRENCY_IPHONE  = 2;
		public const int CURRENCY_ANDROID = 3;

		internal const string AUTH_SESSION = "{0}/auth/csessions";
		internal const string AUTH_USERS   = "{0}/auth/cusers?pfid={1}{2}";
		internal const string AUTH_USERS_VALUE = "&pfuids[]=";
		internal const string AUTH_FBAPP_USERS = "{0}/auth/fbappusers?fbappid={1}{2}";
		internal const string AUTH_FBAPP_USERS_VALUE = "&fbappuids[]=";
		internal const string GET_PRODUCT           = "{0}/currency/apps/{1}/currency_products";
		public   const string GET_CURRENCY           = "{0}/currency/apps/{1}/appusers/{2}";
		public   const string GET_MONTHLY_PURCHASE_LIMIT = "{0}/currency/apps/{1}/age_restrictions";
		public 	 const string CREATE_TRANSACTION_URL = "{0}/currency/apps/{1}/appusers/{2}/transactions";
		public 	 const string PURCHASE_URL           = "{0}/currency/apps/{1}/appusers/{2}/transactions/{3}";
		public 	 const string GET_APP_VERSION_URL    = "{0}/app_version/apps/{1}?market_id={2}";

		private ENV()
		{
		}

		/// <summary>
		/// EXPO and PRODUCTION share one host. EnvType is set only in Settings.Initialize, so
		/// before that call it holds its default SAND and the sandbox host is returned. null comes
		/// back only for a value outside the enum, such as a cast integer.
		/// </summary>
		public static string getBaseURL() {
			switch(Settings.EnvType) {
			case ENV_TYPE.SAND:
				return SAND_URL;
			case ENV_TYPE.TRIAL:
				return BASE_URL;
			case ENV_TYPE.EXPO:
			case ENV_TYPE.PRODUCTION:
				return PROD_URL;
			default:
				return null;
			}
		}
	}
}
