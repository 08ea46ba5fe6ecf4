/*
 * Writes the current GlobalInf.money value into moneyVal as plain text.
 */
using UnityEngine;
public class MoneyUIController : MonoBehaviour {
	public GUIText moneyVal;
	public void SetMoney () {
		this.moneyVal.text = string.Empty + GlobalInf.money;
	}
}
