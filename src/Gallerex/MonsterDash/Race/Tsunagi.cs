/*
 * Builds a piece with two attribute blocks side by side and places it at a given X on the course.
 * Initialize instantiates the block for each side under body, then moves this object to (position,
 * 0, 0).
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Race
{
    public class Tsunagi : MonoBehaviour
    {
        /// <summary>
        /// 部品の親となる。
        /// </summary>
        [SerializeField]
        private GameObject body;

        /// <summary>
        /// つなぎに使用する地形ブロック
        /// </summary>
        [SerializeField]
        private List<Course.MapObject> parts;

        /// <summary>
        /// 左側ブロックの位置
        /// </summary>
        [SerializeField]
        private float posLeftHand = 0.03f;
        
        /// <summary>
        /// 右側ブロックの位置
        /// </summary>
        [SerializeField]
        private float posRightHand = -0.03f;

        public void Initialize(float position, AttributeTypeCode leftHand, AttributeTypeCode rightHand)
        {
            this.InstantiateAttributeBlock((int)leftHand, this.posLeftHand);
            this.InstantiateAttributeBlock((int)rightHand, this.posRightHand);
            this.transform.position = new Vector3(position, 0.0f, 0.0f);
        }

        private void InstantiateAttributeBlock(int attr, float pos)
        {
			// parts is indexed by the attribute code's integer value, so its order must follow the
			// code values.
			UnityEngine.Object attrBlock = parts[attr].Value;
            GameObject block = Instantiate(attrBlock, Vector3.zero, body.transform.rotation) as GameObject;
            block.transform.parent = body.transform;
            block.transform.localScale = Vector3.one;
            // Each block takes body's rotation, unit scale and a local X offset of posLeftHand or
            // posRightHand.
            block.transform.localPosition = new Vector3(pos, 0.0f, 0.0f);
        }
    }
}
