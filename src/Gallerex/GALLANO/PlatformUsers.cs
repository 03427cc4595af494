/*
 * Value structs that the Impl DTO classes fill from parsed API responses: linked users per
 * platform, age-based purchase limits, social-app user links and store products.
 */
using System.Collections.Generic;

namespace Gallerex.GALLANO
{
	public struct PlatformUsers
	{
		public long cuid;
		/// <summary>
		/// Keyed by pfid, one pfuid per platform id, as built by AuthPlatformUsers.
		/// </summary>
		public Dictionary<long,string> pfuids;
		public string appuid;
	}

	public struct PurchaseLimit
	{
		public long Age;
		public long Limit;
	}

	public struct FBUsers
	{
		public string pfuid;
		public string fbappuid;
	}

	public struct Product
	{
		public long Serial;
		public string ProductID;
		public string Name;
		public long Price;
		public long Free;
		public long Amount;
	}
}
