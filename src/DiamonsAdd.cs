/*
 * Shows a diamond reward panel with the amount and a sound. After 2.8 s it adds the amount to
 * GL.AmountsAlmazFull and hides the panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DiamonsAdd : MonoBehaviour {
	
	public Transform PanelAnimDiam;
	public Text textAmountDiamonds;
	public AudioSource Trade_sound_rubins;
	
	public void StartAnimate(int Amount)
	{
		PanelAnimDiam.gameObject.SetActive(true);
		StartCoroutine(SetApply(Amount));
		textAmountDiamonds.text = Amount.ToString();
		Trade_sound_rubins.Play();
	}
	
	IEnumerator SetApply(int Amount)
	{
		yield return new WaitForSeconds(2.8f);
		
		GL.AmountsAlmazFull += Amount;
		PanelAnimDiam.gameObject.SetActive(false);
	}
}
