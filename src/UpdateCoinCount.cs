/*
 * Mirrors StaticVariables.iTotalCoins into a UI label, rewriting the text only on frames when the
 * total differs from the cached value.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateCoinCount : MonoBehaviour
{

	public Text _CoinText;
	int currentCoinVal = -1;

	void OnAwake ()
	{
		currentCoinVal = StaticVariables.iTotalCoins;
		_CoinText.text = "" + currentCoinVal;

	}

	void Update ()
	{
		if (currentCoinVal != StaticVariables.iTotalCoins) {
			currentCoinVal = StaticVariables.iTotalCoins;
			_CoinText.text = "" + currentCoinVal;
		}
	}

}
