using UnityEngine;
namespace Gallerex.MonsterDash.Race
{
	/// <summary>
	/// タイムオーバー関連UI情報のクラス
	/// </summary>
	public class TimeOverInfo : MonoBehaviour
	{
		// タイムオーバー時間のサイズが変わるまでの時間
		readonly float TIME_OVER_TIME_SIZE_TIME = 0.15f;

		// タイムオーバー時間の拡大率
		readonly float TIME_OVER_TIME_SCALE     = 0.2f;

		// タイムオーバーUIオブジェクト
		[SerializeField]
		private GameObject timtOverTimeObject;

		// タイムオーバー時間UIアンカーオブジェクト
		[SerializeField]
		private GameObject timtOverTimeAnchorObject;

		// タイムオーバー時間ラベル
		[SerializeField]
		private UILabel timeOverTimeParam;

		// レースマネージャーへの参照
		private RaceManager raceManager = null;

		// 表示中フラグ
		private bool isShow;

		/// <summary>
		/// 初期化処理
		/// </summary>
		void Awake()
		{
			// 非表示にしておく
			isShow = false;
			timtOverTimeObject.SetActive(false);
		}

		// Use this for initialization
		void Start ()
		{
			// マネージャーへの参照を取得しておく
			raceManager = RaceManager.Instance;
		}
	
		// Update is called once per frame
		void Update ()
		{
			// 表示中でなければ処理しない
			if (isShow == false)
			{
				// Returning here also keeps raceManager, which is only set in Start, from being
				// read before Show.
				return;
			}

			// タイムオーバーまでの時間を取得する
			float timeOverTime = raceManager.getTimeOverTime();

			// タイムオーバーまでの時間の小数部分
			float decimalTime  = timeOverTime - (int)timeOverTime;
			
			// Between x.15 and x.85 the label stays at normal size.
			float scale        = 1.0f;


			// タイムオーバー時間が変わったタイミングで画面演出を行う
			if (timeOverTime == 0)
			{
				// 0秒にしておく
				timeOverTimeParam.text = "0";
			}
			else
			{
				// x.000 - x.150
				if (decimalTime < TIME_OVER_TIME_SIZE_TIME)
				{
					// Scale peaks at 1.2 on each whole second and falls linearly to 1.0 by 0.15 s
					// away on either side, e.g. fraction 0.075 gives 1.1 here, and 0.925 gives 1.1
					// below.
					scale = scale + (TIME_OVER_TIME_SCALE * (1.0f - decimalTime / (TIME_OVER_TIME_SIZE_TIME)));
				}
				else if (decimalTime > (1.0f - TIME_OVER_TIME_SIZE_TIME)) // x.850 - x.999
				{
					scale = scale + (TIME_OVER_TIME_SCALE * (1.0f - (1.0f - decimalTime) / (TIME_OVER_TIME_SIZE_TIME)));
				}

				
				// 演出のスケールを取得する
				Vector3 scaleVector = new Vector3(scale, scale, 1.0f);

				// スケールをかける
				timtOverTimeAnchorObject.transform.localScale = scaleVector;

				// タイムオーバー時間を切り上げて整数で表示する
				timeOverTimeParam.text = ((int)timeOverTime + 1).ToString();
			}
		}

		/// <summary>
		/// 表示処理
		/// </summary>
		public void Show()
		{
			isShow = true;
			timtOverTimeObject.SetActive(true);
		}

		/// <summary>
		/// 非表示処理
		/// </summary>
		public void Hide()
		{
			isShow = false;
			timtOverTimeObject.SetActive(false);
		}
	}
}
