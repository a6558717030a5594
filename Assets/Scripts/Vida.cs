using UnityEngine;

[System.Serializable]
public class Vida : MonoBehaviour
{
	// The life display: its own count, lowered by PlayerMovimentacao.MenosVida.
	public int vida;

	public virtual void  Update ()
	{
		guiText.text = vida.ToString();
	}
}
