/*
 * Process-wide configuration held in static properties. Initialize records the app id, user id,
 * environment and target platform, and derives the store market id from the platform.
 * ENV.getBaseURL reads EnvType, BalanceDTO reads TargetPlatform and ProductDTO filters by
 * MarketID, so Initialize must run before any of them. The enums list the environments, store
 * market numbers, platform ids and transaction states.
 */
using System;
using UnityEngine;

namespace Gallerex.GALLANO {
	public enum ENV_TYPE {
		SAND,
		TRIAL,
		EXPO,
		PRODUCTION
	}

	public enum MARKET_TYPE
	{
		APP_STORE   = 1,	// iOS
		GOOGLE_PLAY = 2	 	// Android
	}

	public enum PlatformID {
		Gallerex  = 1,
		Facebook = 2
	}

	public enum TransactionStatus {
		NONE = 0,
		PURCHASED = 1,
	}

	public class Settings 
	{
		
		public static bool IsNetworkDebug = false;
		public const int version = 0;

		/// <summary>
		/// Lazily created singleton; its constructor only supplies the default log color "red" when
		/// none was set.
		/// </summary>
		private static Settings mInstance;
		private Settings()
		{
			if(DebugLogColor == null)
			{
				DebugLogColor = "red";
			}
		}
		public static Settings Instance
		{
			get
			{
				if (mInstance == null)
				{
					mInstance = new Settings();
				}
				return mInstance;
			}
		}

		public static int AppID {
			get;
			set;
		}
		
		public static string AppUID {
			get;
			set;
		}

		public static int CurrentAppVersion {
			get;
			set;
		}

		public static ENV_TYPE EnvType {
			get;
			private set;
		}

		public static RuntimePlatform TargetPlatform {
			get;
			private set;
		}

		public static long MarketID {
			get;
			private set;
		}

		public static MARKET_TYPE marketType;

		public static bool DebugPurchase {
			get;
			set;
		}

		public static bool ShowDebugLog {
			get;
			set;
		}

		public static string DebugLogColor {
			get;
			set;
		}

		// Time Out 用のパラメータ
		public static float NetworkTimeOut {
			get;
			set;
		}
		
		public static void Initialize(int appID, string appUID, RuntimePlatform targetPlatform, ENV_TYPE env)
		{
			Logger.Log("Gallerex.GALLANO Initialized");
			if(mInstance == null)
			{
				mInstance = new Settings();
			}
			AppID = appID;
			AppUID = appUID;
			EnvType = env;
			TargetPlatform = targetPlatform;
			// Market ids follow MARKET_TYPE: 1 for iOS, 2 for Android. Any other platform leaves
			// MarketID at its previous value, 0 if never set, so ProductDTO then matches only
			// market_id 0.
			if(targetPlatform == RuntimePlatform.IPhonePlayer)
			{
				MarketID = 1;
			}
			else if(targetPlatform == RuntimePlatform.Android)
			{
				MarketID = 2;
			}
		}
	}
}
