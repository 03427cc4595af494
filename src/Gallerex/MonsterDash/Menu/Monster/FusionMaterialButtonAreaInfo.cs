/*
 * Fills the fusion material footer with the required gold, the gained experience and the levels
 * before and after. The reset and OK buttons are enabled only when at least one material is
 * selected.
 */
using UnityEngine;
using Gallerex.MonsterDash.Menu.Common;

namespace Gallerex.MonsterDash.Menu.Monster {
public class FusionMaterialButtonAreaInfo : MonoBehaviour {

	[SerializeField]
	private UILabel needGoldValueLabel;

	[SerializeField]
	private UILabel getExpValueLabel;
	
	[SerializeField]
	private UILabel beforeLevelValueLabel;
	
	[SerializeField]
	private UILabel afterLevelValueLabel;

	[SerializeField]
	private ButtonName resetButtonName;
	[SerializeField]
	private ButtonName okButtonName;

	//
	// 値を更新する
	//
	public void updateInfo(int gold, int exp, int beforeLevel, int afterLevel, int maxLevel, int select)
	{
		//必要ゴールドが足りないか確認
		if(PlayerObject.getInstance().PlayerStatus.gold >= gold)
		{
			// The #,0 format adds group separators, so 12345 shows as 12,345 in the current
			// culture.
			needGoldValueLabel.text = string.Format("{0:#,0}", gold);
		}
		else{
			// When the player's gold is below the cost, the same number is wrapped in red color
			// tags closed by [-].
			needGoldValueLabel.text = string.Format("[ff0000]{0:#,0}[-]", gold);
		}

		//獲得経験値
		getExpValueLabel.text = string.Format("{0:#,0}", exp);

		//レベルアップ表示
		beforeLevelValueLabel.text = (beforeLevel >= maxLevel)? string.Format("[ffff00]MAX[-]"): string.Format("{0}", beforeLevel);
		// A level at or above maxLevel shows a yellow MAX instead of the number. For example,
		// afterLevel 50 with maxLevel 50 shows MAX.
		afterLevelValueLabel.text = (afterLevel >= maxLevel)? string.Format("[ffff00]MAX[-]"): string.Format("{0}", afterLevel);

		if (select > 0) {
			// リセット選択状態を可水色に
			resetButtonName.SetState(ButtonName.BUTTON_STATE.ENABLE);
			okButtonName.SetState(ButtonName.BUTTON_STATE.ENABLE);
		}
		else
		{
			// リセット選択状態を非活性に
			resetButtonName.SetState(ButtonName.BUTTON_STATE.DISABLE);
			okButtonName.SetState(ButtonName.BUTTON_STATE.DISABLE);
		}
	}
}
}
