/*
 * Holds the logged-in player's profile and player packets in one static instance that initialize
 * replaces and getInstance returns. Before initialize, getInstance gives an empty object whose
 * IsInitialized is false. The properties read through to the packets and return -1, null or
 * default values when a packet is missing. The dictionary properties build a new lookup from the
 * lists on every read.
 */
using System.Collections.Generic;
using System.Linq;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Packet;

/// <summary>
/// ログイン中のプレイヤーの情報
/// </summary>
public class PlayerObject
{
	//----- Fields
	private static PlayerObject instance = new PlayerObject();

	private bool isInitialized;

	//----- Methods
	/// <summary>
	/// プロフィールとプレイヤー情報で作り直す
	/// </summary>
	public static PlayerObject initialize(PlayerProfilePacket playerProfile, PlayerPacket player)
	{
		// A new object is built rather than the old one being reused, so references taken earlier
		// from getInstance keep the previous data.
		instance = new PlayerObject();
		instance.PlayerProfile = playerProfile;
		instance.Player = player;
		instance.isInitialized = true;
		return instance;
	}

	public static PlayerObject getInstance()
	{
		return instance;
	}

	/// <summary>
	/// initialize 済みか
	/// </summary>
	public bool IsInitialized()
	{
		return isInitialized;
	}

	//----- Properties
	public PlayerProfilePacket PlayerProfile { get; set; }

	public PlayerPacket Player { get; set; }

	public int PlayerId {
		get { return PlayerProfile == null ? -1 : PlayerProfile.playerId; }
	}

	public string PlayerName {
		get { return PlayerProfile == null ? null : PlayerProfile.playerName; }
	}

	public System.DateTime EntryDate {
		get { return PlayerProfile == null ? default(System.DateTime) : PlayerProfile.entryDate; }
	}

	public PlayerStatusPacket PlayerStatus {
		get { return Player == null ? null : Player.playerStatusPacket; }
		// Setting needs Player to be non-null; only the getter tolerates a missing packet.
		set { Player.playerStatusPacket = value; }
	}

	/// <summary>
	/// チュートリアルを終えたか
	/// </summary>
	public bool IsTutorialComplete {
		get { return PlayerStatus != null && PlayerStatus.tutorialStatusCode == TutorialStatusCode.COMPLETE; }
	}

	public List<PlayerMonsterPacket> PlayerMonsterList {
		get { return Player == null ? null : Player.playerMonsterPacketList; }
		set { Player.playerMonsterPacketList = value; }
	}

	/// <summary>
	/// muId 別の所持モンスター(PlayerMonsterList から作る)
	/// </summary>
	public Dictionary<long, PlayerMonsterPacket> PlayerMonsterDictionary {
		get {
			Dictionary<long, PlayerMonsterPacket> dictionary = new Dictionary<long, PlayerMonsterPacket>();
			if (PlayerMonsterList != null) {
				foreach (PlayerMonsterPacket playerMonster in PlayerMonsterList) {
					// Indexer assignment means a duplicate muid keeps the last entry in list order
					// instead of throwing as Add would.
					dictionary[playerMonster.muid] = playerMonster;
				}
			}
			return dictionary;
		}
	}

	/// <summary>
	/// 所持モンスターの最大 muId
	/// </summary>
	public long MaxPlayerMonsterMuId {
		// A missing or empty list gives 0; the Count check avoids Max, which throws on an empty
		// sequence. For muids [3, 7] the result is 7.
		get { return PlayerMonsterList == null || PlayerMonsterList.Count == 0 ? 0 : PlayerMonsterList.Max(playerMonster => playerMonster.muid); }
	}

	public List<TeamPacket> TeamList {
		get { return Player == null ? null : Player.teamPacketList; }
		set { Player.teamPacketList = value; }
	}

	/// <summary>
	/// チームID別のチーム(TeamList から作る)
	/// </summary>
	public Dictionary<int, TeamPacket> TeamDictionary {
		get {
			Dictionary<int, TeamPacket> dictionary = new Dictionary<int, TeamPacket>();
			if (TeamList != null) {
				foreach (TeamPacket team in TeamList) {
					dictionary[team.monsterTeamId] = team;
				}
			}
			return dictionary;
		}
	}

	/// <summary>
	/// アイテムID別の所持アイテム
	/// </summary>
	public Dictionary<int, PlayerItemPacket> PlayerItemDictionary {
		get {
			Dictionary<int, PlayerItemPacket> dictionary = new Dictionary<int, PlayerItemPacket>();
			if (Player != null && Player.playerItemPacketList != null) {
				foreach (PlayerItemPacket item in Player.playerItemPacketList) {
					// Reads Player's item list directly rather than through a property; a
					// duplicate itemId keeps the last item.
					dictionary[item.itemId] = item;
				}
			}
			return dictionary;
		}
	}
}
