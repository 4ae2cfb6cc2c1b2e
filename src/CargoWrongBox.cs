using UnityEngine;

public class CargoWrongBox : MonoBehaviour
{
    private Transform originalParent;
    public GameObject narration;
    public Transform narrationPos;
    private bool hasSpawned;
    // Start is called before the first frame update
    void Start()
    {
        originalParent = transform.parent;
    }

    // Update is called once per frame
    void Update()
    {
        // Any reparenting counts. The narration is instantiated once.
        if(transform.parent != originalParent && !hasSpawned)
        {
            hasSpawned = true;
            GameObject obj = Instantiate(narration);
            obj.transform.position = narrationPos.transform.position;
        }
    }
}
