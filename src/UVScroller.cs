/*
 * Scrolls the main texture by adding fixed steps to its offset every frame, per frame rather than
 * per second; with positive steps, any value past 1 drops back by 1.
 */
using UnityEngine;

public class UVScroller : MonoBehaviour
{
	public float scrollValueX = 0.01f;
	public float scrollValueY = 0.01f;
	public float scrollX = 0.0f;
	public float scrollY = 0.0f;

	private MeshFilter meshFilter;

	private void Update()
	{
		this.scrollX += this.scrollValueX;
		if (Mathf.Abs (this.scrollX) > 1.0f)
		{
			this.scrollX -= 1.0f;
		}

		this.scrollY += this.scrollValueY;
		if (Mathf.Abs (this.scrollY) > 1.0f)
		{
			this.scrollY -= 1.0f;
		}

		renderer.material.SetTextureOffset ("_MainTex", new Vector2 (this.scrollX, this.scrollY));
	}
}
