/*
 * Sets up a level and serves its UI. Awake spawns the car chosen by the CurrentCar preference at
 * spawnPoint and names it Car so other scripts can find it. The scene methods play sound 0 and
 * load a scene, and Pause and Resume switch the time scale and the panels. The touch methods
 * forward to whichever CarUserControl registered through SetTarget.
 */
using UnityEngine;

public class SceneManager : MonoBehaviour
{
    private CarUserControl targetUserController;
    public Transform spawnPoint;
    public float timer;
    public Transform coinParent;

    public GameObject[] Cars;

    public GameObject pausePanel;
    public GameObject ingamePanel;

    SoundManager SM;

    void Awake()
    {
        Time.timeScale = 1;
        // CurrentCar must be a valid index into Cars; an unset key gives 0, which is the first
        // car.
        GameObject car = (GameObject)Instantiate(Cars[PlayerPrefs.GetInt("CurrentCar")], spawnPoint.position, Quaternion.identity);
        car.name = "Car";
        SM = GameObject.Find("SM").GetComponent<SoundManager>();
    }
    public float SetTarget(CarUserControl userController)
    {
        targetUserController = userController;
        // Returns the level's timer, or 20 when timer is left at 0.
        return (timer != 0) ? timer : 20;
    }

    public int GetNumberOfCoin()
    {
        // Counts the coins as the direct children of coinParent.
        return coinParent.childCount;
    }

    public void RestartLevel()
    {
        SM.PlaySound(0);
        Application.LoadLevel(Application.loadedLevel);
    }

    public void ReturnToMenu()
    {
        SM.PlaySound(0);
        Application.LoadLevel("LevelScene");
    }

    public void LoadNextLevel()
    {
        SM.PlaySound(0);
        // Loads the next scene in build order, so levels must sit one after another.
        Application.LoadLevel(Application.loadedLevel + 1);
    }

    public void Pause()
    {
        SM.PlaySound(0);
        GameObject.Find("Car").GetComponent<CarUserControl>().StopAllAudio(true);
        // A time scale of 0 halts physics and time-based motion until Resume sets it back to 1.
        Time.timeScale = 0;
        ingamePanel.SetActive(false);
        pausePanel.GetComponent<UnityEngine.UI.Image>().enabled = true;
        pausePanel.GetComponent<Animator>().SetTrigger("Open");
    }

    public void Resume()
    {
        pausePanel.GetComponent<UnityEngine.UI.Image>().enabled = false;
        pausePanel.GetComponent<Animator>().SetTrigger("Close");
        SM.PlaySound(0);
        GameObject.Find("Car").GetComponent<CarUserControl>().StopAllAudio(false);
        ingamePanel.SetActive(true);
        Time.timeScale = 1;
    }

    //MOBILE TOUCH METHODS
    public void Jump()
    {
        // Every touch method needs SetTarget to have run first; otherwise targetUserController is
        // null.
        targetUserController.Jump();
    }
    public void BackFlipUp()
    {
        targetUserController.BackFlipUp();
    }
    public void BackFlipDown()
    {
        targetUserController.BackFlipDown();
    }
    public void ForwardFlipUp()
    {
        targetUserController.ForwardFlipUp();
    }
    public void ForwardFlipDown()
    {
        targetUserController.ForwardFlipDown();
    }
    public void BackDown()
    {
        targetUserController.BackDown();
    }
    public void BackUp()
    {
        targetUserController.BackUp();
    }
    public void ForwardDown()
    {
        targetUserController.ForwardDown();
    }
    public void ForwardUp()
    {
        targetUserController.ForwardUp();
    }
}
