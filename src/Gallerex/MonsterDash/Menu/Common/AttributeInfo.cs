/*
 * Shows how each attribute from FIRE through DARK matches, one label per attribute in enum order,
 * as a 1-based number whose font size and color change for CHEAP and POOR.
 */
using System.Collections.Generic;
using UnityEngine;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Menu.Common
{
		public class AttributeInfo : MonoBehaviour
		{
				[SerializeField]
				List<UILabel> attributeValueLabelList;

				void Awake()
				{
				}

				// Use this for initialization
				void Start()
				{
				}

						
				// Update is called once per frame
				void Update()
				{
				}

				public void Initialize(Dictionary<AttributeTypeCode, AttributeMatchCode> attributeMatchCodeMap)
				{
						// Every label is blanked first, so a null map leaves all of them empty.
						attributeValueLabelList.ForEach(label => { label.text = string.Empty; });

						if(attributeMatchCodeMap != null) {
								int index = 0;
								// FIRE..DARK is walked inclusively with index advancing in step.
								// The map needs every type in that range and the list needs that
								// many labels, or indexing throws.
								for(AttributeTypeCode typeCode = AttributeTypeCode.FIRE; typeCode <= AttributeTypeCode.DARK; ++typeCode) {
										var matchCode = attributeMatchCodeMap[typeCode];

										string colorCode = string.Empty;
										
										switch(matchCode) {
										default:
												attributeValueLabelList[index].fontSize = 20;
												colorCode = "[ffffff]";
												break;

										case AttributeMatchCode.CHEAP:
												attributeValueLabelList[index].fontSize = 22;
												colorCode = "[ffe400]";
												break;

										case AttributeMatchCode.POOR:
												attributeValueLabelList[index].fontSize = 24;
												colorCode = "[ff0000]";
												break;
										}
										
										// An underlying code of 0 prints as 1, and [-] closes the
										// color tag.
										attributeValueLabelList[index].text = colorCode + string.Format("{0}", (int)matchCode + 1) + "[-]";
										++index;
								}
						}
				}
		}
}
