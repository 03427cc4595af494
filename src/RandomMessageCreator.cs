/*
 * On start, shows one message picked at random from a fixed static array on this object's UILabel.
 * It then asks the scene's MessageMoveOut to update its position.
 */
using UnityEngine;

public class RandomMessageCreator : MonoBehaviour {

    private UILabel label;
    private MessageMoveOut messageMoveOut;

	void Start () {
		label=this.GetComponent<UILabel>();
		messageMoveOut=GameObject.FindObjectOfType<MessageMoveOut>();
		changeMessage();
	}

	//メッセージを更新する
	private void changeMessage(){
		// The integer Random.Range excludes its upper bound, so with six messages the index runs
		// from 0 to 5.
		var index=Random.Range(0,messageArray.Length);
		var currentMessage=messageArray[index];
		label.text=currentMessage;
		label.width=0;
		label.MakePixelPerfect();
		messageMoveOut.updatePosition();
	}

	//負荷節約のため、ゲーム開始時に固定長配列で管理
	private static string[]  messageArray=new string[]{
		"本日のみ！！ガチャ★５以上確定！！",
		"スキルアップ確率２倍！9/1まで",
		"Hello, World!",
        "天然ミネラル成分が白く結晶化し、浮遊することがありますが、品質に問題はありません。",
        "開栓後はすぐにお飲みください。",
        "凍らせないでください。内容液が膨張し、容器が破損する場合があります。",


	};
}
