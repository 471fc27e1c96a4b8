using UnityEngine;

/// <summary>
/// A menu button. A mouse-down on it sends OnButton(this) up to MenuControl, which tells the buttons
/// apart by id. MenuControl broadcasts DisableButtons and EnableButtons while a purchase is pending.
/// </summary>
public class OnMouseEvents : MonoBehaviour
{
	public string id;
	private bool disabled = false;

	public void OnMouseDown()
	{
		if(!disabled)
			gameObject.SendMessageUpwards("OnButton", this);
	}

	public void DisableButtons()
	{
		disabled = true;
	}

	public void EnableButtons()
	{
		disabled = false;
	}
}
