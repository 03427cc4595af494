/*
 * アクションタイプを持つエフェクト
*/
using UnityEngine;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Race
{
    public class EffectLifeTimeB : EffectBase
    {
        // エフェクトのメイン向けを挿入しておく。
        [SerializeField]
        private GameObject[] attrTypeObjectList;

        [SerializeField]
        private LwfLoadSetting[] attrTypeLwfList;

        private AttributeTypeCode attrType;

        private LwfLoadSetting mainLwf;

        /// <summary>
        /// 終了処理
        /// </summary>
        public override void Finish()
        {
            // mainLwf is set only by SetType, so SetType must run with a matching non-null entry
            // before Finish.
            mainLwf.FinishLwfSkip();
        }

        /// <summary>
        /// タイプ変更
        /// </summary>
        /// <param name="attrType"></param>
        public void SetType(AttributeTypeCode attrType)
        {
            // Keeps only the entry whose index equals the attribute's integer value. Every other
            // non-null object is hidden, and the LWF at the same index becomes mainLwf, so both
            // arrays must share one order.
            this.attrType = attrType;

            for (int i = 0; i < this.attrTypeObjectList.Length; i++)
            {
                if (this.attrTypeObjectList[i] != null)
                {
                    if ((int)this.attrType != i)
                    {
                        attrTypeObjectList[i].SetActive(false);
                    }
                    else
                    {
                        mainLwf = this.attrTypeLwfList[i];
                    }
                }
            }
        }
    }
}
