/*
 * Makes a cell blink after a collision by swapping its sprite between food and square every 0.3
 * seconds until CancelChangeSprite stops it.
 */
using UnityEngine;

public class Die : MonoBehaviour
{
	private UISprite sprite;

	void OnEnable()
	{
		sprite = GetComponent<UISprite>();
	}

	public void StartChangeSprite()
	{
		InvokeRepeating("ChangeSprite", 0, 0.3f);
	}

	void ChangeSprite()
	{
		if(sprite.spriteName == "food")
		{
			sprite.spriteName = "square";
		}
		else
		{
			sprite.spriteName = "food";
		}
	}

	public void CancelChangeSprite()
	{
		CancelInvoke ("ChangeSprite");
	}
}
