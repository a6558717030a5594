using UnityEngine;

[System.Serializable]
public class GameOver : MonoBehaviour
{
	// Set by PlayerMovimentacao.Morte; the menu's label shows only while it is true.
	public bool show;

	public virtual void  Update ()
	{
		guiText.enabled = show;
	}
}
