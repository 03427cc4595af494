/*
 * Requests the asset bundle list: Request builds a URL by appending assetbundle and cmd=list to
 * ApiClientConfig.server, sends it, and results are then read through BaseApiClient's accessors.
 */
using Gallerex.Sdk.NguiEx;

using Newtonsoft.Json;
using Gallerex.Sdk.Accessor;

namespace Assets.Script.ApiClient
{
	public class AssetBundleApiClient : BaseApiClient<Gallerex.MonsterDash.Packet.AssetBundlePacket>
		{
		private const string API_NAME = "assetbundle";
		private const string CMD_NAME = "list";
		
		private string createURL() {
			return createURL ( null );
		}
		
		private string createURL(string strPlayerId) {
			string url = ApiClientConfig.server + API_NAME ;
			url += "?" + PARAM_CMD + "=" + CMD_NAME ;
			return url;
		}

		public void Request()
		{
			string url = createURL ();
			this.monsterDashApiClient = new MonsterDashApiClient<Gallerex.MonsterDash.Packet.AssetBundlePacket> ( url );
			// Passing null sends the request with no form fields.
			this.monsterDashApiClient.ApiRequest (null);
		}
	}
}
