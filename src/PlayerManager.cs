/*
 * Handles the pause menu, the restart and quit buttons, and the finish-line score for the object
 * it sits on. Escape toggles the menu and freezes or resumes time, and the button handlers undo
 * that state. Entering the finish trigger shows the PhysicsForPlayer force count as the score.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerManager : MonoBehaviour
{
    public GameObject yourScoreIs;
    public GameObject restartButton;
    public GameObject resumeButton;
    public GameObject offButton;
    public GameObject scoreCounter;
    
    public PhysicsForPlayer playerCode;

    public GameObject finnish;

    public Rigidbody2D rb;
    /// <summary>
    /// Records whether Escape last opened the menu; each path that hides the buttons also clears
    /// it.
    /// </summary>
    private bool showPauseMenu;

    // Start is called before the first frame update
    void Start()
    {
        yourScoreIs.SetActive(false);
        scoreCounter.SetActive(false);

        buttonsHide();
        showPauseMenu = false;
    }

    void buttonsHide()
    {
        resumeButton.SetActive(false);
        offButton.SetActive(false);
        restartButton.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        pauseMenu();
    }

    void pauseMenu()
    {
        // Update still runs while timeScale is 0, so Escape can close the menu while physics is
        // frozen.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (showPauseMenu)
            {
                buttonsHide();
                Time.timeScale = 1;
                showPauseMenu = false;
            }
            else
            {
                resumeButton.SetActive(true);
                offButton.SetActive(true);
                restartButton.SetActive(true);
                Time.timeScale = 0;
                showPauseMenu = true;
            }
        }
    }


    public void restartPress()
    {
        yourScoreIs.SetActive(false);
        scoreCounter.SetActive(false);
        buttonsHide();
        gameObject.transform.position = new Vector2(0f, 0f);
        // Zeroing the count lets the next FixedUpdate clear stopForce, so the keys push again.
        playerCode.forceCounter = 0;
        Time.timeScale = 1;
        showPauseMenu = false;
        playerCode.rb.velocity = new Vector2(0f, 0f);
    }

    public void offPress()
    {
        Application.Quit();
    }

    public void resumePress()
    {
        buttonsHide();
        Time.timeScale = 1;
        showPauseMenu = false;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // The finish is matched by object name, so any collider with that name counts as the
        // finish.
        if(collision.name == finnish.name)
        {
            yourScoreIs.SetActive(true);
            restartButton.SetActive(true);
            scoreCounter.SetActive(true);
            scoreCounter.GetComponent<Text>().text = playerCode.forceCounter.ToString();
            // Raising the count far above the cap makes PhysicsForPlayer set stopForce, which
            // blocks thrust until restart.
            playerCode.forceCounter = 999999;
        }
        else
        {
            // Entering any other trigger hides the score again.
            yourScoreIs.SetActive(false);
            scoreCounter.SetActive(false);
        }
    }
}
