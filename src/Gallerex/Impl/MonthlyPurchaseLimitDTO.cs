/*
 * Parses an age_restrictions response into PurchaseLimit entries, in response order, each pairing
 * an upper age with a purchase limit.
 */
using System.Collections;
using System.Collections.Generic;

namespace Gallerex.Impl
{
  	public class MonthlyPurchaseLimitDTO : BaseDTO
	{
		private List<Gallerex.GALLANO.PurchaseLimit> limitList = new List<Gallerex.GALLANO.PurchaseLimit>();

		public MonthlyPurchaseLimitDTO()
		{
		}
		
		public void Update(string json)
		{
			limitList.Clear();
			base.Update(json); 
			if(!isOK())
			{
				return;
			}

			Gallerex.GALLANO.PurchaseLimit limit;
			foreach(IDictionary customer in (IList)this.deserializedData["age_restrictions"])
			{
				limit = new Gallerex.GALLANO.PurchaseLimit();
				limit.Age   = (long)customer["age_until"];
				limit.Limit = (long)customer["purchase_limit"];
				limitList.Add(limit);
			}
		}
		
		/// <summary>
		/// Returns the same list instance each time; the next Update clears and refills it, so a
		/// caller keeping the reference sees the change.
		/// </summary>
		public List<Gallerex.GALLANO.PurchaseLimit> GetLimitList()
		{
			return limitList;
		}
	}
}
