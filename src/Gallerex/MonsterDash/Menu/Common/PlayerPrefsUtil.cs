/*
 * Reads and writes the player's per-device settings in Unity PlayerPrefs, each under its own fixed
 * key. Each setter writes and calls PlayerPrefs.Save at once, and each getter rereads storage on
 * every call. ID lists are stored as comma-joined strings and parsed into new lists, so a changed
 * list has no effect until it is assigned back. GetData and SetDataFromDataMigrationEntity move
 * the migratable settings through DataMigrationEntity. The player ID, race retire flag, Google
 * Play Games login flag and notice date are not part of it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Gallerex.MonsterDash.Menu.Common
{
	/// <summary>
	/// 端末に保存する設定(PlayerPrefs)の読み書き
	/// </summary>
	public class PlayerPrefsUtil
	{
		private const string KEY_PLAYER_ID = "PlayerId";
		private const string KEY_LOCK_MONSTER = "LockMonsterMuIdList";
		private const string KEY_NEW_MONSTER = "NewMonsterMuIdList";
		private const string KEY_SHOW_DETAIL_MONSTER = "ShowDetailMonsterMuIdList";
		private const string KEY_FRIEND_ID = "FriendIdList";
		private const string KEY_READ_POPUP = "ReadPopupList";
		private const string KEY_READ_MISSION = "ReadMissionList";
		private const string KEY_NOW_TEAM_ID = "NowTeamId";
		private const string KEY_BGM_VOLUME = "BgmVolume";
		private const string KEY_SE_VOLUME = "SeVolume";
		private const string KEY_EFFECT_SKIP = "IsEffectSkip";
		private const string KEY_AUTO_LOCK_RARE4 = "IsAutoLockRare4";
		private const string KEY_AUTO_LOCK_RARE5 = "IsAutoLockRare5";
		private const string KEY_RACE_RETIRE = "IsRaceRetire";
		private const string KEY_GPGS_LOGIN = "IsGpgsLogin";
		private const string KEY_LAST_READ_NOTICE = "LastReadNoticeWebViewDate";

		/// <summary>
		/// プレイヤーID
		/// </summary>
		public string PlayerIdStr {
			// Returns an empty string when no ID has been stored.
			get { return PlayerPrefs.GetString(KEY_PLAYER_ID, string.Empty); }
			set { PlayerPrefs.SetString(KEY_PLAYER_ID, value); PlayerPrefs.Save(); }
		}

		/// <summary>
		/// 画面表示用のプレイヤーID
		/// </summary>
		public string PlayerIdStrForScreen {
			get { return PlayerIdStr; }
		}

		/// <summary>
		/// ロック中のモンスターのmuIdリスト
		/// </summary>
		public List<long> LockMonsterMuIdList {
			// Each read parses a fresh list, so add items and assign the list back to store them,
			// as UpdateNewMonsterByMuIdList does.
			get { return GetLongList(KEY_LOCK_MONSTER); }
			set { SetList(KEY_LOCK_MONSTER, value); }
		}

		/// <summary>
		/// 新しく手に入れたモンスターのmuIdリスト
		/// </summary>
		public List<long> NewMonsterMuIdList {
			get { return GetLongList(KEY_NEW_MONSTER); }
			set { SetList(KEY_NEW_MONSTER, value); }
		}

		/// <summary>
		/// 詳細を表示したモンスターのmuIdリスト(NEW表示を消したもの)
		/// </summary>
		public List<long> ShowDetailMonsterMuIdList {
			get { return GetLongList(KEY_SHOW_DETAIL_MONSTER); }
			set { SetList(KEY_SHOW_DETAIL_MONSTER, value); }
		}

		/// <summary>
		/// 確認済みのフレンドのプレイヤーIDリスト
		/// </summary>
		public List<int> FriendIdList {
			get { return GetIntList(KEY_FRIEND_ID); }
			set { SetList(KEY_FRIEND_ID, value); }
		}

		/// <summary>
		/// 既読のポップアップIDリスト
		/// </summary>
		public List<int> ReadPopupList {
			get { return GetIntList(KEY_READ_POPUP); }
			set { SetList(KEY_READ_POPUP, value); }
		}

		/// <summary>
		/// 既読のミッションIDリスト
		/// </summary>
		public List<int> ReadMissionList {
			get { return GetIntList(KEY_READ_MISSION); }
			set { SetList(KEY_READ_MISSION, value); }
		}

		/// <summary>
		/// 選択中のチームID
		/// </summary>
		public int NowTeamId {
			get { return PlayerPrefs.GetInt(KEY_NOW_TEAM_ID, 0); }
			set { PlayerPrefs.SetInt(KEY_NOW_TEAM_ID, value); PlayerPrefs.Save(); }
		}

		/// <summary>
		/// BGM音量
		/// </summary>
		public float BgmVolume {
			// Reads as 1, full volume, when nothing has been stored.
			get { return PlayerPrefs.GetFloat(KEY_BGM_VOLUME, 1f); }
			set { PlayerPrefs.SetFloat(KEY_BGM_VOLUME, value); PlayerPrefs.Save(); }
		}

		/// <summary>
		/// SE音量
		/// </summary>
		public float SeVolume {
			get { return PlayerPrefs.GetFloat(KEY_SE_VOLUME, 1f); }
			set { PlayerPrefs.SetFloat(KEY_SE_VOLUME, value); PlayerPrefs.Save(); }
		}

		/// <summary>
		/// 演出スキップ
		/// </summary>
		public bool IsEffectSkip {
			// Stored as int 1 or 0; a missing key reads as false.
			get { return GetBool(KEY_EFFECT_SKIP); }
			set { SetBool(KEY_EFFECT_SKIP, value); }
		}

		/// <summary>
		/// レア度4の自動ロック
		/// </summary>
		public bool IsAutoLockRare4 {
			get { return GetBool(KEY_AUTO_LOCK_RARE4); }
			set { SetBool(KEY_AUTO_LOCK_RARE4, value); }
		}

		/// <summary>
		/// レア度5の自動ロック
		/// </summary>
		public bool IsAutoLockRare5 {
			get { return GetBool(KEY_AUTO_LOCK_RARE5); }
			set { SetBool(KEY_AUTO_LOCK_RARE5, value); }
		}

		/// <summary>
		/// レースをリタイアしたか
		/// </summary>
		public bool IsRaceRetire {
			get { return GetBool(KEY_RACE_RETIRE); }
			set { SetBool(KEY_RACE_RETIRE, value); }
		}

		/// <summary>
		/// Google Play Games にログインしているか
		/// </summary>
		public bool IsGpgsLogin {
			get { return GetBool(KEY_GPGS_LOGIN); }
			set { SetBool(KEY_GPGS_LOGIN, value); }
		}

		/// <summary>
		/// お知らせを最後に読んだ日時
		/// </summary>
		public DateTime LastReadNoticeWebViewDate {
			get {
				long ticks;
				// Stored as a DateTime.Ticks string because PlayerPrefs has no date or long type.
				// A missing or unparsable value gives DateTime.MinValue, and the DateTimeKind is
				// not kept.
				return long.TryParse(PlayerPrefs.GetString(KEY_LAST_READ_NOTICE, string.Empty), out ticks) ? new DateTime(ticks) : DateTime.MinValue;
			}
			set { PlayerPrefs.SetString(KEY_LAST_READ_NOTICE, value.Ticks.ToString()); PlayerPrefs.Save(); }
		}

		/// <summary>
		/// モンスターのNEW表示を消す(詳細表示済みにする)
		/// </summary>
		public void UpdateNewMonsterByMuId(long muId)
		{
			UpdateNewMonsterByMuIdList(new List<long> { muId });
		}

		/// <summary>
		/// 複数のモンスターのNEW表示を消す(詳細表示済みにする)
		/// </summary>
		public void UpdateNewMonsterByMuIdList(List<long> muIdList)
		{
			// The list is read once, extended and written once, so a whole batch costs one save.
			// muIds already present are skipped, so stored "5,7" plus {7,9} becomes "5,7,9".
			// NewMonsterMuIdList is not changed.
			List<long> showDetailList = ShowDetailMonsterMuIdList;
			foreach (long muId in muIdList) {
				if (!showDetailList.Contains(muId)) {
					showDetailList.Add(muId);
				}
			}
			ShowDetailMonsterMuIdList = showDetailList;
		}

		/// <summary>
		/// 新規登録時の初期値にする
		/// </summary>
		public void SetInitValue()
		{
			SetDataFromDataMigrationEntity(new DataMigrationEntity());
			// Set separately because DataMigrationEntity has no race retire field.
			IsRaceRetire = false;
		}

		/// <summary>
		/// データ引き継ぎ用に保存内容を得る
		/// </summary>
		public DataMigrationEntity GetData()
		{
			DataMigrationEntity entity = new DataMigrationEntity();
			// Each property read parses or reads PlayerPrefs again; the entity gets new list
			// objects that do not share storage.
			entity.lockMonsterMuIdList = LockMonsterMuIdList;
			entity.newMonsterMuIdList = NewMonsterMuIdList;
			entity.showDetailMonsterMuIdList = ShowDetailMonsterMuIdList;
			entity.friendIdList = FriendIdList;
			entity.readPopupList = ReadPopupList;
			entity.readMissionList = ReadMissionList;
			entity.nowTeamId = NowTeamId;
			entity.bgmVolume = BgmVolume;
			entity.seVolume = SeVolume;
			entity.isEffectSkip = IsEffectSkip;
			entity.isAutoLockRare4 = IsAutoLockRare4;
			entity.isAutoLockRare5 = IsAutoLockRare5;
			return entity;
		}

		/// <summary>
		/// 引き継いだ内容を保存する
		/// </summary>
		public void SetDataFromDataMigrationEntity(DataMigrationEntity entity)
		{
			// Null lists in the entity are stored as empty strings. Each of these twelve
			// assignments calls PlayerPrefs.Save on its own.
			LockMonsterMuIdList = entity.lockMonsterMuIdList ?? new List<long>();
			NewMonsterMuIdList = entity.newMonsterMuIdList ?? new List<long>();
			ShowDetailMonsterMuIdList = entity.showDetailMonsterMuIdList ?? new List<long>();
			FriendIdList = entity.friendIdList ?? new List<int>();
			ReadPopupList = entity.readPopupList ?? new List<int>();
			ReadMissionList = entity.readMissionList ?? new List<int>();
			NowTeamId = entity.nowTeamId;
			BgmVolume = entity.bgmVolume;
			SeVolume = entity.seVolume;
			IsEffectSkip = entity.isEffectSkip;
			IsAutoLockRare4 = entity.isAutoLockRare4;
			IsAutoLockRare5 = entity.isAutoLockRare5;
		}

		private static List<long> GetLongList(string key)
		{
			string value = PlayerPrefs.GetString(key, string.Empty);
			// An empty string gives an empty list; otherwise the string is split on commas and
			// each piece is parsed, so "12,34" gives [12, 34]. A piece that is not a number makes
			// long.Parse throw FormatException.
			return value.Length == 0 ? new List<long>() : value.Split(',').Select(long.Parse).ToList();
		}

		private static List<int> GetIntList(string key)
		{
			string value = PlayerPrefs.GetString(key, string.Empty);
			return value.Length == 0 ? new List<int>() : value.Split(',').Select(int.Parse).ToList();
		}

		private static void SetList<T>(string key, List<T> list)
		{
			// string.Join calls ToString on each item, so [3, 8] becomes "3,8". A null or empty
			// list is stored as an empty string, which reads back as an empty list.
			PlayerPrefs.SetString(key, list == null ? string.Empty : string.Join(",", list));
			PlayerPrefs.Save();
		}

		private static bool GetBool(string key)
		{
			// Any nonzero int reads as true.
			return PlayerPrefs.GetInt(key, 0) != 0;
		}

		private static void SetBool(string key, bool value)
		{
			PlayerPrefs.SetInt(key, value ? 1 : 0);
			PlayerPrefs.Save();
		}
	}
}
