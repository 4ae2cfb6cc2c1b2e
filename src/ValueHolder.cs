using UnityEngine;

/// <summary>
/// The scene's one holder of the electronics settings.
/// </summary>
public class ValueHolder : MonoBehaviour {
	public static ValueHolder Instance;
	public float LineRendererSize = 0.1f;
	public GameObject electronicParticleEffect;
	public Material winMaterial;
	public float timeBeforeDestroyingEffect = 1;

	void Awake () {
		Instance = this;
	}
}
