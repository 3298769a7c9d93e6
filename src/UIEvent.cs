/*
 * Shows a text message by activating this panel, and on enable resets the cursor when RM.code is
 * set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIEvent : MonoBehaviour
{
	public Text text;
	public RawImage picture;

	public void OnEnable ()
	{
		if (RM.code != null)
			Cursor.SetCursor (RM.code.cursorNormal, Vector2.zero, CursorMode.Auto);
	}

	public void ShowEvent (string _text)
	{
		gameObject.SetActive (true);
		text.text = _text;
	}
}
