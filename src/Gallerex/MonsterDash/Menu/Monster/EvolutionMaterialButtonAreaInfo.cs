/*
 * Updates the evolution material footer: a selected/needed count label, plus a reset button that
 * is enabled only when something is selected.
 */
using UnityEngine;
using Gallerex.MonsterDash.Menu.Common;

namespace Gallerex.MonsterDash.Menu.Monster {
public class EvolutionMaterialButtonAreaInfo : MonoBehaviour {

	[SerializeField]	private UILabel needMonsterNumValueLabel;
	[SerializeField]
	private ButtonName resetButtonName;
	[SerializeField]
	private ButtonName okButtonName;

	//
	// 値を更新する
	//
	public void updateInfo(int selectMonsterNum, int needMonsterNum)
	{
		// For example, 2 selected out of 3 needed shows "2/3".
		this.needMonsterNumValueLabel.text = string.Format("{0}/{1}", selectMonsterNum, needMonsterNum);
		
		if (selectMonsterNum > 0)
		{
			// リセット選択状態を可水色に
			resetButtonName.SetState(ButtonName.BUTTON_STATE.ENABLE);
		}
		else
		{
			// リセット選択状態を非活性に
			resetButtonName.SetState(ButtonName.BUTTON_STATE.DISABLE);
		}
	}
}
}
