/*
 * Relays a received pulse onward from the hit point along the sender's forward direction, gated by
 * an optional material colour.
 */
using UnityEngine;

public class ElectronicForcefield : Electronic {
	public Material materialToMatch;
	
	public override void Awake() {
		base.Awake ();
		if (materialToMatch != null) {
			myLRend.material = materialToMatch;
		}
	}

	public override void PulseRecieved (Electronic sender, Vector3 hitPoint) {
		base.PulseRecieved (sender, hitPoint);
		
		Vector3 direction = sender.transform.forward;

		// Continues only with no required colour or a matching parent material colour. Otherwise
		// the beam stops at the hit point.
		if (materialToMatch == null || parent.myMat.color == materialToMatch.color) {
			SendElectricPulse(hitPoint, direction);
		} else {
			UpdateLineRenderer(Vector3.zero, hitPoint);
		}
	}

	Vector3 ComponentMultiplication (Vector3 vec1, Vector3 vec2) {
		Vector3 newVec = new Vector3();
		newVec.x = vec1.x * vec2.x;
		newVec.y = vec1.y * vec2.y;
		newVec.z = vec1.z * vec2.z;
		Debug.Log ("Vector 1 is " + vec1 +". Vector 2 is: " + vec2 +". New Vec is: " + newVec);
		return newVec;
	}
}
