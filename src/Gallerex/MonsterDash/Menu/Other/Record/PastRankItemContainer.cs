/*
 * Fills one past-season row of the record screen from a season result packet: the badge sprite,
 * the season number, the sub-rank name and the honor points, with each label text built from a
 * localization key whose tag is replaced.
 */
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Menu.Common;
using UnityEngine;


namespace Gallerex.MonsterDash.Menu.Other.Record
{
	public class PastRankItemContainer : MonoBehaviour
	{
		/*****
		 * UI Componets
		 ****/
		[SerializeField] private UISprite rankSprite;
		[SerializeField] private UILabel seasonLabel;
		[SerializeField] private UILabel rankLabel;
		[SerializeField] private UILabel honorLabel;
		
		
		
		public void SetPastRankItem(SeasonResultPacket seasonResultPacket)
		{
			int rankNum = (int)seasonResultPacket.playerSubRankCode;
			// Pads the sub-rank code to two digits for the sprite name, so code 3 gives
			// "rank_badge03" and code 12 gives "rank_badge12".
			string rankStr = rankNum.ToString("00");
			this.rankSprite.spriteName = string.Format("rank_badge{0}", rankStr);
			this.seasonLabel.text = ReplaceTagText.ReplaceKey("Menu_Other_Record_Past_Rank_Season", "[SeasonNumber]", seasonResultPacket.season.ToString());
			this.rankLabel.text = RankNameHelper.GetSubRankName(seasonResultPacket.playerSubRankCode);
			this.honorLabel.text = ReplaceTagText.ReplaceKey("Menu_Other_Record_Past_Rank_Honor", "[HonorPoint]", MenuUtil.GetReadableNumberText(seasonResultPacket.honorPoint));
		}
	}
}
