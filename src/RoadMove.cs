using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RoadMove : MonoBehaviour {

	public Renderer quadRenderer;
	public float speedForUI;
	public List<float> roadSpeed;
	float moveSpeed;
	public void SetSpeedForUI()
	{
		moveSpeed = speedForUI;
	}
	
	void Update () {
		
		// The offset is absolute time times speed, so a speed change shifts the texture at once.
		Vector2 priceOffset = new Vector2(0, Time.time * moveSpeed);
		quadRenderer.material.mainTextureOffset = priceOffset;
	}

	public void Set(int index)
	{
		moveSpeed = roadSpeed[index];
	}
}
