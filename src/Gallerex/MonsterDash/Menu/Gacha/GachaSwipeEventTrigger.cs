/*
 * Detects a quick leftward swipe from drag messages and runs the onSwipe delegates. Drags sum
 * their deltas and elapsed time, and on drag end a net x below -100 with vertical drift under 300
 * within 1 second counts, so (-150, 40) over 0.4 s triggers it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Gallerex.MonsterDash.Menu.Gacha
{
	public class GachaSwipeEventTrigger : MonoBehaviour
	{
		private readonly float SWIPE_MOVE_X = -100f;
		private readonly float SWIPE_MOVE_H = 300f;
		private readonly float SWIPE_MOVE_TIME = 1f;
		public List<EventDelegate> onSwipe = new List<EventDelegate>();
		public static GachaSwipeEventTrigger current;
	
		private bool isDragging = false;
		private Vector2 delta;
		private float time;
	
		void OnDrag(Vector2 delta)
		{
			if (!isDragging)
			{
				isDragging = true;
				this.delta = delta;
				time = 0;
			}
			else
			{
				this.delta += delta;
				time += Time.deltaTime;
			}
		}
	
		void OnDragEnd()
		{
			if (isDragging)
			{
				isDragging = false;
				if (delta.x < SWIPE_MOVE_X && Mathf.Abs(delta.y) < SWIPE_MOVE_H && time < SWIPE_MOVE_TIME)
					OnSwipe();
			}
		}
	
		void OnSwipe()
		{
			if (current != null) return;
			current = this;
			EventDelegate.Execute(onSwipe);
			current = null;
		}
	}
}
