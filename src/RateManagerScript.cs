/*
 * Shows a one-time rating prompt: GameManager calls ShowRatePanel on every GameOver frame, and the
 * first round ending with at least 500 points opens the board.
 */
using UnityEngine;

public class RateManagerScript : MonoBehaviour {

    public GameObject rateBoard;
    public int rateBoardState;
    public GameObject redRateIcon;

    // Use this for initialization
    void Start () {
        // A stored value of 3 shows the red icon.
        if (PlayerPrefs.GetInt("showRate") == 3)
        {
            redRateIcon.SetActive(true);
        }
    }
	
	// Update is called once per frame
	void Update () {
	}

    public void ShowRatePanel()
    {
        if (PlayerPrefs.GetInt("showRate") == 0)
        {
            Debug.Log("Not Show rate board yet");
            rateBoardState = PlayerPrefs.GetInt("showRate");
            if (GameManager.Instance.GetScore() >= 500)
            {
                Debug.Log("Player gets 500 score, ready to show rate popup board");
                rateBoard.SetActive(true);
                // Freezing time also stops swipe input in GameManager. Storing 1 makes later calls
                // skip the panel.
                Time.timeScale = 0;
                PlayerPrefs.SetInt("showRate", 1);
            }
        }


    }
}
