/*
 * Parses a cusers response into PlatformUsers records for the current app only. Each common user's
 * platform links become a pfid-to-pfuid map, and the user is kept only if one of its apps matches
 * Settings.AppID.
 */
using System.Collections;
using System.Collections.Generic;
using Gallerex;
using Gallerex.GALLANO;

namespace Gallerex.Impl
{
	internal class AuthPlatformUsers : BaseDTO
	{
		internal List<Gallerex.GALLANO.PlatformUsers> platformUsers = new List<Gallerex.GALLANO.PlatformUsers>();

		internal AuthPlatformUsers()
		{
		}
		
		internal void Update(string json)
		{
			platformUsers.Clear();
            base.Update(json);
			
			if(!isOK())
			{
				return;
			}
			
			foreach(IDictionary cuData in (IList)this.deserializedData["cusers"])
            {
                Dictionary<long,string> pfuids = new Dictionary<long,string>();
                
                // get pfuids
                foreach(IDictionary row in (IList)cuData["pfs"])
                {
					long pfid = (long)row["pfid"];
					string pfuid = (string)row["pfuid"];
                    // Dictionary.Add throws ArgumentException if one user lists the same pfid
                    // twice.
                    pfuids.Add(pfid, pfuid);
                }
	            
				// get application_user
				foreach(IDictionary appData in (IList)cuData["apps"])
	            {
					// Unboxing with (long) needs a boxed long, and break keeps only the first
					// matching app. Example: AppID 5 and apps [{appid 3}, {appid 5, appuid "u"}]
					// give one record with appuid "u"; a user without appid 5 adds nothing.
					if((long)appData["appid"] == Settings.AppID)
					{
						// detected my application
						string appuid = (string)appData["appuid"];
        	            PlatformUsers platformUser = new PlatformUsers();
						platformUser.cuid = (long) cuData["cuid"];
            	        platformUser.appuid = appuid;
	    	            platformUser.pfuids = pfuids;
            		    platformUsers.Add(platformUser);
						break;
					}
				}
			}
		}
	}
}
