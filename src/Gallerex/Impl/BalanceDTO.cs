/*
 * Builds one Balance per currency category, in response order. Each category's amounts are split
 * into a free part and a charged part for the current platform.
 */
using System.Collections;
using UnityEngine;
using Gallerex.GALLANO;

namespace Gallerex.Impl
{
	public class BalanceDTO : BaseDTO
	{
		private Gallerex.GALLANO.Balance[] balances;

		public Gallerex.GALLANO.Balance[] Balances
		{
			get
			{
				return balances;
			}
		}

		public BalanceDTO(string json)
		{
			this.deserializedData = (IDictionary)Json.Deserialize(json);
			// On a failed response Balances stays null.
			if(!isOK())
			{
				return;
			}

			IList categories = (IList)this.deserializedData["currency_categories"];
			balances = new Gallerex.GALLANO.Balance[categories.Count];
			int index = -1;
			foreach(IDictionary category in categories)
			{
				index++;
				long categoryID = (long)category["currency_category_id"];
				balances[index] = new Gallerex.GALLANO.Balance();
				foreach(IDictionary currency in (IList)category["currencies"])
				{
					long currencyID = (long)currency["currency_id"];
					long amount     = (long)currency["currency_balance"];
					// Only the charge currency of Settings.TargetPlatform counts. On Android,
					// currencies [{1, 100}, {3, 50}] give free 100 and charge 50; on iPhone the
					// id-3 amount is skipped and charge is not assigned. Unknown ids are ignored.
					switch(currencyID)
					{
					case ENV.CURRENCY_FREE:
						balances[index].free = amount;
						break;
					case ENV.CURRENCY_IPHONE:
						if(Settings.TargetPlatform == RuntimePlatform.IPhonePlayer)
						{
							balances[index].charge = amount;
						}
						break;
					case ENV.CURRENCY_ANDROID:
						if(Settings.TargetPlatform == RuntimePlatform.Android)
						{
							balances[index].charge = amount;
						}
						break;
					}
				}
			}
		}
	}
}
