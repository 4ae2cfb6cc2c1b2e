/*
 * Carries a pulse between objects by raycasting. SendElectricPulse casts from a point, and the
 * Electronic it hits gets PulseRecieved, which records the sender as parent, the hit point and the
 * inherited range. UpdateLineRenderer draws this object's beam and walks the parent chain to
 * redraw each ancestor's segment toward its child. PulseNotRecieved counts calls with no pulse,
 * and past updatesToUpdate ResetValues hides the beam and clears the link.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent (typeof(LineRenderer))]
public class Electronic : MonoBehaviour {
	public static Electronic [] AllElectronics;
	[HideInInspector]public LineRenderer myLRend;
	public float range;
	[HideInInspector]public Electronic parent;
	[HideInInspector]public Vector3 laserHitPoint;
	/// <summary>
	/// Counter must exceed this value, so the default 5 runs ResetValues on the seventh
	/// PulseNotRecieved call after a pulse.
	/// </summary>
	public int updatesToUpdate = 5;


	GameObject particleEffectObject;

	public Material myMat {get;private set;}

	/// <summary>
	/// Zeroed by each PulseRecieved. The local of the same name in UpdateLineRenderer is a separate
	/// value.
	/// </summary>
	public int counter {get; private set;}
	/// <summary>
	/// Cleared only by ResetBaseValues. While it is set, further pulses only redraw the beam and
	/// never reparent.
	/// </summary>
	[HideInInspector] public bool RecievedThisFrame;
	public virtual void Awake (){
		myLRend = GetComponent<LineRenderer> ();
		if (myLRend == null) {
			myLRend = gameObject.AddComponent<LineRenderer>();
		}
		if (ValueHolder.Instance != null) {
			myLRend.SetWidth(ValueHolder.Instance.LineRendererSize, ValueHolder.Instance.LineRendererSize);
		}

	}

	public virtual void Start () {
		myMat = myLRend.material;
	}
	public virtual void PulseRecieved (Electronic sender, Vector3 hitPoint) {
		counter = 0;
	
		// A sender whose parent is this object would form a loop, so the beam is only pointed back
		// at it.
		if (sender.parent == this || RecievedThisFrame) {
			UpdateLineRenderer(sender.gameObject);
			return;
		}
		RecievedThisFrame = true;
		parent = sender;
		// A range of 1 or less counts as unset and is copied from the sender, so a chain keeps one
		// reach.
		if (range <= 1) {
			range = sender.range;
		}
		laserHitPoint = hitPoint;

		if (ValueHolder.Instance != null && ValueHolder.Instance.electronicParticleEffect != null && particleEffectObject == null) {
			particleEffectObject = Instantiate(ValueHolder.Instance.electronicParticleEffect);
		}
		if (particleEffectObject != null) {
			particleEffectObject.transform.position = hitPoint;
		}

		if (myLRend.material == null) {
			myLRend.material = parent.myLRend.material;
		}
	}

	public virtual void SendElectricPulse (Vector3 position, Vector3 direction) {
		if (range <= 1) {
			Debug.LogWarning("Range on " +name + " is a range of: " + range);
		}
		RaycastHit hit;
		Ray ray = new Ray (position, direction);
		// Only the first collider in range counts. A non-Electronic blocker or an Electronic
		// already reached ends the beam at the hit point.
		if (Physics.Raycast (ray, out hit, range)) {
			Electronic e = hit.collider.gameObject.GetComponent<Electronic> ();
			if (e != null) {
				if (e == this) {
					SendElectricPulseAfterHittingSelf(hit.collider, ray);
				}else if (!e.RecievedThisFrame) {
					e.PulseRecieved (this, hit.point);
				} else {
					UpdateLineRenderer(hit.point,hit.point, true);
				}
			} else {
				UpdateLineRenderer(hit.point,hit.point, true);
			}
		} else {
			// On a miss the unpositioned branch of UpdateLineRenderer picks the end point
			// according to the component type.
			UpdateLineRenderer(direction, position);
		}
	}
	
	void SendElectricPulseAfterHittingSelf(Collider col, Ray ray) {
		RaycastHit hit;
		// A backward cast from the far end against this collider alone finds where the ray leaves
		// it. The added bounds length lets it reach through the whole collider.
		Ray ray2 = new Ray (ray.GetPoint (range), -ray.direction);
		col.Raycast (ray2, out hit, range + col.bounds.size.magnitude);

		if (hit.collider != null) {
			RaycastHit target;
			Ray ray3 = new Ray (hit.point, ray.direction);
			if (Physics.Raycast (ray3, out target, range)) {
				Electronic e = target.collider.gameObject.GetComponent<Electronic> ();
				if (e != null) {
					if (e == this) {
						Debug.LogWarning(e.name + " object hit itself again!");
						return;
					}
					if (!e.RecievedThisFrame) {
						e.PulseRecieved (this, target.point);
					} else {
						UpdateLineRenderer(target.point, target.point, true);
					}
				} else {
					UpdateLineRenderer(target.point,target.point, true);
				}
			} else {
				UpdateLineRenderer(ray3.direction, ray3.origin, false);
			}

		}
	}

	/// <summary>
	/// Returns 2 plus the number of ancestors walked. When position is true, direction is used as
	/// the absolute end point.
	/// </summary>
	public virtual int UpdateLineRenderer (Vector3 direction, Vector3 hitPoint, bool position = false) {
		int counter = 2;
		myLRend.SetVertexCount (2);
		if (GetComponent<ElectronicForcefield>() != null) {
			myLRend.SetPosition(0, GetComponent<ElectronicForcefield>().laserHitPoint);
		} else {
			myLRend.SetPosition(0, transform.position);
		}
		if (!position) {
			if (GetComponent<ElectronicRedirector>() != null || GetComponent<ElectronicProjector>() != null) {
				myLRend.SetPosition(1, transform.position + direction * range);
			} else if (GetComponent<ElectronicForcefield>() != null) {
				myLRend.SetPosition(1, hitPoint + direction * range);
			} else if (GetComponent<ElectronicReciever>() != null) {
				myLRend.SetPosition(1, transform.position );
			} else {
				myLRend.SetPosition(1, hitPoint);
			}
		} else {
			myLRend.SetPosition(1, direction);
		}
		if (GetComponent<ElectronicReciever>() != null) {
			if (ValueHolder.Instance != null && ValueHolder.Instance.winMaterial != null) {
				myLRend.material = ValueHolder.Instance.winMaterial;
			}
		} else {
			myLRend.material = myMat;
		}

		Electronic parentStep = parent;
		List<Electronic> allParents = new List<Electronic> ();
		// Stops at a null parent or at the first repeat, so a parent cycle cannot loop forever.
		// For a chain A to B to C called on C, allParents is [B, A] and the result is 4.
		while (parentStep != null && !allParents.Contains(parentStep)) {
			allParents.Add(parentStep);
			parentStep.myLRend.SetVertexCount(2);
			counter++;
			parentStep = parentStep.parent;
		}
		
		// Runs from the root down. Each ancestor's segment ends at the next one nearer this
		// object, and num 0 ends at this object, using laserHitPoint for forcefields.
		for (int i = 0; i < allParents.Count; i++) {
			int num = allParents.Count - 1 - i;
			
			if (allParents[num]!= null) {
				// A receiver turns the whole chain to the win material and sets dontChange on
				// redirectors. Otherwise each ancestor's cached material comes back and dontChange
				// is cleared.
				if (GetComponent<ElectronicReciever>() != null) {
					if (ValueHolder.Instance != null && ValueHolder.Instance.winMaterial != null) {
						allParents[num].myLRend.material = ValueHolder.Instance.winMaterial;
						if (allParents[num].GetComponent<ElectronicRedirector>() != null) {
							allParents[num].GetComponent<ElectronicRedirector>().dontChange = true;
						}
					}
				} else {
					allParents[num].myLRend.material = allParents[num].myMat;

					if (allParents[num].GetComponent<ElectronicRedirector>() != null) {
						allParents[num].GetComponent<ElectronicRedirector>().dontChange = false;
					}
				}

				
				if (allParents[num].GetComponent<ElectronicForcefield>() != null) {
					allParents[num].myLRend.SetPosition(0, allParents[num].laserHitPoint);
				} else {
					allParents[num].myLRend.SetPosition(0, allParents[num].transform.position);
				}
				
				if (num-1<0) {
					if (GetComponent<ElectronicForcefield>() != null) {
						allParents[num].myLRend.SetPosition(1, laserHitPoint);
					} else {
						allParents[num].myLRend.SetPosition(1, transform.position);
					}
					
				} else if (allParents[num-1].GetComponent<ElectronicForcefield>() != null) {
					allParents[num].myLRend.SetPosition(1, allParents[num-1].laserHitPoint);
				} else {
					allParents[num].myLRend.SetPosition(1, allParents[num-1].transform.position);
				}
			}
		}
		return counter;
	}
	
	public virtual int UpdateLineRenderer (GameObject objectHit, bool ElectRed = false) {
		// Refreshes materials and ancestor segments through the other overload, then ends this
		// object's own beam at objectHit.
		int counter = UpdateLineRenderer(Vector3.zero, Vector3.zero);
		if (myLRend != null) {
			myLRend.SetVertexCount (2);
			if (GetComponent<ElectronicForcefield>() != null) {
				myLRend.SetPosition(0, laserHitPoint);
			} else {
				myLRend.SetPosition(0, transform.position);
			}
			if (!ElectRed) {
				myLRend.SetPosition(1, objectHit.transform.position);
			} else {
				myLRend.SetPosition(1, objectHit.transform.position);
			}
		}
		return counter;
	}

	/// <summary>
	/// When Pulse is not recieved increase the counter this frame. 
	/// </summary>
	public virtual void PulseNotRecieved (){
		if (counter > updatesToUpdate) { 
			ResetValues ();
		} else {
			counter++;
		}
	}

	/// <summary>
	/// Resets the base values of the class without resetting any particular child values
	/// </summary>
	public virtual void ResetBaseValues (){
		RecievedThisFrame = false;
		parent = null;
	}

	/// <summary>
	/// Resets the values of whatever, but does it all the way back so no vertexes are left over
	/// </summary>
	public virtual void ResetValues () {
		if (GetComponent<ElectronicProjector>() == null) {
			myLRend.SetVertexCount (0);
		}

		if (particleEffectObject != null) {
			if (ValueHolder.Instance != null) {
				// Destroyed after the configured delay when a ValueHolder exists, and at once
				// otherwise.
				Destroy(particleEffectObject, ValueHolder.Instance.timeBeforeDestroyingEffect);
			} else {
				Destroy(particleEffectObject);
			}
		}

		ResetBaseValues ();
	}
}
