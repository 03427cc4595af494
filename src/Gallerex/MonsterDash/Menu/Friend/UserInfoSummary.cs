/*
 * Fills one player card from a PlayerSnapshotPacket: monster icon, name, level, rank badges, dash
 * level, a new mark, time since last access and rank record icons. Initialize can be called again
 * on the same card; it reuses the monster icon, sets every color afresh and rebuilds the record
 * icons. Taps and long presses are passed to notifyObj by SendMessage with this card as the
 * argument, and the receiver reads FriendPlayerSnapshot and IsNew back from it.
 */
using UnityEngine;
using System.Collections.Generic;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Common.Data;
using System;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.Sdk.NguiEx;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Common.Monster;

namespace Gallerex.MonsterDash.Menu.Friend
{
		/**
		 *	@brief	ユーザー情報テンプレートUI管理Script
		 *	@note		ユーザー名、ランク、ライフ数、最終ログインなどを表示しています
		 */
		public class UserInfoSummary : MonoBehaviour
		{
				[SerializeField]
				private UnityEngine.Object monsterIconPrefab;
				[SerializeField]
				private Transform monsterIconParent;
				[SerializeField]
				private UISprite rankBadge;
				[SerializeField]
				private UILabel playerNameLabel;
				[SerializeField]
				private UISprite playerRankSprite;
				[SerializeField]
				private UILabel playerRankTitleLabel;
				[SerializeField]
				private UILabel playerRankValueLabel;
				[SerializeField]
				private UILabel playerLastLoginTitleLabel;
				[SerializeField]
				private UILabel playerLastLoginValueLabel;
				[SerializeField]
				private DashLevelValue dashLevelValue;
				[SerializeField]
				private GameObject newSpriteObj;

				[SerializeField]
				private GameObject notifyObj;

				[SerializeField]
				private UIGrid PlayerRankRecordGrid;
				[SerializeField]
				private GameObject PlayerRankRecordIconPrefab;
			
				private PlayerSnapshotPacket friendPlayerSnapshot;

				private bool isNew = false;

				/// <summary>
				/// Gray used for a deactive snapshot on the icon, the labels, the badges, the dash
				/// level and the record icons.
				/// </summary>
				private readonly static Color grayOutColor = new Color(0.3f, 0.3f, 0.3f, 1.0f);

				/// <summary>
				/// Created on the first Initialize and kept for later calls.
				/// </summary>
				private GameObject monsterIconObj;

				public GameObject NotifyObj
				{
						get
						{
								return this.notifyObj;
						}
						set
						{
								this.notifyObj = value;
						}
				}

				// Update is called once per frame
				void Update ()
				{
				}

				public PlayerSnapshotPacket FriendPlayerSnapshot
				{
						get
						{
								return this.friendPlayerSnapshot;
						}
				}

				public bool IsNew
				{
						get
						{
								return this.isNew;
						}
				}

				public void Initialize(PlayerSnapshotPacket friendPlayerSnapshot, bool isNew = false)
				{
						this.friendPlayerSnapshot = friendPlayerSnapshot;
						this.isNew = isNew;

						MasterDataContainer masterDataContainer = MasterDataContainer.GetInstance();
						Dictionary<int, MonsterMasterPacket> monsterMasterDictionary = masterDataContainer.MonsterMasterDictionary;

						//	初期化処理
						if(null == this.monsterIconObj)
						{
								this.monsterIconObj = Instantiate(monsterIconPrefab, Vector3.zero, Quaternion.identity) as GameObject;
						}
						this.monsterIconObj.transform.parent = this.monsterIconParent;
						this.monsterIconObj.transform.localScale = Vector3.one;
						this.monsterIconObj.transform.localPosition = Vector3.zero;

						PlayerMonsterSnapshot playerMonsterSnapshot = friendPlayerSnapshot.playerMonsterSnapshot;

						MonsterIcon monsterIcon = this.monsterIconObj.GetComponent<MonsterIcon>();
						monsterIcon.InitializeFromFriend(friendPlayerSnapshot);
						monsterIcon.SetObjectActiveLock(false);
						monsterIcon.SetObjectActiveNew(false);
						monsterIcon.SetObjectActiveTarget(false);
						monsterIcon.SetObjectActiveUse(false);

						if(null != this.rankBadge)
						{
								PlayerSubRankCode playerSubRankCode = friendPlayerSnapshot.playerSubRankCode;
								// The sprite name is the sub-rank code padded to two digits, so
								// code 3 gives rank_badge03. playerRankSprite uses the same name.
								this.rankBadge.spriteName = String.Format("rank_badge{0:D2}", (int)playerSubRankCode);
						}

						// Encoding is off so that NGUI shows the name as typed instead of reading
						// markup in it.
						this.playerNameLabel.supportEncoding = false;
						this.playerNameLabel.text = friendPlayerSnapshot.playerName;

						this.playerRankValueLabel.text = String.Format("{0}", friendPlayerSnapshot.level);

						if(null != this.dashLevelValue)
						{
								this.dashLevelValue.SetValue(playerMonsterSnapshot.dashLevel, playerMonsterSnapshot.dash);
						}
						MonsterMasterPacket monsterMasterPacket = monsterMasterDictionary[playerMonsterSnapshot.monsterId];

						// Both branches set every color, so a card re-initialized from a deactive
						// snapshot to an active one loses its gray.
						if(true == friendPlayerSnapshot.deactive)
						{
								monsterIcon.SetColor(grayOutColor);

								playerNameLabel.color        = grayOutColor;
								playerRankTitleLabel.color   = grayOutColor;
								playerRankValueLabel.color   = grayOutColor;
								playerLastLoginTitleLabel.color  = grayOutColor;
								playerLastLoginValueLabel.color  = grayOutColor;
								if(null != this.rankBadge)
								{
										rankBadge.color              = grayOutColor;
								}
								if(null != this.dashLevelValue)
								{
										dashLevelValue.SetColor(grayOutColor);
								}
						}
						else
						{
								monsterIcon.SetColor(Color.white);

								playerNameLabel.color        = Color.white;
								playerRankTitleLabel.color   = Color.white;
								playerRankValueLabel.color   = Color.white;
								playerLastLoginTitleLabel.color  = Color.white;
								playerLastLoginValueLabel.color  = Color.white;
								if(null != this.rankBadge)
								{
										rankBadge.color              = Color.white;
								}
								if(null != this.dashLevelValue)
								{
										dashLevelValue.SetColor(Color.white);
								}
						}

						if(true == isNew)
						{
								this.newSpriteObj.SetActive(true);
						}
						else
						{
								this.newSpriteObj.SetActive(false);
						}

						//	プレイヤーランク画像(右側のランク）
						if(null != this.playerRankSprite)
						{
								PlayerSubRankCode playerSubRankCode = friendPlayerSnapshot.playerSubRankCode;
								this.playerRankSprite.spriteName = String.Format("rank_badge{0:D2}", (int)playerSubRankCode);
						}

						//	最終ログイン日
						DateTimeUtil dateTimeUtil    = DateTimeUtil.Instance;
						DateTime        nowDateTime = dateTimeUtil.NowDateTime;
						DateTime    lastAccessDate  = friendPlayerSnapshot.lastAccessDate;
						string    lastAccessDateStr = string.Empty;
						TimeSpan     diffTimeSpan   = nowDateTime - lastAccessDate;

						// A negative span means the access time is ahead of
						// DateTimeUtil.NowDateTime; it is logged and shown as 0 minutes. Otherwise
						// the largest fitting unit is used, truncated: 90 minutes gives TotalHours
						// 1.5 and shows 1 hour, and 30 hours gives TotalDays 1.25 and shows 1 day.
						if(0 > diffTimeSpan.TotalMilliseconds)
						{
								Debug.Log("nowDate [" + nowDateTime + "], lastAccessDate [" + lastAccessDate + "], timeSpan [" + diffTimeSpan + "]");
								lastAccessDateStr = ReplaceTagText.ReplaceKey("Menu_Friend_LastAccessMinutes", "[Minute]", String.Format("{0}", 0));
						}
						else if(1 > diffTimeSpan.TotalHours)
						{
								lastAccessDateStr = ReplaceTagText.ReplaceKey("Menu_Friend_LastAccessMinutes", "[Minute]", String.Format("{0}", (int)diffTimeSpan.TotalMinutes));
						}
						else if(1 > diffTimeSpan.TotalDays)
						{
								lastAccessDateStr = ReplaceTagText.ReplaceKey("Menu_Friend_LastAccessHours", "[Hour]", String.Format("{0}", (int)diffTimeSpan.TotalHours));
						}
						else
						{
								lastAccessDateStr = ReplaceTagText.ReplaceKey("Menu_Friend_LastAccessDays", "[Day]", String.Format("{0}", (int)diffTimeSpan.TotalDays));
						}

						playerLastLoginValueLabel.text = lastAccessDateStr;

						//	プレイヤーの成果をアイコンで表示する
						if(0 < PlayerRankRecordGrid.transform.childCount)
						{
								///子要素をすべて破棄する
								foreach(Transform child in PlayerRankRecordGrid.transform)
								{
										NGUITools.Destroy(child);
								}
						}

						// Each returned sprite name becomes one child icon under the grid.
						// Reposition lays them out only when at least one icon was added.
						List<string> spriteNameList = PlayerRankRecordHelper.GetDisplayRankRecordList(friendPlayerSnapshot);

						if(0 < spriteNameList.Count)
						{
								foreach(string spriteName in spriteNameList)
								{
										GameObject obj = NGUITools.AddChild(PlayerRankRecordGrid.gameObject, this.PlayerRankRecordIconPrefab);
										UISprite sprite = obj.GetComponent<UISprite>();
										sprite.spriteName = spriteName;

										if(true == friendPlayerSnapshot.deactive)
										{
												sprite.color = grayOutColor;
										}
								}
								PlayerRankRecordGrid.Reposition();
						}
				}

				public void OnTapProc()
				{
						// DontRequireReceiver means nothing fails when notifyObj has no handler of
						// that name, but notifyObj itself must not be null.
						notifyObj.SendMessage("OnTapUserInfoSummary", this, SendMessageOptions.DontRequireReceiver);
				}

				public void OnTapMonster()
				{
						notifyObj.SendMessage("OnTapUserInfoSummaryMonster", this, SendMessageOptions.DontRequireReceiver);
				}

				public void OnHoldMonster()
				{
						//	「もらえるモンスター用」には、PlayerMonsterSnapshotがnullだったりするので
						if(null != this.friendPlayerSnapshot &&
								-1 != friendPlayerSnapshot.playerMonsterSnapshot.muid)
						{
								notifyObj.SendMessage("OnHoldUserInfoSummaryMonster", this, SendMessageOptions.DontRequireReceiver);
						}
				}
		}
}
