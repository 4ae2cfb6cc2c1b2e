/*
 * Turns the laserNoise object's AudioSource on when this object's ElectronicReciever becomes
 * powered, and off when it loses power. The flag makes each change happen once per transition
 * rather than every frame.
 */
using UnityEngine;

public class AudioReceiver : MonoBehaviour
{

    public GameObject laserNoise;
    bool laserNoiseActivateOnce = false;
	
	// Update is called once per frame
	void Update ()
    {   
        if(GetComponent<ElectronicReciever>().powered && laserNoiseActivateOnce == false)
        {
            laserNoise.GetComponent<AudioSource>().enabled = true;
            laserNoiseActivateOnce = true;
        }
		if(GetComponent<ElectronicReciever>().powered == false && laserNoiseActivateOnce == true)
        {
            laserNoise.GetComponent<AudioSource>().enabled = false;
            laserNoiseActivateOnce = false;
        }
	}
}
