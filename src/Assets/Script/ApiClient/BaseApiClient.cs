/*
 * Base for the per-endpoint clients: a subclass's Request creates monsterDashApiClient, which
 * every accessor here then polls, so Request must come first. Each result accessor runs ApiPacket
 * afresh, which pulls the latest packet from the client and, for maintenance or serious error
 * responses, records them in GlobalParameter and loads the Error scene.
 */
using Gallerex.MonsterDash.Common;
using Gallerex.Sdk.Accessor ;
using Gallerex.Sdk.Api;
using Gallerex.Sdk.NguiEx;

namespace Assets.Script.ApiClient
{
	public class BaseApiClient<T> where T : ApiPacket , new()
	{
		protected const string PARAM_CMD = "cmd";
		protected const string PARAM_PACKET = "packet";
		
		protected MonsterDashApiClient<T> monsterDashApiClient;

		public ApiClient<T>.Status GetStatus()
		{
			return monsterDashApiClient.status;
		}

		private ApiPacket ApiPacket()
		{
			ApiPacket apiPacket = monsterDashApiClient.Update();
			if (apiPacket != null)
			{
				GlobalParameter globalParameter = Singleton<GlobalParameter>.Instance;
				// Any received packet first clears both global slots, so maintenance or error
				// state from an earlier response is dropped.
				globalParameter.MaintenancePacket = null ;
				globalParameter.ErrorPacket = null ;
				if ( apiPacket is Gallerex.Sdk.Api.MaintenancePacket)
				{
					globalParameter.MaintenancePacket = apiPacket as Gallerex.Sdk.Api.MaintenancePacket ;
					UnityEngine.Application.LoadLevel( "Error" ); 
					return apiPacket;
				}
				else if ( apiPacket is Gallerex.Sdk.Api.ErrorPacket )
				{
					Gallerex.Sdk.Api.ErrorPacket errorPacket = apiPacket as Gallerex.Sdk.Api.ErrorPacket;
					// Error packets with errorLevel below 1 skip the Error scene and are returned
					// to the caller like any other packet.
					if( errorPacket.errorLevel >= 1 )
					{
						globalParameter.ErrorPacket = errorPacket ;
						UnityEngine.Application.LoadLevel( "Error" ); 
						return apiPacket;
					}
				}
			}
			return apiPacket;
		}

		public T GetResult()
		{
			return ApiPacket() as T;
		}

		public bool CheckUpdateComplete()
		{
			return monsterDashApiClient.CheckCompleteUpdate();
		}
		
		public bool CheckMaintenance()
		{
			return ApiPacket () is Gallerex.Sdk.Api.MaintenancePacket;
		}
		
		public Gallerex.Sdk.Api.MaintenancePacket MaintenancePacket
		{
			get {
				return ApiPacket () as Gallerex.Sdk.Api.MaintenancePacket;
			}
		}
		
		public bool CheckError()
		{
			return ApiPacket () is Gallerex.Sdk.Api.ErrorPacket;
		}
		
		public Gallerex.Sdk.Api.ErrorPacket ErrorPacket
		{
			get {
				return ApiPacket () as Gallerex.Sdk.Api.ErrorPacket;
			}
		}
	}
}
