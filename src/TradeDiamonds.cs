/*
 * Credits Amount onto the stored rubins count through DiamonsAdd's animation, and opens the
 * trade-hearts panel.
 */
using UnityEngine;

public class TradeDiamonds : MonoBehaviour {

	public Transform PanelTradeHearts;

	public void TradeApply(int Amount)
	{
		GetComponent<DiamonsAdd>().StartAnimate(Amount);
		PlayerPrefs.SetInt("rubins", GL.AmountsAlmazFull + Amount);
	}

	public void OpenTradeHearts()
	{
		PanelTradeHearts.gameObject.SetActive(true);
	}
}
