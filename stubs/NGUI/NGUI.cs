// Stand-in for the NGUI engine asset (not NGUI itself): the label and sprite widgets as plain
// components, and adding a copy of a prefab under a parent.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
}

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject child = Object.Instantiate(prefab) as GameObject;
		child.transform.parent = parent.transform;
		return child;
	}
}
