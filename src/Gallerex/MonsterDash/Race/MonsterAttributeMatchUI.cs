/*
 * Shows, in a grid, an icon for each attribute that this monster's match table rates above a set
 * threshold. The monster's own attribute is always hidden.
 */
using UnityEngine;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Codes;
using System.Collections.Generic;

namespace Gallerex.MonsterDash.Race
{
    public class MonsterAttributeMatchUI : MonoBehaviour {
        /// <summary>
        /// Indexed by the integer value of AttributeTypeCode, so there must be one element for
        /// every code the match map can hold; codes missing from the map keep their previous state.
        /// </summary>
        [SerializeField] private GameObject[] attributeObj;
        [SerializeField] private UIGrid grid;

        /// <summary>
        /// Match codes whose integer value is above this constant show their icon; for example, a
        /// code of 2 shows and a code of 1 hides.
        /// </summary>
        private readonly int ATTRIBUTE_DISP_CHECK = 1;
        
        public void Initialize( MonsterMasterPacket master )
        {
            if( master == null )
            {
                // A null master leaves every icon exactly as it was.
                return;
            }
            
            // 相性を反映
            foreach (KeyValuePair<AttributeTypeCode, AttributeMatchCode> pair in master.attributeMatchCodeMap)
            {
                // 主属性オブジェクトは非表示
                if (master.attributeTypeCode == pair.Key)
                { 
                    attributeObj[(int)pair.Key].SetActive(false);
                }
                
                // 相性が有利以上の場合はアイコンを表示する
                else if ((int)pair.Value > ATTRIBUTE_DISP_CHECK)
                {
                    attributeObj[(int)pair.Key].SetActive(true);
                }
                else
                {
                    attributeObj[(int)pair.Key].SetActive(false); // 相性が有利以上でない場合はアイコンを非表示
                }
            }
            
            // 再表示
            grid.Reposition();
        }
    }
}
