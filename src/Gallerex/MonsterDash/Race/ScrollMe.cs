/*
 * Lets the player drag a monster icon up and down between baseValue and limitValue. When the icon
 * is let go, it either springs back, or, if it was pulled at least 30% of that span, it fires a
 * dash or a runner switch through the RaceManager. OnDrag moves and clamps the object and starts
 * the drag state: arrow sprite, drag sound and recorded race status. Each frame, Update grows the
 * power arrow with the pull rate, shakes the parent and toggles the change effects; it ends the
 * drag when the press is lifted or the race leaves the draggable statuses. OnDragEnd tweens the
 * icon back, calls the shared delegates bound by Init, and stops effects and sound. Init must run
 * after Start, because it reads the raceManager that Start assigns.
 */
using UnityEngine;
using Gallerex.MonsterDash.Manager;

namespace Gallerex.MonsterDash.Race
{
	public class ScrollMe : MonoBehaviour
	{
		/// <summary>
		/// Fraction of the pull span at or above which a release counts as an action. For example,
		/// with baseValue 0 and limitValue -60, the icon must reach y -18 or lower.
		/// </summary>
		private static readonly float ACTION_RANGE = 0.3f;
		
		[SerializeField]
		private MonsterDragUI monsterDragUI;
		[SerializeField]
		private GameObject functionTargetObject;
		
		private RaceManager raceManager;
		/// <summary>
		/// Static, so every ScrollMe shares these delegates. Start sets them to null and Init
		/// creates them only when null, so the first Init after a Start binds them for all
		/// instances.
		/// </summary>
		private static RaceManager.ChangeRunner changeRunner;
		private static RaceManager.DelegateStartDash startDash;
		private int playerLaneNum;
		
		/// <summary>
		/// Rest height and upper clamp of the icon. limitValue is the lower clamp. The pull rate
		/// divides by their distance, so the two must differ.
		/// </summary>
		[SerializeField]
		private float baseValue;
		[SerializeField]
		private float limitValue = -60f;
		
		[SerializeField]
		private TweenPosition changeTween;
		[SerializeField]
		private TweenPosition normalTween;
		[SerializeField]
		private UISprite powerArrowSprite;
		[SerializeField]
		private Vector3 powerArrowScaleFrom = new Vector3(1.0f, 1.0f, 1.0f);
		[SerializeField]
		private Vector3 powerArrowScaleTo = new Vector3(0.7f, 2.0f, 1.0f);
		[SerializeField]
		private DragedMask dragedMask;
		
		private float powerArrowSpriteBaseHeight;
		private float powerArrowSpriteBaseWidth;
		private bool isDrag = false;
		/// <summary>
		/// Race status captured when the drag began, which lets DragCheck accept a runner's drag
		/// begun before the start even after the status has moved to Running. It is Invalid when no
		/// drag is in progress.
		/// </summary>
		private RaceManager.RaceStatus dragedRaceStatus = RaceManager.RaceStatus.Invalid;
		/// <summary>
		/// Countdown between shakes. A random x offset is applied only on the frame it is picked;
		/// on the other frames the parent returns to zero.
		/// </summary>
		private float shakeTime;
		private bool isPressed = false;
		/// <summary>
		/// Handle returned by PlaySe for the drag sound. It is -1 when no sound is held, and every
		/// stop path resets it to -1.
		/// </summary>
		private int dragSeIndex = -1;

		// Use this for initialization
		void Start () 
		{
			raceManager = RaceManager.Instance.GetComponent<RaceManager>();
			// Cleared so that the next Init rebinds them to the current RaceManager.
			changeRunner = null;
			startDash = null;
			isDrag = false;
			dragedRaceStatus = RaceManager.RaceStatus.Invalid;
			powerArrowSprite.enabled = false;
			
			// Unscaled arrow size, kept so Update scales from it every frame instead of
			// compounding the scaling.
			powerArrowSpriteBaseWidth = powerArrowSprite.width;
			powerArrowSpriteBaseHeight = powerArrowSprite.height;
			
			if(dragedMask != null)
			{
				dragedMask.Init();
			}
		}
		
		public void Init()
		{
			// The lane is cached for later changeRunner calls.
			playerLaneNum = raceManager.GetUserPlayer().Lane;
			if(changeRunner == null)
			{
				changeRunner = new RaceManager.ChangeRunner(raceManager.OnMonsterSwitchButtonClick);
			}
			
			if(startDash == null)
			{
				startDash = new RaceManager.DelegateStartDash(raceManager.StartDash);
			}
			
			isDrag = false;
			dragedRaceStatus = RaceManager.RaceStatus.Invalid;
			powerArrowSprite.enabled = false;
			
			if(dragedMask != null)
			{
				dragedMask.Init();
			}
			
			// Stops a drag sound left over from earlier use and clears its handle.
			SoundManager.Instance.StopSe(dragSeIndex);
			dragSeIndex = -1;
		}
		
		/// <summary>
		/// A runner drag is accepted during MoveStartLine, ReadyToRun or RaceStart, and during
		/// Running only if it began in one of those statuses. A non-runner drag is accepted only
		/// during Running. Any other case gives false.
		/// </summary>
		private bool DragCheck()
		{
			if(raceManager != null)
			{
				switch(raceManager.Status)
				{
					case RaceManager.RaceStatus.Running:
					
						if(monsterDragUI.IsRunner)
						{
							switch(dragedRaceStatus)
							{
								case RaceManager.RaceStatus.MoveStartLine:
								case RaceManager.RaceStatus.ReadyToRun:
								case RaceManager.RaceStatus.RaceStart:
									return true;
									
								default:
									return false;
							}
						}
						else
						{
							return true;
						}
						
					case RaceManager.RaceStatus.MoveStartLine:
					case RaceManager.RaceStatus.ReadyToRun:
					case RaceManager.RaceStatus.RaceStart:
					
						if(monsterDragUI.IsRunner)
						{
							return true;
						}
						else
						{
							return false;
						}
						
					default:
						return false;
				}
			}
			else
			{
				return false;
			}
		}
		
		/// <summary>
		/// True once the race is outside the statuses in which a drag can happen, or when there is
		/// no manager; Update then ends a live drag.
		/// </summary>
		private bool DragReleaseCheck()
		{
			if(raceManager != null)
			{
				switch(raceManager.Status)
				{
					case RaceManager.RaceStatus.WaitingForOtherPlayers:
					case RaceManager.RaceStatus.MoveStartLine:
					case RaceManager.RaceStatus.ReadyToRun:
					case RaceManager.RaceStatus.RaceStart:
					case RaceManager.RaceStatus.Running:
						return false;
				}
			}
			
			return true;
		}

		// Update is called once per frame
		void Update()
		{
			if(DragReleaseCheck() && isDrag)
			{
				OnDragEnd();
			}
			
			if(isDrag)
			{
				// A lifted press ends the drag here even if no drag-end call arrived.
				if(!isPressed)
				{
					OnDragEnd();
				}
				else
				{
					Vector3 shake = Vector3.zero;
					
					// Example: base 0, limit -60, y -30 gives 30/60 = 0.5.
					float total = Mathf.Abs(limitValue - baseValue);
					float current =  Mathf.Abs(transform.localPosition.y - baseValue);
					
					float rate = current / total;
					
					if(rate >= ACTION_RANGE)
					{
						if(shakeTime <= 0)
						{
							// The int overload of Random.Range yields whole numbers from -5 to 4.
							float shakeX = Random.Range(-5, 5);
							
							shake.x = shakeX;
							
							shakeTime = 0.1f;
						}
						else
						{
							shakeTime -= Time.deltaTime;
						}
						
						
						// Change effects appear only once the race has started; a pull before the
						// start shows only the arrow.
						if(raceManager.Status == RaceManager.RaceStatus.Running || raceManager.Status == RaceManager.RaceStatus.RaceStart)
						{
							// The icon position is converted into the UI camera's local space and
							// used as the local position of the effects.
							Vector3 worldPoint = raceManager.RaceUI.UICamera.transform.InverseTransformPoint(monsterDragUI.IconObject.transform.position);
							raceManager.RaceUI.ChangeEffectSave.transform.localPosition = worldPoint;
							
							if(!raceManager.RaceUI.ChangeEffectSave.isPlaying)
							{
								raceManager.RaceUI.ChangeEffectSave.Play();
							}
							
							if(!raceManager.RaceUI.ChangeLineEffect.IsPlaying)
							{
								raceManager.RaceUI.ChangeLineEffect.SetPosition(worldPoint);
								raceManager.RaceUI.ChangeLineEffect.PlayLoop();
							}
							
							// The mask's active flag stands in for its playing state: PlayLoop
							// runs only while it is inactive, and Init runs only while it is
							// active.
							if(dragedMask != null && !dragedMask.gameObject.activeSelf)
							{
								dragedMask.PlayLoop();
							}
						}
					}
					else
					{
						// Falling back under the threshold cancels every cue started above it.
						if(raceManager.RaceUI.ChangeEffectSave.isPlaying)
						{
							raceManager.RaceUI.ChangeEffectSave.Stop();
						}
						
						if(raceManager.RaceUI.ChangeLineEffect.IsPlaying)
						{
							raceManager.RaceUI.ChangeLineEffect.Stop();
						}
						
						if(dragedMask != null && dragedMask.gameObject.activeSelf)
						{
							dragedMask.Init();
						}
					}
					
					
					// The parent is shaken rather than this object, so the y position that the
					// rate is read from is not disturbed.
					transform.parent.transform.localPosition = shake;
					
					// The arrow size is interpolated linearly by the rate, and the int casts
					// truncate the results.
					Vector3 sizeRange = powerArrowScaleTo - powerArrowScaleFrom;
					sizeRange *= rate;
					
					powerArrowSprite.width = (int)(powerArrowSpriteBaseWidth * (powerArrowScaleFrom.x + sizeRange.x));
					powerArrowSprite.height = (int)(powerArrowSpriteBaseHeight * (powerArrowScaleFrom.y + sizeRange.y));
				}
			}
			else
			{
				if(dragSeIndex != -1)
				{
					SoundManager.Instance.StopSe(dragSeIndex);
					dragSeIndex = -1;
				}
			}
		}

		private void OnPress(bool pressed)
		{
			isPressed = pressed;
		}
		
		private void OnDragEnd()
		{
			// While a return tween runs, the release only stops the sound. isDrag stays set, so
			// Update keeps calling this method until neither tween is enabled.
			if(changeTween.enabled || normalTween.enabled)
			{
				if(dragSeIndex != -1)
				{
					SoundManager.Instance.StopSe(dragSeIndex);
					dragSeIndex = -1;
				}
				return;
			}
			
			// Cleared when the switch is handed to functionTargetObject, so the change line effect
			// keeps playing.
			bool changeEffectFlag = true;
			
			isDrag = false;
			powerArrowSprite.enabled = false;
			
			// Removes any shake offset left on the parent.
			transform.parent.transform.localPosition = Vector3.zero;
			
			if(DragCheck())
			{
				// ロスト位置判定
				float total = Mathf.Abs(limitValue -  baseValue);
				float current = Mathf.Abs(gameObject.transform.localPosition.y - baseValue);
				
				float rate = current / total;
				
				if(rate >= ACTION_RANGE)
				{
					// サイン入れ替えもしくはチェンジダッシュ
					changeTween.from = gameObject.transform.localPosition;
					// Only the y of the target is set; x and z keep their serialized values.
					changeTween.to.y = baseValue;
					changeTween.ResetToBeginning();
					changeTween.enabled = true;
					
					raceManager.RaceUI.ChangeLineEffect.SetPosition(gameObject.transform.localPosition);
						
					// Both branches test IsRunner, so at most one fires: a runner's pull starts
					// the dash, and a non-runner's pull requests a switch if RaceManager allows
					// one.
					if(startDash != null && monsterDragUI.IsRunner)
					{
						// チェンジダッシュ
						startDash();
					}
					
					if(changeRunner != null && !monsterDragUI.IsRunner && raceManager.IsRunnerSwitchable())
					{
						changeRunner(playerLaneNum, monsterDragUI.IndexUI, false);
						
						if(functionTargetObject != null)
						{
							changeEffectFlag = false;
							// The drag UI is passed on by name-based message, so the receiver
							// needs a method named OnChangeRunner.
							functionTargetObject.SendMessage("OnChangeRunner", monsterDragUI);
						}
					}
					
					if(dragedMask != null && dragedMask.gameObject.activeSelf)
					{
						dragedMask.PlayEnd();
					}
				}
				else
				{
					// 元に位置に戻す
					normalTween.from = gameObject.transform.localPosition;
					normalTween.to.y = baseValue;
					normalTween.ResetToBeginning();
					normalTween.enabled = true;
					
					if(dragedMask != null && dragedMask.gameObject.activeSelf)
					{
						dragedMask.Init();
					}
				}
			}
			else
			{
				normalTween.from = gameObject.transform.localPosition;
				normalTween.to.y = baseValue;
				normalTween.ResetToBeginning();
				normalTween.enabled = true;
				
				if(dragedMask != null && dragedMask.gameObject.activeSelf)
				{
					dragedMask.Init();
				}
			}
			
			// Cleared so the next drag records a fresh status.
			dragedRaceStatus = RaceManager.RaceStatus.Invalid;
			raceManager.RaceUI.ChangeEffectSave.Stop();
			
			if(changeEffectFlag)
			{
				raceManager.RaceUI.ChangeLineEffect.Stop();
			}
			
			if(dragSeIndex != -1)
			{
				SoundManager.Instance.StopSe(dragSeIndex);
				dragSeIndex = -1;
			}
		}
		
		/// <summary>
		/// Moves the icon by delta.y and clamps it. With base 0 and limit -60, y -55 plus -10 gives
		/// -60; a move past 0 gives 0. Moves are ignored while a return tween runs, and the first
		/// accepted move starts the drag.
		/// </summary>
		private void OnDrag(Vector2 delta)
		{
			if(DragCheck() && !changeTween.enabled && !normalTween.enabled)
			{
				Vector3 moveValue = gameObject.transform.localPosition;
				moveValue.y += delta.y;
				
				if(limitValue > moveValue.y)
				{
					moveValue.y = limitValue;
				}
				else if(baseValue < moveValue.y)
				{
					moveValue.y = baseValue;
				}
				
				gameObject.transform.localPosition = moveValue;
				
				if(!isDrag)
				{
					isDrag = true;
					dragedRaceStatus = raceManager.Status;
					powerArrowSprite.enabled = true;
					dragSeIndex = SoundManager.Instance.PlaySe("se13", true, 1);
				}
			}
		}
	}
}
