/*
 * Shows the saved kill record: Awake reads the HighInimigosMortos pref (0 if never saved) into
 * both the text and MaxInimigosMortos.
 */
using UnityEngine;

[System.Serializable]
public class Record : MonoBehaviour
{
	public GUIText Maxcontinimigosmortos;

	public int MaxInimigosMortos;



	public virtual void  Awake ()
	{
			Maxcontinimigosmortos.text =PlayerPrefs.GetInt("HighInimigosMortos").ToString();
		MaxInimigosMortos = PlayerPrefs.GetInt("HighInimigosMortos");
	}

	public virtual void  Start ()
	{
	}

	public virtual void  Update ()
	{
	}

	public virtual void Main ()
	{
	}
}
