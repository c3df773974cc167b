/*
 * Runs rounds of the pong mini-game. It links itself to the ball and cube manager and sends panel
 * touches to the platform. Starting and ending a round toggles the ball, platform, cubes and UI
 * panels. Cubes add score through the static PM reference, and at game over the score may enter a
 * descending high-score table stored in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
// class PongManager control all pong game mechanics
// that means pong game start/end start for example

public class PongManager : MonoBehaviour {
	public static PongManager PM;
	public int score = 0;
	public Text scoreText;
	public int[] highScore = new int[3];
	public Text scoreListText;
	public Text playGameText;
	public GameObject playerScore;
	public GameObject playerScoreList;
	public GameObject starGameButton;
	public PanelGameControlls controlls;
	public bool isPlaying;
	public PongPlatformController platform;
	public PongBallController ball;
	public PongCubesManager cubes;
	public Transform middleArea;
	public string bestScoreString;
	public string yourScoreString;
	
	void Start () {
		//first we need to set the Pong manager to the ball
		// so the ball can tell game manager when it lost
		ball.setPongManager(this);
		cubes.setPongManager(this);
		// Cubes reach the manager through this static reference when they award score, so it must
		// be set before a round starts.
		PM = this;
		scoreText.text = ltLoad.ltl.fcGT("score");
		bestScoreString = ltLoad.ltl.fcGT("best_score");
		yourScoreString = ltLoad.ltl.fcGT("your_score");
		playGameText.text = ltLoad.ltl.fcGT("play_game");
		controlls.actionPerformed += platformMove;
		loadScore();
		playerScore.SetActive(false);
		playerScoreList.SetActive(false);
	}
	
	public void platformMove (Vector3 touchPos){
		// Converts the world hit point into middleArea's local space; the platform uses only the X
		// of what it receives.
		Vector3 tempTouchPos = middleArea.InverseTransformPoint(touchPos); //world position to local position
		platform.setTargetPosition(new Vector2(tempTouchPos.x, tempTouchPos.z));
	}
	
	public void startGame (){
		// A round already in progress cannot be restarted.
		if (isPlaying){
			return;
		}
		score = 0;
		scoreText.text = ltLoad.ltl.fcGT("score");
		prepareGame();
		isPlaying = true;
		starGameButton.SetActive(false);
		playerScoreList.SetActive(false);
		playerScore.SetActive(true);
		ball.startBouncing();
		cubes.prepareAllCubes();
		platform.setPlatformActive(isPlaying);
	}
	
	void prepareGame(){
		ball.setStartPosition();
		platform.setStartPosition();
	}
	
	public void gameOver(){
		isPlaying = false;
		platform.setPlatformActive(false);
		ball.endBouncing();
		starGameButton.SetActive(true);
		playerScoreList.SetActive(true);
		playerScore.SetActive(false);
		if(compareScore()){
			saveScore();
		}
	}
	
	public void addScore(int _score){
		score += _score;
		UpdateGUIScore();
	}
	
	bool compareScore(){
		for (int i=0; i< highScore.Length; i++){
			if (highScore[i] < score){
				// The first entry beaten and all entries below it shift down one slot, dropping
				// the last; for example, {300,200,100} with a score of 250 becomes {300,250,200}.
				for (int j=highScore.Length-1; j > i; j--){
					highScore[j] = highScore[j-1];
				}
				highScore[i] = score;
				ShowScore();
				return true;
			}
		}
		// ShowScore runs on both paths, so the results panel is refreshed whether or not a record
		// was set.
		ShowScore();
		return false;
	}
	
	void ShowScore(){
		scoreListText.text = yourScoreString + score + "\n";
		string tempString = string.Empty;
		for (int i=0; i< highScore.Length; i++){
			tempString += highScore[i].ToString()+"\n";
		}
		scoreListText.text += "\n"+bestScoreString+"\n"+tempString;
	}
	
	void loadScore(){
		for (int i=0; i< highScore.Length; i++){
			// Missing keys read as 0, so with nothing saved the table starts all zeros.
			highScore[i] = PlayerPrefs.GetInt("highScorePong" + i);
		}
	}
	
	void saveScore(){
		for (int i=0; i< highScore.Length; i++){
			PlayerPrefs.SetInt("highScorePong" + i, highScore[i]);
		}
	}
	
	void UpdateGUIScore(){
		scoreText.text = "Score: " + score.ToString();
	}
}
