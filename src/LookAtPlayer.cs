using UnityEngine;

/// <summary>
/// Turns to face the object tagged "Player" every frame; it requires one to exist at Start.
/// </summary>
public class LookAtPlayer : MonoBehaviour
{
    GameObject player;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(player.transform.position);
    }
}
