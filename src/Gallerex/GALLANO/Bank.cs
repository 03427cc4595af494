/*
 * Keeps a running total of this month's purchases in PlayerPrefs. The key joins the app ID, the
 * user ID and the current year and month, so the total starts again from zero each month and is
 * kept separately for each user.
 */
using System;
using UnityEngine;

namespace Gallerex.GALLANO {
	/// <summary>
	/// 当月の課金額 (端末に記録).
	/// </summary>
	public class Bank
	{
		private const string MONTHLY_PURCHASE_KEY = "Gallerex.GALLANO.MonthlyPurchase.";

		public static int ReadMonthlyPurchase()
		{
			return PlayerPrefs.GetInt(MonthlyPurchaseKey(), 0);
		}

		internal static void AddMonthlyPurchase(long price)
		{
			PlayerPrefs.SetInt(MonthlyPurchaseKey(), ReadMonthlyPurchase() + (int)price);
		}

		private static string MonthlyPurchaseKey()
		{
			return MONTHLY_PURCHASE_KEY + Settings.AppID + "." + Settings.AppUID + "." + DateTime.Now.ToString("yyyyMM");
		}

		private Bank()
		{
		}
	}
}
