// Stand-in for the NGUI widgets, which can't be had here: a label's text and a button's state,
// with nothing drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UIButton : MonoBehaviour
{
	public Color defaultColor;
}
