/*
 * Moves this object to a bottom screen corner, at depth 8 in front of the camera tagged
 * MainCamera, once at start.
 */
using System;
using UnityEngine;

[Serializable]
public class bord : MonoBehaviour
{
	public int type;
	
	private Camera cam;	

	public new virtual void Start()
	{
		this.cam = GameObject.FindGameObjectWithTag("MainCamera").camera;
		// Screen coordinates start at the bottom-left. Type 1 goes to the left corner, type 2 to
		// the right, and any other value leaves the position unchanged.
		if (this.type == 1)
		{
			this.transform.position = this.cam.ScreenToWorldPoint(new Vector3(0, 0, 8));
		}
		else if (this.type == 2)
		{
			this.transform.position = this.cam.ScreenToWorldPoint(new Vector3(Screen.width, 0, 8));
		}
	}

	public new virtual void Main()
	{
	}
}
