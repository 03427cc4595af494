/*
 * Asks the server for version data for the current market, keeps the parsed result in a static
 * field, and reports the update level through checkUpdateSuccessEvent. IsReleased and GetMarketURL
 * read that stored result, so they depend on an earlier successful CheckUpdate.
 */
using Gallerex.Impl;
using Newtonsoft.Json;

namespace Gallerex.GALLANO {
	/// <summary>
	/// アプリのバージョンチェック.
	/// </summary>
	public class Version
	{
		private static AppVersion appVersion;

		/// <summary>
		/// checkUpdateSuccessEvent に 0:アップデート不要 / 1:任意アップデート / 2:強制アップデート を返す.
		/// </summary>
		public static void CheckUpdate()
		{
			GallerexBridge.Instance.Send(GallerexBridge.Url(ENV.GET_APP_VERSION_URL, Settings.MarketID), null, GallerexBridge.Check(false),
				(string text) => {
					appVersion = JsonConvert.DeserializeObject<AppVersion>(text);
					// Must takes priority over latest. With a current version of 5, must 6 and
					// latest 7 give 2; must 4 and latest 7 give 1; a version at or above both
					// gives 0.
					int updateType = Settings.CurrentAppVersion < appVersion.must ? 2 : Settings.CurrentAppVersion < appVersion.latest ? 1 : 0;
					if(GallerexEventManager.checkUpdateSuccessEvent != null) {
						GallerexEventManager.checkUpdateSuccessEvent(updateType);
					}
				},
				(long error) => {
					if(GallerexEventManager.checkUpdateErrorEvent != null) {
						GallerexEventManager.checkUpdateErrorEvent(error);
					}
				});
		}

		/// <summary>
		/// 審査中のバージョンでなければ true.
		/// </summary>
		public static bool IsReleased()
		{
			return appVersion.examination != Settings.CurrentAppVersion;
		}

		public static string GetMarketURL()
		{
			return appVersion.marketURL;
		}

		private Version()
		{
		}
	}
}
