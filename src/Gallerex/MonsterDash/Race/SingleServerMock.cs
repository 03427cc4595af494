/*
 * Stands in for the server in single play: each outgoing string is parsed with
 * MonsterDashPacketFactory, and any answer is pushed back through the connector's Recv. Announce
 * and command packets are echoed, except for three announce types that are dropped. Five message
 * types each get a matching announce reply, and broadcast packets get none. Both handlers use the
 * connector, which Dispose clears.
 */
using UnityEngine;
using Gallerex.Sdk.Net;

namespace Gallerex.MonsterDash.Race
{
	/**
	 * gallerexサーバーのモック.
	 * MessagePacketに返信するようAnnouncePacketを発行するのが主目的.
	 */
	public class SingleServerMock : System.IDisposable, ServerMock
	{

		// 接続するコネクタ.
		SingleConnector connector;

		// パケットファクトリ.
		MonsterDashPacketFactory monsterDashPacketFactory = new MonsterDashPacketFactory();


		/**
		 * コンストラクタ.
		 */
		public SingleServerMock ()
		{
			// Every reply in this class goes through the connector taken here.
			connector = SingleConnector.Instance;
		}

		#region IDisposable implementation

		/**
		 * メモリ解放.
		 */
		public virtual void Dispose ()
		{

			connector = null;

		}

		#endregion

		/**
		 * 接続時の処理.
		 */
		public void OnConnected ()
		{

			MessagePacketConnected packet = new MessagePacketConnected();
			string message = monsterDashPacketFactory.Serialize(packet);
			// The connected packet is serialized and handed straight to Recv without passing
			// through Parse.
			connector.Recv(message);

		}

		/// <summary>
		/// The body is empty, so the log line built in OnMessage is discarded.
		/// </summary>
		private void debugLog(string s)
		{
		}

		/**
		 * メッセージ受信したときの処理.
		 * シングルプレイなのでここで返答すべきパケットをコネクタに突っ込んでやる.
		 * @param message 受信したメッセージ.
		 */
		public void OnMessage (string message)
		{

			Gallerex.Sdk.Net.Packet packet = monsterDashPacketFactory.Parse(message);

			debugLog ("[" + GetType ().FullName + "] recv " + packet.PacketKindName + " message [" + message + "]");

			if (packet is AnnouncePacket)
			{

				// DEBUG
				if (packet is AnnouncePacketPlayerEntry 
					|| packet is AnnouncePacketPlayerLeave
					|| packet is AnnouncePacketRaceEntryFix)
				{
					// These three announce types are swallowed; an entry fix is instead produced
					// below from an entry request.
					return;
				}

				connector.Recv(message);
			}
			else if (packet is MessagePacket)
			{

				if (packet is MessagePacketEntryRequest)
				{

					// The entry-fix reply is built with its default constructor, so it carries
					// nothing from the request.
					AnnouncePacketRaceEntryFix ap = new AnnouncePacketRaceEntryFix();
					string str = monsterDashPacketFactory.Serialize(ap);
					connector.Recv(str);

				}
				else if (packet is MessagePacketRaceReady)
				{

					MessagePacketRaceReady mp = (MessagePacketRaceReady)packet;
					// The reply echoes the requesting player's id: playerId 2 in gives an
					// AnnouncePacketRaceReady for player 2.
					AnnouncePacketRaceReady ap = new AnnouncePacketRaceReady(mp.playerId);
					string str = monsterDashPacketFactory.Serialize(ap);
					connector.Recv(str);

				}
				else if (packet is MessagePacketFirstRunner)
				{
					
					MessagePacketFirstRunner mp = (MessagePacketFirstRunner)packet;
					AnnouncePacketFirstRunner ap = new AnnouncePacketFirstRunner(mp.playerId, mp.index, mp.muid);
					string str = monsterDashPacketFactory.Serialize(ap);
					connector.Recv(str);

				}

				else if (packet is MessagePacketNpcFirstRunner)
				{
					
					MessagePacketNpcFirstRunner mp = (MessagePacketNpcFirstRunner)packet;
					AnnouncePacketNpcFirstRunner ap = new AnnouncePacketNpcFirstRunner(mp.playerId, mp.index, mp.muid);
					string str = monsterDashPacketFactory.Serialize(ap);
					connector.Recv(str);
					
				}

				else if (packet is MessagePacketRaceResultEnd)
				{
					MessagePacketRaceResultEnd mp = (MessagePacketRaceResultEnd)packet;
					AnnouncePacketRaceResultEnd ap = new AnnouncePacketRaceResultEnd(mp.playerId);
					string str = monsterDashPacketFactory.Serialize(ap);
					connector.Recv(str);
				}
				else
				{
					// Message types with no branch above, such as NEW_HOST_OK or PARTY_OPEN, land
					// here and get only an error log.
					Debug.LogError("[" + GetType().FullName + "] unknown annouce message [" + message + "]");
				}
			}
			else if (packet is CommandPacket)
			{

				// Command packets go back unchanged, as the original string.
				connector.Recv(message);

			}
			else if (packet is BroadcastPacket)
			{
				
				// 返事は無し
				return;
				

			}

		}

	}

}
