using UnityEngine;

public class CargoWrongBox : MonoBehaviour
{
    private Transform originalParent;
    public GameObject narration;
    public Transform narrationPos;
    // Start is called before the first frame update
    void Start()
    {
        originalParent = transform.parent;
    }

    // Update is called once per frame
    void Update()
    {
        // Any reparenting counts. The narration is instantiated every frame while the parent
        // differs, not only once.
        if(transform.parent != originalParent)
        {
            GameObject obj = Instantiate(narration);
            obj.transform.position = narrationPos.transform.position;
        }
    }
}
