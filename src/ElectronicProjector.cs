using UnityEngine;

/// <summary>
/// The laser source. Each update it first counts a missed pulse on every device that got none
/// since its last update, then sends its own pulse along its forward.
/// </summary>
public class ElectronicProjector : Electronic {

	public override void Start () {
		base.Start ();
		AllElectronics = FindObjectsOfType<Electronic> ();
	}

	void Update () {
		foreach (Electronic e in AllElectronics) {
			if (!e.RecievedThisFrame) {
				e.PulseNotRecieved ();
			}
			e.RecievedThisFrame = false;
		}
		SendElectricPulse (transform.position, transform.forward);
	}
}
