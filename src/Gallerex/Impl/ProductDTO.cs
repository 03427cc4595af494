/*
 * Builds the product list for the current store from a currency_products response. It emits one
 * Product for each market entry whose market_id equals Settings.MarketID.
 */
using System.Collections;
using System.Collections.Generic;

namespace Gallerex.Impl
{
	public class ProductDTO : BaseDTO
	{
		internal List<Gallerex.GALLANO.Product> ProductList = new List<Gallerex.GALLANO.Product>();

		internal ProductDTO()
		{
		}
		
		internal void Update(string json)
		{
			base.Update(json); 
			this.ProductList.Clear();
			if(!isOK())
			{
				return; 
			}

			Gallerex.GALLANO.Product product;
			foreach(IDictionary customer in (IList)this.deserializedData["currency_products"])
			{
                long productSerial = (long)customer["currency_product_id"];
				foreach(IDictionary row in (IList)customer["markets"])
				{
					if(Gallerex.GALLANO.Settings.MarketID == (long)row["market_id"]){
						product = new Gallerex.GALLANO.Product();
						product.Serial    = productSerial;
						product.ProductID = (string)row["market_product_id"];
						// Details are read by position: the first entry's currency_amount becomes
						// Free and the second's becomes Amount. Example: MarketID 2 and product 7
						// with a market-2 entry "p" and details [0, 120] give Serial 7, ProductID
						// "p", Free 0, Amount 120.
						product.Free      = (long)((IDictionary)((IList)row["currency_product_details"])[0])["currency_amount"];
						product.Amount    = (long)((IDictionary)((IList)row["currency_product_details"])[1])["currency_amount"];
						ProductList.Add(product);
					}
				}
			}
		}
	}
} 
