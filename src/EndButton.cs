using UnityEngine;

/// <summary>
/// Caches the PanelFader but does nothing with it yet.
/// </summary>
public class EndButton : MonoBehaviour
{
    private PanelFader panel;
    // Start is called before the first frame update
    void Start()
    {
        panel = FindObjectOfType<PanelFader>();
    }

    // Update is called once per frame
    void Update()
    {
    }
}
