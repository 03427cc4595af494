/*
 * Builds one rank band of the time attack reward list: a title for a single rank or a rank range,
 * then one reward container per reward the packet carries. init adds a copy of the container
 * prefab under the table for each monster reward, for each positive crystal, gold, gacha point,
 * exp and medal amount, and for each evolution goods and item entry. Evolution goods and item
 * names come from master data, the other labels from localization. The table is repositioned once,
 * after every child has been added, so the layout covers the final set.
 */
#region Namespaces

using System.Collections.Generic;

using UnityEngine;

using Gallerex.Coffee.UI;
using Gallerex.Coffee.Mask;
using static Gallerex.MonsterDash.Documents.RewardEntity;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Packet;
using Gallerex.Sdk.NguiEx;

#endregion Namespaces

namespace Gallerex.MonsterDash.Menu.TimeAttack
{
	public class TimeAttackRankRewardItem : MonoBehaviour
	{

		#region SerializeFields

		/// <summary>
		/// 報酬テーブルコンポーネント
		/// </summary>
		[SerializeField]
		private UITable rewardItemTable;

		/// <summary>
		/// 報酬コンテナプレハブオブジェクト
		/// </summary>
		[SerializeField]
		private GameObject rewardContainerPrefab;

		/// <summary>
		/// タイトルラベルコンポーネント
		/// </summary>
		[SerializeField]
		private UILabel titleLabel;

		#endregion SerializeFields

		/// <summary>
		/// TimeAttackランキング報酬アイテム初期化処理
		/// </summary>
		/// <param name="rewardPacket">報酬パケット</param>
		public void init(TimeAttackRewardPacket rewardPacket) {

			// Equal bounds use the single-rank text. For example, minRank = maxRank = 3 replaces
			// only [TimeAttackRanking] with "3".
			if (rewardPacket.maxRank == rewardPacket.minRank) {
				titleLabel.text = ReplaceTagText.ReplaceKey ("Menu_Home_Time_Attack_Reward_Single_Title", "[TimeAttackRanking]", rewardPacket.minRank.ToString ());
			} else {
				// A range title takes two replacement passes: the localized template gets minRank
				// first, and the result of that pass is then fed to ReplaceText below.
				string replacedMinRank = ReplaceTagText.ReplaceKey ("Menu_Home_TIme_Attack_Reward_Range_Title", "[TimeAttackRanking]", rewardPacket.minRank.ToString ());
				// The second pass fills [TimeAttackRanking2] with maxRank, so a band of 11 to 20
				// shows both numbers in one title.
				titleLabel.text = ReplaceTagText.ReplaceText (replacedMinRank, "[TimeAttackRanking2]", rewardPacket.maxRank.ToString ());
			}


			// A null list adds no monster containers. Otherwise each entry gets its own container,
			// initialized through initForMonsterId rather than initForOtherReward.
			if (rewardPacket.rewardMonsterList != null) {
				//モンスター報酬のReward Container作成
				foreach (RewardMonster rewardMonster in rewardPacket.rewardMonsterList) {
					GameObject rewardContainerObj = NGUITools.AddChild (rewardItemTable.gameObject, rewardContainerPrefab);
					TimeAttackRewardContainer script = rewardContainerObj.GetComponent<TimeAttackRewardContainer> ();
					script.initForMonsterId (rewardMonster);
				}
			}
			//クリスタル報酬のリワードコンテナ作成
			if (rewardPacket.rewardCrystal != null && rewardPacket.rewardCrystal.crystal > 0) {
				// Runs only when the crystal reward exists and its amount is above zero, so a zero
				// amount leaves no empty container. Gold, gacha point, exp and medal follow the
				// same rule below.
				GameObject rewardContainerObj = NGUITools.AddChild (rewardItemTable.gameObject, rewardContainerPrefab);
				TimeAttackRewardContainer script = rewardContainerObj.GetComponent<TimeAttackRewardContainer> ();
				script.initForOtherReward (RewardContainer.CONTAINER_TYPE.PRESENT_BOX
				, ExLocalization.Get ("Menu_Home_Time_Attack_Reward_Type_Crystal"), rewardPacket.rewardCrystal.crystal);
			}
			//ゴールド報酬のリワードコンテナ作成
			if (rewardPacket.rewardGold != null && rewardPacket.rewardGold.gold > 0) {
				GameObject rewardContainerObj = NGUITools.AddChild (rewardItemTable.gameObject, rewardContainerPrefab);
				TimeAttackRewardContainer script = rewardContainerObj.GetComponent<TimeAttackRewardContainer> ();
				script.initForOtherReward (RewardContainer.CONTAINER_TYPE.GOLD
				, ExLocalization.Get ("Menu_Home_Time_Attack_Reward_Type_Gold"), rewardPacket.rewardGold.gold);
			}
			//ガチャポイント報酬のリワードコンテナ作成
			if (rewardPacket.rewardGachaPoint != null && rewardPacket.rewardGachaPoint.gachaPoint > 0) {
				GameObject rewardContainerObj = NGUITools.AddChild (rewardItemTable.gameObject, rewardContainerPrefab);
				TimeAttackRewardContainer script = rewardContainerObj.GetComponent<TimeAttackRewardContainer> ();
				script.initForOtherReward (RewardContainer.CONTAINER_TYPE.GACHA_POINT
				, ExLocalization.Get ("Menu_Home_Time_Attack_Reward_Type_GachaPoint"), rewardPacket.rewardGachaPoint.gachaPoint);
			}
			//進化素材報酬のリワードコンテナ作成
			if(rewardPacket.rewardEvolutionGoodsList != null) {
				// The dictionary indexer throws KeyNotFoundException for an id absent from master
				// data, and that stops the containers that would follow it.
				Dictionary<int, EvolutionGoodsMasterPacket> evoGoodsMasterDictionary = MasterDataContainer.GetInstance().EvolutionGoodsDictionary;
				foreach(RewardEvolutionGoods reward in rewardPacket.rewardEvolutionGoodsList) {
					GameObject rewardContainerObj = NGUITools.AddChild (rewardItemTable.gameObject, rewardContainerPrefab);
					TimeAttackRewardContainer script = rewardContainerObj.GetComponent<TimeAttackRewardContainer> ();
					script.initForOtherReward (RewardContainer.CONTAINER_TYPE.PALLET
					, evoGoodsMasterDictionary [reward.evolutionGoodsId].evolutionGoodsName, reward.numEvolutionGoods);
				}
			}
			//指定アイテム報酬のリワードコンテナ作成
			if (rewardPacket.rewardItemList != null) {
				// Item names are looked up the same way as evolution goods. Each entry's count is
				// passed as the container amount.
				Dictionary<int, ItemMasterPacket> itemMasterDictionary = MasterDataContainer.GetInstance ().ItemDictionary;
				foreach (RewardItem reward in rewardPacket.rewardItemList) {
					GameObject rewardContainerObj = NGUITools.AddChild (rewardItemTable.gameObject, rewardContainerPrefab);
					TimeAttackRewardContainer script = rewardContainerObj.GetComponent<TimeAttackRewardContainer> ();
					script.initForOtherReward (RewardContainer.CONTAINER_TYPE.ITEM_BERRY
					, itemMasterDictionary [reward.itemId].itemName, reward.numItem);
				}
			}
			//経験値報酬のリワードコンテナ作成
			if (rewardPacket.rewardExp != null && rewardPacket.rewardExp.exp > 0) {
				GameObject rewardContainerObj = NGUITools.AddChild (rewardItemTable.gameObject, rewardContainerPrefab);
				TimeAttackRewardContainer script = rewardContainerObj.GetComponent<TimeAttackRewardContainer> ();
				script.initForOtherReward (RewardContainer.CONTAINER_TYPE.EXP
				, ExLocalization.Get ("Menu_Home_Time_Attack_Reward_Type_Exp"), rewardPacket.rewardExp.exp);
			}
			//メダル報酬のリワードコンテナ作成
			if (rewardPacket.rewardMedal != null && rewardPacket.rewardMedal.medal > 0) {
				GameObject rewardContainerObj = NGUITools.AddChild (rewardItemTable.gameObject, rewardContainerPrefab);
				TimeAttackRewardContainer script = rewardContainerObj.GetComponent<TimeAttackRewardContainer> ();
				script.initForOtherReward (RewardContainer.CONTAINER_TYPE.ITEM_MEDAL
				, ExLocalization.Get ("Menu_Home_Time_Attack_Reward_Type_Medal"), rewardPacket.rewardMedal.medal);
			}

			
			// Called only after every AddChild, so the table lays out the complete set. Children
			// added after init would need another Reposition.
			rewardItemTable.Reposition ();
		}
	}
}
