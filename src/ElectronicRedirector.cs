using UnityEngine;

/// <summary>
/// Sends a pulse it receives on from its position along its own forward.
/// </summary>
public class ElectronicRedirector : Electronic {
	public bool dontChange;

	public override void PulseRecieved (Electronic sender, Vector3 hitPoint) {
		base.PulseRecieved (sender, hitPoint);
		SendElectricPulse (transform.position, transform.forward);
	}
}
