/*
 * Runs the in-race session. It handles the pause, resume, restart and main-menu buttons, and
 * switches the car camera between two presets. Once a second it sets static achievement flags from
 * the saved total money. After every 12 idle seconds it picks a random world bend and eases the
 * curve controller toward it. Start finds the tagged Player and applies the camera preset 0.1 s
 * later, and that preset reads Player.transform, so a Player must exist by then.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using VacuumShaders.CurvedWorld;

public class General : MonoBehaviour {
	public GameObject Player;				
	public GameObject PausePanel;
	public GameObject FailPanel;
	public GameObject VehicleCamera; // Gameobject for Player's Car Camera		
	public GameObject curveController;	

	public int cameraint;	// Player Camera View
	/// <summary>
	/// Seconds left before the next bend target is drawn; it only counts down while move is false.
	/// </summary>
	private float curveTimer;

	private bool move;
	public float randY;

	/// <summary>
	/// These flags are static, so once set in one scene they stay set after later scene loads;
	/// nothing here clears them.
	/// </summary>
	public static bool achievement1;		// Player has over 10,000 coins (Master of coins)
	public static bool achievement2;    // Player has over 30,000 coins (Master of coins)
	public static bool achievement3;    // Player has over 60,000 coins (Master of coins)
	public static bool achievement4;    // Player has over 100,000 coins (Master of coins)
	public static bool achievement5;
	public static bool achievement6;
	public static bool achievement7;    // Player has over 1,200,000 coins (Connoisseur of wealth)

	public GameObject custom_Transform;
	public GameObject camera_Transform;

	/// <summary>
	/// Build index read once in Start. The bend runs in any scene but 6, and the camera presets
	/// apply only in scenes 2 and 3.
	/// </summary>
	private int _buildIndex;
    /// <summary>
    /// Camera distance for view 2, chosen by the saved car id outside the Arena scene; in Arena it
    /// keeps its default of 0.
    /// </summary>
    private float dist;
	private bool once = false;

	void Start () {
		cameraint = 1;
		curveTimer = 12;
		move = false;
		once = false;

		Invoke ("GetPlayer", 0.1f);

		Invoke ("CameraViewPostion", 0.1f);

		// Runs at once and then every second of scaled time, so it halts while Time.timeScale is
		// 0.
		InvokeRepeating ("CheckAchievements", 0, 1);

		_buildIndex = SceneManager.GetActiveScene().buildIndex;

		Application.targetFrameRate = 60;

		if (SceneManager.GetActiveScene().name != "Arena")
		{
			// Example: car 9 gives -3.2, car 11 gives -3.5, and an unlisted id such as 5 gives
			// -3.35.
			if (PlayerPrefs.GetInt("car") == 1 || PlayerPrefs.GetInt("car") == 3)
			{
				dist = -2.9f;
			}
			else if(PlayerPrefs.GetInt("car") == 8)
			{
				dist = -3.0f;
			}
			else if (PlayerPrefs.GetInt("car") == 9)
			{
				dist = -3.2f;
			}
			else if (PlayerPrefs.GetInt("car") == 10
				|| PlayerPrefs.GetInt("car") == 11
				|| PlayerPrefs.GetInt("car") == 12)
			{
				dist = -3.5f;
			}
			else
			{
				dist = -3.35f;
			}
		}

		Debug.Log(dist);
	}

	void FixedUpdate () {

		// In scene 6, move stays true after the first draw because the easing block below is
		// skipped, so no later target is drawn there.
		if (move == false) {
			if (curveTimer > 0f) {
				curveTimer = curveTimer - Time.deltaTime;
			}

			if (curveTimer <= 0f) {
				randY = UnityEngine.Random.Range (-1.5f, 1.5f);
				move = true;
				curveTimer = 12;
			}
		}

		// The scene with build index 6 never bends. The bend moves toward randY at 0.25 per
		// second, so going from 0 to 1.5 takes 6 s; within one step of randY it has arrived.
		if (_buildIndex != 6 && move == true) {
			if(curveController.GetComponent<CurvedWorld_Controller>()._V_CW_Bend_Y < randY){
				curveController.GetComponent<CurvedWorld_Controller>()._V_CW_Bend_Y += Time.deltaTime/4;
			}
			if(curveController.GetComponent<CurvedWorld_Controller>()._V_CW_Bend_Y > randY){
				curveController.GetComponent<CurvedWorld_Controller>()._V_CW_Bend_Y -=  Time.deltaTime/4;
			}
			if(Mathf.Abs(curveController.GetComponent<CurvedWorld_Controller>()._V_CW_Bend_Y - randY) <= Time.deltaTime/4){
				move = false;
			}
		}
	}

	public void PauseButton(){
        Debug.Log("暂停游戏--------------");
        AdsManagerInfo.Instance.AddInsertScreenAds(() => { });
        AudioListener.pause = true;
		PausePanel.SetActive (true);
        Ads_Manager.Instance.Show_Unity_Admob();
		// A timeScale of 0 stops FixedUpdate and the scaled Invoke calls, freezing the bend and
		// the achievement check until ResumeButton restores 1.
		Time.timeScale = 0f;

    }

	public void ResumeButton(){
		Time.timeScale = 1f;
		AudioListener.pause = false;
		PausePanel.SetActive (false);
	}

	public void Restartbutton(){
		AudioListener.pause = false;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

		
	public void MainMenuButton(){
        Debug.Log("返回主界面--------------");
        AdsManagerInfo.Instance.AddInsertScreenAds(() => { });
        AudioListener.pause = false;
		// The Loading scene loads MainMenu.leveltoload when its timer ends, so the value must be
		// set before switching to it.
		MainMenu.leveltoload = "MainMenu";
        SceneManager.LoadScene ("Loading");
	}

	public void CameraChange(){
		if (cameraint < 2) {
			cameraint += 1;
			CameraViewPostion ();
		} else if (cameraint == 2) {
			cameraint = 1;
			CameraViewPostion ();
		}
	}

	/// <summary>
	/// Example: a totalmoney of 35000 sets achievement1, achievement2 and achievement5.
	/// </summary>
	void CheckAchievements(){
		if (PlayerPrefs.GetInt ("totalmoney") >= 10000) {
			achievement1 = true;
		}

		if (PlayerPrefs.GetInt ("totalmoney") >= 30000) {
			achievement2 = true;
		}

		if (PlayerPrefs.GetInt ("totalmoney") >= 60000) {
			achievement3 = true;
		}

		if (PlayerPrefs.GetInt ("totalmoney") >= 100000) {
			achievement4 = true;
		}

		if (PlayerPrefs.GetInt ("totalmoney") >= 30000) {
			achievement5 = true;
		}

		if (PlayerPrefs.GetInt ("totalmoney") >= 70000) {
			achievement6 = true;
		}

		if (PlayerPrefs.GetInt ("totalmoney") >= 1200000) {
			achievement7 = true;
		}
	}

	void GetPlayer(){
		Player = GameObject.FindGameObjectWithTag("Player");
	}

	void CameraViewPostion()
	{
		if (_buildIndex == 2 || _buildIndex == 3)
		{
			switch (cameraint)
			{
				case 1:
					VehicleCamera.GetComponent<TCS_VehicleCamera>().playerCar = Player.transform;
					VehicleCamera.GetComponent<TCS_VehicleCamera>().height = 2.5f;
					VehicleCamera.GetComponent<TCS_VehicleCamera>().distance = 5.0f;
					VehicleCamera.GetComponent<TCS_VehicleCamera>().highwayCam = true;
					// Only view 1 moves camera_Transform 3 units back and tilts the camera 15
					// degrees down; view 2 keeps whatever view 1 left there.
					camera_Transform.transform.localPosition = new Vector3(0f, 0f, -3f);
					VehicleCamera.transform.eulerAngles = new Vector3(15f, 0f, 0f);
					break;
				case 2:
					VehicleCamera.GetComponent<TCS_VehicleCamera>().playerCar = Player.transform;
					VehicleCamera.GetComponent<TCS_VehicleCamera>().height = -0.3f;
					VehicleCamera.GetComponent<TCS_VehicleCamera>().distance = dist;
					VehicleCamera.GetComponent<TCS_VehicleCamera>().highwayCam = false;
					break;
			}
		}
	}
}
