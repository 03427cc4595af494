/*
 * Shows one random localized tip with one of two icons, chosen again each time the panel goes from
 * hidden to shown, and hides it on request.
 */
using UnityEngine;
using Gallerex.Sdk.NguiEx;
using Gallerex.MonsterDash.Common.Data;


namespace Gallerex.MonsterDash.Common
{
	public class TipsUI : MonoBehaviour {

        [SerializeField]
        private GameObject TipsObject;

        [SerializeField]
        private UILabel TipsTitleLabel;

        [SerializeField]
        private UILabel TipsDetailLabel;

        [SerializeField]
        private GameObject TipsIcon1;

        [SerializeField]
        private GameObject TipsIcon2;

        /// <summary>
        /// Random.Range(1,101) gives 1 to 100 inclusive, so values 1 to 5 show the second icon, a
        /// 5% chance.
        /// </summary>
        private readonly int ICON_CHEANGE_PERCENT = 5;

        private readonly string TIPS_NUM_KEY = "Tips_Num"; 
        private readonly string TIPS_TITLE_PREFIX   = "Tips_Title";
        private readonly string TIPS_DETAIL_PREFIX  = "Tips_Detail";
	
        private void Awake()
        {
            // Hidden on Awake so the panel always starts hidden.
            Hide();
        }

		// Use this for initialization
		void Start () {
		}
		
		// Update is called once per frame
		void Update () {
		}

        //! ティップス表示
        public void Show(){

            // Does nothing while already visible, so repeated calls keep the current tip and icon.
            if( !TipsObject.activeSelf ){
                //Tips番号
                int tipsMasterNum   = int.Parse(ExLocalization.Get(TIPS_NUM_KEY));
                int tipsNum         = Random.Range(1, tipsMasterNum + 1);

                //Tipsテキスト
                TipsTitleLabel.text  = ExLocalization.Get(TIPS_TITLE_PREFIX  + tipsNum);
                TipsDetailLabel.text = ExLocalization.Get(TIPS_DETAIL_PREFIX + tipsNum);


                //アイコン出現番号
                int iconNum = Random.Range(1,101);

                //アイコン変更
                if(iconNum <= ICON_CHEANGE_PERCENT){
                    TipsIcon1.SetActive(false);
                    TipsIcon2.SetActive(true);
                }else{
                    TipsIcon1.SetActive(true);
                    TipsIcon2.SetActive(false);
                }

                //表示
                TipsObject.SetActive(true);
            }
        }

        //! ティップス非表示
        public void Hide(){
            TipsObject.SetActive(false);
        }

	}
}
