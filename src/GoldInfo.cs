using UnityEngine;

/// <summary>
/// A pack of stars for sale: MenuControl reads it from the compra button or the button's parent.
/// </summary>
public class GoldInfo : MonoBehaviour
{
	public int amount;
	public string productName;
}
