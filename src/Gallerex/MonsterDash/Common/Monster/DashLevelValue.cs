/*
 * Shows a monster's dash rating as a level display (one sprite, a row of grid items shown or
 * hidden, or a row of on/off sprites) plus an optional number label. SetValue takes an explicit
 * level or derives one from the value with CalcDashLevel, then redraws the display that spriteType
 * selects. SetColor and SetAlpha then tint those same sprites.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Gallerex.MonsterDash.Common.Monster {
	
	public class DashLevelValue : MonoBehaviour {
		
		private const string DASH_LEVEL_ON_SPRITE_FORMAT = "DashLevel{0:D2}";
		
		private const string DASH_LEVEL_OFF_SPRITE_FORMAT = "DashLevelOff{0:D2}";
		
		[SerializeField]
		private SPRITE_TYPE spriteType;
		
		[SerializeField]
		private List<GameObject> spriteObjList;
		
		[SerializeField]
		private UIGrid spriteGrid;
		
		[SerializeField]
		private UISprite dashLevelSprite;
		
		[SerializeField]
		private UILabel dashValueLabel;
		
		private int dashLevel = -1;
		
		private int dashValue = -1;
		
		private Color color = Color.white;
		
		private void Update () {}
		
		public void SetValue(int dashLevel, int dashValue) {
			// Passing -1 as the level means derive it from the value; for example SetValue(-1, 25)
			// stores level 4 via CalcDashLevel.
			this.dashLevel = dashLevel != -1 ? dashLevel : CalcDashLevel(dashValue);
			this.dashValue = dashValue;
			
			if (dashLevelSprite != null) {
				int levelIdx = 1;
				if (this.dashLevel != -1) {
					switch (spriteType) {
					case SPRITE_TYPE.SPRITE:
						dashLevelSprite.enabled = true;
						// D2 pads to two digits, so level 4 selects sprite DashLevel04.
						dashLevelSprite.spriteName = string.Format(DASH_LEVEL_ON_SPRITE_FORMAT, this.dashLevel);
						break;
					case SPRITE_TYPE.GRID:
						foreach (var obj in spriteObjList) {
							// levelIdx counts list positions from 1, so level 4 with six objects
							// shows the first four and hides the last two.
							if (levelIdx <= this.dashLevel) {
								obj.SetActive(true);
							} else {
								obj.SetActive(false);
							}
							levelIdx++;
						}
						// The set of active children has just changed, so the grid is asked to lay
						// them out again.
						spriteGrid.repositionNow = true;
						spriteGrid.Reposition();
						break;
					case SPRITE_TYPE.GRID_SWITCH_SPRITE:
						foreach (var obj in spriteObjList) {
							var sprite = obj.GetComponent<UISprite>();
							if (levelIdx <= this.dashLevel) {
								// Each slot gets its own numbered on or off sprite; for example
								// level 2 over three slots gives DashLevel01, DashLevel02 and
								// DashLevelOff03.
								sprite.spriteName = string.Format(DASH_LEVEL_ON_SPRITE_FORMAT, levelIdx);
							} else {
								sprite.spriteName = string.Format(DASH_LEVEL_OFF_SPRITE_FORMAT, levelIdx);
							}
							levelIdx++;
						}
						spriteGrid.repositionNow = true;
						spriteGrid.Reposition();
						break;
					default :
						break;
					}
				} else {
					switch (spriteType) {
					case SPRITE_TYPE.SPRITE:
						dashLevelSprite.enabled = false;
						break;
					case SPRITE_TYPE.GRID:
						spriteObjList.ForEach(obj => {obj.SetActive(false); });
						spriteGrid.repositionNow = true;
						spriteGrid.Reposition();
						break;
					case SPRITE_TYPE.GRID_SWITCH_SPRITE:
						spriteObjList.ForEach(obj => {obj.GetComponent<UISprite>().spriteName = string.Format(DASH_LEVEL_OFF_SPRITE_FORMAT, levelIdx); });
						spriteGrid.repositionNow = true;
						spriteGrid.Reposition();
						break;
					default :
						break;
					}
				}
			}
			
			if (dashValueLabel != null) {
				// Exactly 50 shows a yellow MAX using NGUI colour markup, and -1 clears the label;
				// any other value, including one above 50, is printed as a number.
				if (this.dashValue == 50) {
					dashValueLabel.text = "[ffff00]MAX[-]";
				} else if (this.dashValue != -1) {
					dashValueLabel.text = string.Format("{0}", this.dashValue);
				} else {
					dashValueLabel.text = string.Empty;
				}
			}
		}
		
		public void SetColor(Color color) {
			this.color = color;
			// Both grid modes tint each list object, so every object needs a UISprite component.
			if (spriteType == SPRITE_TYPE.SPRITE) {
				dashLevelSprite.color = color;
			}
			else {
				spriteObjList.ForEach(obj => { obj.GetComponent<UISprite>().color = color; });
			}
		}
		
		public void SetAlpha(float alpha) {
			if (spriteType == SPRITE_TYPE.SPRITE) {
				dashLevelSprite.alpha = alpha;
			}
			else if (spriteType == SPRITE_TYPE.GRID || spriteType == SPRITE_TYPE.GRID_SWITCH_SPRITE) {
				spriteObjList.ForEach(obj => { obj.GetComponent<UISprite>().alpha = alpha; });
			}
		}
		
		/// <summary>
		/// Maps the value onto levels 0 to 6 using thresholds 1, 5, 10, 20, 30 and 50; for example
		/// 9 gives 2, and 0 or any negative value gives 0.
		/// </summary>
		private int CalcDashLevel(int dashValue) {
			if (dashValue >= 50) return 6;
			if (dashValue >= 30) return 5;
			if (dashValue >= 20) return 4;
			if (dashValue >= 10) return 3;
			if (dashValue >= 5) return 2;
			if (dashValue >= 1) return 1;
			return 0;
		}
        
		private enum SPRITE_TYPE {
            SPRITE,
        	GRID,
			GRID_SWITCH_SPRITE
    	}
	}
	
}
