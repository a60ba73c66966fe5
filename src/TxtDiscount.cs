/*
 * Holds a sale SKU string set on the component and a private TextMesh field, with no behaviour.
 */
using UnityEngine;

public class TxtDiscount : MonoBehaviour {
	public string skuSale;
	TextMesh mesh;
}
