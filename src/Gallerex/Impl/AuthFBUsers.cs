/*
 * Parses an fbusers response into FBUsers pairs, each linking a platform user id to a social-app
 * user id.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Gallerex;
using Gallerex.GALLANO;

namespace Gallerex.Impl
{
	internal class AuthFBUsers : BaseDTO
	{
		internal List<Gallerex.GALLANO.FBUsers> pfuids = new List<Gallerex.GALLANO.FBUsers>();

		internal AuthFBUsers()
		{
		}
		
		/// <summary>
		/// The list is cleared on every call, so a failed response leaves it empty instead of
		/// keeping the previous result; entries keep response order.
		/// </summary>
		internal void Update(string json)
		{
			base.Update(json);
			this.pfuids.Clear();
			if(!isOK())
			{
				return;
			}
			
			foreach(IDictionary fbuser in (IList)this.deserializedData["fbusers"])
			{
                FBUsers fbusers = new FBUsers();
                fbusers.pfuid     = (string)fbuser["pfuid"];
                fbusers.fbappuid  = (string)fbuser["fbappuid"];
                pfuids.Add(fbusers);
			}
		}
	}
}
