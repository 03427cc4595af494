/*
 * Builds the list of friend-request rows from a list of player snapshots. Each row gets a
 * reference back to this manager so it can set the shared busy flag while its request is running.
 * The camera is turned off at Start and turned on again by Initialize. IsFriendRequestBusy lets
 * other code read that flag.
 */
using System.Collections.Generic;
using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Packet;
using UnityEngine;

namespace Gallerex.MonsterDash.Common
{
	public class FriendRequestUIManager : MonoBehaviour
	{
		#region "Field"
		
		[SerializeField] private GameObject partsFriendRequestObject;
		
		[SerializeField] private GameObject friendRequestParentObject;

		[SerializeField] private UIGrid friendRequestListGrid;
		
		[SerializeField] private GameObject cameraObject;
		
		#endregion
		
		#region Member		
		private bool isFriendRequestBusy;

		private List<FriendRequest> friendRequestList;
		#endregion

		#region Property

		#region Property List
		public bool IsFriendRequestBusy
		{
			get { return isFriendRequestBusy; }
		}
		#endregion
		
		#endregion
		
		#region "Method"
		
		/// <summary>
		/// Start メソッド.
		/// </summary>
		void Start()
		{
			// The camera stays off until Initialize fills the list.
			cameraObject.SetActive(false);
		}
		
		/// <summary>
		/// Update メソッド.
		/// </summary>
		void Update()
		{
		}
		
		/// <summary>
		/// Initialize.
		/// </summary>
		/// <param name="playerSnapshotPacket">playerSnapshotPacket.</param>
		public void Initialize(List<PlayerSnapshotPacket> playerSnapshotPacket)
		{
			cameraObject.SetActive(true);
			// Used to name the rows: the first is "FriendRequest0", and the eleventh is
			// "FriendRequest10" because D1 sets only a minimum of one digit.
			int childIndex = 0;
			
			//初期化
			friendRequestList = new List<FriendRequest>();
			
			foreach(PlayerSnapshotPacket playerSnapshot in playerSnapshotPacket)
			{
				GameObject instantiateObject = NGUITools.AddChild(friendRequestParentObject, partsFriendRequestObject);
				instantiateObject.transform.localPosition.Set(0.0f,0.0f,0.0f);

				instantiateObject.name = string.Format("FriendRequest{0:D1}",childIndex++);
				FriendRequest unit = instantiateObject.GetComponent<FriendRequest>();
				// Passes this manager so the row can call SetFriendRequestBusy.
				unit.Initialize(playerSnapshot, this);
				this.friendRequestList.Add(unit);
			}

			// Forces the grid to lay out the newly added rows right away.
			this.friendRequestListGrid.repositionNow = true;
			this.friendRequestListGrid.Reposition();
			// Starts with no request running, whatever the flag held before.
			isFriendRequestBusy = false;
		}
		
		/// <summary>
		/// Ons the tap friend icon.
		/// </summary>
		/// <param name="friendRequest">friendRequest</param>
		public void OnTapFriendIcon(FriendRequest friendRequest)
		{
		}

		/// <summary>
		/// FadeOut終了検知
		/// </summary>
		public void OnFinishedFadeOut()
		{
			// When a fade-out reported here finishes, the screen fades back in over 0.5 seconds.
			Singleton<CommonUIManager>.Instance.FadeUI.FadeIn(0.5f);
		}

		/// <summary>
		/// Sets the friend request busy.
		/// </summary>
		/// <param name="flag">If set to <c>true</c> flag.</param>
		public void SetFriendRequestBusy(bool flag)
		{
			isFriendRequestBusy = flag;
		}
		
		#endregion
	}
}
