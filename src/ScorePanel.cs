using UnityEngine;
using UnityEngine.UI;

public class ScorePanel : MonoBehaviour {

    public int CurrentScore;
    public Text ScoreText;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// The label only changes here, so it keeps its initial text until the first increment.
    /// </summary>
    public void IncrementScore(int scoreIncrement) {
        this.CurrentScore += scoreIncrement;
        this.ScoreText.text = this.CurrentScore.ToString();
    }
}
