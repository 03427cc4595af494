/*
 * Turns a raw JSON string into a concrete packet object, and turns a packet back into JSON. Parse
 * reads an envelope whose kind field picks announce, command or message, and whose body field
 * holds a second JSON document. The body's type field is matched against each class's PACKET_NAME
 * constant to pick the class that Json.NET then fills from the same body. Because selection goes
 * by kind first, one type string can name different classes under different kinds. Unmatched kinds
 * or types yield null.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Gallerex.Sdk.Net;
using Gallerex.MonsterDash.Packet;
using Gallerex.ZPrefab.Script;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace Gallerex.MonsterDash.Race
{
	public class MonsterDashPacketFactory : IPacketFactory
	{

		/// <summary>
		/// Parse the specified message.
		/// </summary>
		/// <returns>The parsed Packetclass instance</returns>
		/// <param name="message">Message.</param>
		public Gallerex.Sdk.Net.Packet Parse(string message)
		{

			// The envelope is read as RawPacket, and the body is taken as a string, so its JSON is
			// parsed separately below.
			var json = JsonConvert.DeserializeObject<RawPacket>(message);
			// kindを取得しつつbodyを取得.
			string kind = json.kind;
			// For example, an envelope with the message kind name and body {type: RACE_READY,
			// playerId: 3} ends as a MessagePacketRaceReady whose playerId is 3.
			string body = json.body;

			Dictionary<string,object> bodyJson = JsonConvert.DeserializeObject(body) as Dictionary<string,object>;

			// Object to String
			JObject ser = (JObject)JsonConvert.DeserializeObject(body);
			// The cast above requires the body to be a JSON object; a body without a type field
			// leaves sertoken null, and the ToString call below then throws.
			JToken sertoken  = ser["type"];

			// ToString on a string token gives the bare text without quotes, which is what the
			// case labels compare against.
			string type = sertoken.ToString ();

			// Packetクラスを取得してやる必要がある.
			Gallerex.Sdk.Net.Packet packet = null;
			// getPacketKindName gives the expected kind text for each enum value. The comparison
			// is exact and case-sensitive, so a kind that matches none of the three leaves packet
			// null.
			if (kind == Gallerex.Sdk.Net.Packet.getPacketKindName(Gallerex.Sdk.Net.Packet.PacketKind.ANNOUNCE))
			{
					// Each case label is a const PACKET_NAME, as a switch requires; two classes
					// with the same name in one switch would not compile.
					switch (type)
					{
						// SingleServerMock sends this class in reply to a first-runner message,
						// copying playerId, index and muid.
						case AnnouncePacketFirstRunner.PACKET_NAME:
							// Json.NET builds the chosen class from the same body, setting public
							// fields and settable properties whose names match the JSON keys.
							packet = JsonConvert.DeserializeObject<AnnouncePacketFirstRunner>(body);
							break;
						case AnnouncePacketMonsterJump.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<AnnouncePacketMonsterJump>(body);
							break;
						case AnnouncePacketMonsterStatus.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<AnnouncePacketMonsterStatus>(body);
							break;
						case AnnouncePacketMonsterSwitch.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<AnnouncePacketMonsterSwitch>(body);
							break;
						case AnnouncePacketPickFirstRunner.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<AnnouncePacketPickFirstRunner>(body);
							break;
						// SingleServerMock drops this type and the player-leave type below rather
						// than echoing them.
						case AnnouncePacketPlayerEntry.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<AnnouncePacketPlayerEntry>(body);
							break;
						case AnnouncePacketPlayerLeave.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<AnnouncePacketPlayerLeave>(body);
							break;
						case AnnouncePacketPromoteHost.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<AnnouncePacketPromoteHost>(body);
							break;
						case AnnouncePacketRaceCountDown.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<AnnouncePacketRaceCountDown>(body);
							break;
						case AnnouncePacketRaceEndResult.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<AnnouncePacketRaceEndResult>(body);
							break;
						// SingleServerMock drops incoming entry fixes but creates one itself in
						// reply to an entry request.
						case AnnouncePacketRaceEntryFix.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<AnnouncePacketRaceEntryFix>(body);
							break;
						// The type SingleServerMock sends back for a race-ready message.
						case AnnouncePacketRaceReady.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<AnnouncePacketRaceReady>(body);
							break;
						case AnnouncePacketRaceSnapShot.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<AnnouncePacketRaceSnapShot>(body);
							break;
						case AnnouncePacketRaceStart.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<AnnouncePacketRaceStart>(body);
							break;
						case AnnouncePacketRaceTimeTick.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<AnnouncePacketRaceTimeTick>(body);
							break;
						case AnnouncePacketGetReady.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<AnnouncePacketGetReady>(body);
							break;
						case AnnouncePacketRaceSeriesEndResult.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<AnnouncePacketRaceSeriesEndResult>(body);
							break;
						case AnnouncePacketCheckPointItem.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<AnnouncePacketCheckPointItem>(body);
							break;
						case AnnouncePacketRaceRunningFinish.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<AnnouncePacketRaceRunningFinish>(body);
							break;
						case AnnouncePacketNextRaceReady.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<AnnouncePacketNextRaceReady>(body);
							break;
						// Sent by SingleServerMock in reply to a race-result-end message.
						case AnnouncePacketRaceResultEnd.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<AnnouncePacketRaceResultEnd>(body);
							break;
						case AnnouncePacketRaceRunningStart.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<AnnouncePacketRaceRunningStart>(body);
							break;
						case AnnouncePacketStartDash.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<AnnouncePacketStartDash>(body);
							break;
						case AnnouncePacketNewHost.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<AnnouncePacketNewHost>(body);
							break;
						case AnnouncePacketNiceTouch.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<AnnouncePacketNiceTouch>(body);
							break;
						case AnnouncePacketRaceSuspend.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<AnnouncePacketRaceSuspend>(body);
							break;
						case AnnouncePacketRaceResume.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<AnnouncePacketRaceResume>(body);
							break;

						case AnnouncePacketPlayerKeepAlive.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<AnnouncePacketPlayerKeepAlive>(body);
							break;
						case AnnouncePacketNewHostConfirm.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<AnnouncePacketNewHostConfirm>(body);
							break;
						case AnnouncePacketShareMultiToken.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<AnnouncePacketShareMultiToken>(body);
							break;
						case AnnouncePacketPlayerRaceResult.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<AnnouncePacketPlayerRaceResult>(body);
							break;
						// Reply type for the NPC first-runner message, built with the same three
						// values.
						case AnnouncePacketNpcFirstRunner.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<AnnouncePacketNpcFirstRunner>(body);
							break;
						case AnnouncePacketRacePlayerPositionSnapShot.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<AnnouncePacketRacePlayerPositionSnapShot>(body);
							break;
                        case AnnouncePacketMonsterSkillRequest.PACKET_NAME:
                            packet = JsonConvert.DeserializeObject<AnnouncePacketMonsterSkillRequest>(body);
                            break;
                        case AnnouncePacketMonsterSkillResponse.PACKET_NAME:
                            packet = JsonConvert.DeserializeObject<AnnouncePacketMonsterSkillResponse>(body);
                            break;
                        case AnnouncePacketRacePlayerParamSnapShot.PACKET_NAME:
                            packet = JsonConvert.DeserializeObject<AnnouncePacketRacePlayerParamSnapShot>(body);
                            break;
                        case AnnouncePacketAuthorityNone.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<AnnouncePacketAuthorityNone>(body);
							break;
                        case AnnouncePacketRaceContinueComplete.PACKET_NAME:
                            packet = JsonConvert.DeserializeObject<AnnouncePacketRaceContinueComplete>(body);
                            break;
                        case AnnouncePacketRaceGameOverReady.PACKET_NAME:
                            packet = JsonConvert.DeserializeObject<AnnouncePacketRaceGameOverReady>(body);
                            break;
                        case AnnouncePacketRaceGameOver.PACKET_NAME:
                            packet = JsonConvert.DeserializeObject<AnnouncePacketRaceGameOver>(body);
                            // An announce type matching no case falls out of the switch with
                            // packet still null.
                            break;
                    }
			}
			else if (kind == Gallerex.Sdk.Net.Packet.getPacketKindName(Gallerex.Sdk.Net.Packet.PacketKind.COMMAND))
			{
					// Only one command type is recognized; any other command type returns null.
					switch(type)
					{
						case CommandPacketAuthorityConfirm.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<CommandPacketAuthorityConfirm>(body);
							break;
					}
			}
			else if (kind == Gallerex.Sdk.Net.Packet.getPacketKindName(Gallerex.Sdk.Net.Packet.PacketKind.MESSAGE))
			{
					// In message classes such as MessagePacketRaceReady, the public type field is
					// initialized to PACKET_NAME and serialized as the type key, which lets this
					// switch find the class again.
					switch (type)
					{
						// The packet SingleServerMock sends on connect.
						case MessagePacketConnected.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<MessagePacketConnected>(body);
							break;
						case MessagePacketEntryRequest.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<MessagePacketEntryRequest>(body);
							break;
						case MessagePacketFirstRunner.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<MessagePacketFirstRunner>(body);
							break;
						case MessagePacketRaceReady.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<MessagePacketRaceReady>(body);
							break;
						case MessagePacketRaceResultEnd.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<MessagePacketRaceResultEnd>(body);
							break;
						// Parsed here, though SingleServerMock has no branch for keep-alive and
						// only logs an error.
						case MessagePacketPlayerKeepAlive.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<MessagePacketPlayerKeepAlive>(body);
							break;
						case MessagePacketEntryFixRequest.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<MessagePacketEntryFixRequest>(body);
							break;
						case MessagePacketNpcFirstRunner.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<MessagePacketNpcFirstRunner>(body);
							break;
						// These two host messages and the three party messages below also reach
						// SingleServerMock's error log rather than a reply.
						case MessagePacketNewHostConfirmOk.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<MessagePacketNewHostConfirmOk>(body);
							break;
						case MessagePacketNewHostOk.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<MessagePacketNewHostOk>(body);
							break;
						// Party open and party entry carry nested profile, team and monster-list
						// objects, which Json.NET builds from nested JSON.
						case MessagePacketPartyOpen.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<MessagePacketPartyOpen>(body);
							break;
						case MessagePacketPartyEntry.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<MessagePacketPartyEntry>(body);
							break;
						// Carries only the type tag, so the rebuilt object holds no other data.
						case MessagePacketPartyRoomNotOpen.PACKET_NAME:
							packet = JsonConvert.DeserializeObject<MessagePacketPartyRoomNotOpen>(body);
							break;

						// Unknown message types leave packet null; the explicit default changes
						// nothing.
						default:
							break;
					}
			}


			// Null here means the kind or type was not recognized.
			return packet;
		}

		/**
		 * シリアライズして出力.
		 */
		public string Serialize(Gallerex.Sdk.Net.Packet packet)
		{
			// Delegates entirely to the packet's own ToJson, so this factory holds no
			// serialization logic of its own.
			return packet.ToJson();
		}

	}

}
