/*
 * One grid cell, holding its grid position, its EMPTY, FOOD or FILLED state and a matching sprite,
 * which Controller switches as the snake moves.
 */
using UnityEngine;

public class Square : MonoBehaviour
{
	public static int EMPTY = 0;
	public static int FOOD = 1;
	public static int FILLED = 2;

	public Vector2 pos;
	public int state = EMPTY;

	public void Set(int x, int y)
	{
		// Centers the grid: width 20 and size 36 put x 0 at (0.5 - 10) * 36 = -342 and x 19 at
		// 342.
		transform.localPosition = new Vector3(x + 0.5f - Controller.GRID_SIZE_WIDTH * 0.5f ,
		                                      y + 0.5f - Controller.GRID_SIZE_HEIGHT * 0.5f, 0) * Controller.SQUARE_SIZE;
		GetComponent<UISprite>().spriteName = "empty";

		pos = new Vector2(x, y);
	}

	public void Fill()
	{
		GetComponent<UISprite>().spriteName = "head";
		state = FILLED;
	}

	public void Reset()
	{
		GetComponent<UISprite>().spriteName = "empty";
		state = EMPTY;
	}

	public void Eat()
	{
		GetComponent<UISprite>().spriteName = "head";
		state = FILLED;
	}

	public void BecomeFood()
	{
		GetComponent<UISprite>().spriteName = "food";
		state = FOOD;
	}

	public void BackToSquare()
	{
		GetComponent<UISprite>().spriteName = "square";
	}
}
