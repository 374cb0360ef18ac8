// Stand-in for NGUI: widgets keep what they are given and draw nothing.
using UnityEngine;

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}
}

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour
{
	public string spriteName = "";
}

public class UIPanel : MonoBehaviour
{
}

public class UIImageButton : MonoBehaviour
{
	public string normalSprite, hoverSprite, pressedSprite;

	// Shows the hover or normal sprite on the button's UISprite
	public void OnHover(bool isOver)
	{
		GetComponent<UISprite>().spriteName = isOver ? hoverSprite : normalSprite;
	}
}
