using UnityEngine;

public class PlayerInteractable : MonoBehaviour
{
	// return true when the contact was used
	public virtual bool OnEnter(Collision collision, ContactPoint cp)
	{
		return false;
	}
	public virtual bool OnStaying()
	{
		return false;
	}
}
