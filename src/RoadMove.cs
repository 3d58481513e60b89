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
		
		// The offset advances by this frame's distance, so a speed change only changes the pace.
		Vector2 offset = quadRenderer.material.mainTextureOffset + new Vector2(0, Time.deltaTime * moveSpeed);
		quadRenderer.material.mainTextureOffset = offset;
	}

	public void Set(int index)
	{
		moveSpeed = roadSpeed[index];
	}
}
