/*
 * Rewrites a summary into the attached Text each frame: the score, the stored coin total minus
 * coins GameManager still has pending, and the best score.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOverScoreManager : MonoBehaviour {

    private Text text;

    public bool countScore;
    private bool notPlaySound;

    private int highScore;

    // Use this for initialization
    void Start () {

        text = GetComponent<Text>();

	}
	
	// Update is called once per frame
	void Update () {
		
		text.text = "SCORE: " + GameManager.Instance.GetScore() + "\nCOINS:" + (PlayerPrefs.GetInt("TotalScore")-GameManager.Instance.GetTotalScoresToAdd())+"\nBEST: " + PlayerPrefs.GetInt("Highest Score");


	}
}
