/*
 * Fails the level as soon as this object touches a collider tagged Ground.
 */
using UnityEngine;

public class DropOnGround : MonoBehaviour
{
	void Start ()
	{
	}

	void Update ()
	{
	}

	public void OnCollisionEnter(Collision other)
	{
		if (other.collider.tag == "Ground")
		{
			Debug.Log("failed");
			GameManager.LevelFailed();
			
		}
	}


}
