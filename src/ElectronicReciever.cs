using UnityEngine;

/// <summary>
/// The end of a chain: powered while pulses reach it, and it draws the chain up to itself.
/// </summary>
public class ElectronicReciever : Electronic {
	public bool powered;

	public override void PulseRecieved (Electronic sender, Vector3 hitPoint) {
		base.PulseRecieved (sender, hitPoint);
		powered = true;
		UpdateLineRenderer (gameObject);
	}

	public override void ResetValues () {
		base.ResetValues ();
		powered = false;
	}
}
