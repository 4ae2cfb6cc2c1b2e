/*
 * Menu button handlers: one loads the "BririvanTest" scene, and the other quits the application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
public class ButtonManager : MonoBehaviour
{

    public void PlayButton()
	{
        SceneManager.LoadScene("BririvanTest");
    }
	
	public void QuitButton()
	{
        Debug.Log("Quit");
        Application.Quit();
    }
}
