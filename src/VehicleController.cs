/*
 * Drives a vehicle's reaction to named trigger volumes and collisions by retuning the
 * RCC_CarControllerV3 limits (max speed, engine RPM, torque) and moving the follow camera to
 * per-slot distance and height values from _cameraVal. The shared StaticVariables.mGameState acts
 * as a gate: level fail, helicopter crash and finish each switch it from GamePlay to None, so only
 * the first of them fires and Update stops its timers. Air time runs from a jump-entry trigger
 * until a later collision, with InGameUIHandler showing and updating the counter. isSpeedChanged
 * records whether a boost is active so that a jump entry can undo it.
 */
using UnityEngine;

[System.Serializable]
public class CameraValues
{
	public float _fDistance;
	public float _fHeight;
}

public class VehicleController : MonoBehaviour
{

	public CameraSmoothFollow _camScript;
	RCC_CarControllerV3 _scr;
	public int iVehicleNo;
	/// <summary>
	/// True while a boost set by a ramp exit, circle entry or speed zone is in force;
	/// JumpEntryCamera reverses the boost only when this is set.
	/// </summary>
	bool isSpeedChanged;
	/// <summary>
	/// Holds isSpeedChanged from before a circle entry so that CircelExit can restore it after the
	/// circle forces the flag to true.
	/// </summary>
	bool isSpeedChangedBeforeCircle;
	/// <summary>
	/// OnTriggerEnter reads slots 0 to 6 (ramp entry, ramp exit and circle, jump, the 300, 400 and
	/// 350 speed zones, and the vertical ramp), so this array needs at least seven entries.
	/// </summary>
	public CameraValues[] _cameraVal;
	bool isCheckForDamage;
	public Transform _carOpenPos;
	/// <summary>
	/// Set for 0.5 s after a star is taken, so that several star contacts in that window count only
	/// once.
	/// </summary>
	bool CanCollect;
	/// <summary>
	/// Armed by a jump entry; the next collision that does not end air time plays the arrow-hit
	/// sound once and clears the flag.
	/// </summary>
	bool CheckForCollisionSounds;

	public GameObject _carDOOR;

	FinishCameraHandler script_finishCam;


	[HideInInspector]
	public  float damageVal;
	float airTimeVal;
	bool isStartAirtime;
	float timerVal;
	bool isCheckForLevelComplete;
	public GameObject obj_Fire, obj_CollisionEffect;
	public ParticleSystem[] mpart_Booster;

	void Start ()
	{
		// The inspector reference is replaced only when an object tagged GameCamera exists;
		// otherwise the serialized _camScript stays.
		if (GameObject.FindGameObjectWithTag ("GameCamera") != null) {
			_camScript = GameObject.FindGameObjectWithTag ("GameCamera").GetComponent<CameraSmoothFollow> ();
		}
		_scr = GetComponent<RCC_CarControllerV3> ();
	}

	void UpdateNosValue ()
	{
	}

	/// <summary>
	/// The name checks form one else-if chain, so only the first substring match acts; the Finish,
	/// SavePoint and Star checks that follow run independently of that chain.
	/// </summary>
	void OnTriggerEnter (Collider _col)
	{
		if (_col.name.Contains ("RampEntryCamera")) {
			
			// A ramp entry pulls the camera back by 1 and up by 2 from slot 0 and caps max speed
			// at 250.
			_camScript.UpdateCameraDistanceVal (_cameraVal [0]._fDistance + 1f);
			_camScript.UpdateCameraHeightVal (_cameraVal [0]._fHeight + 2f);
			isCheckForDamage = true;
			GetComponent<RCC_CarControllerV3> ().maxspeed = 250;
		} else if (_col.name.Contains ("RampExitCamera")) {
			
			_camScript.UpdateCameraDistanceVal (_cameraVal [1]._fDistance);
			_camScript.UpdateCameraHeightVal (_cameraVal [1]._fHeight);
			isSpeedChanged = true;
			GetComponent<RCC_CarControllerV3> ().maxspeed = 300;
			// Each pass multiplies again, so two ramp exits with no reset in between leave RPM and
			// torque at four times their starting values.
			GetComponent<RCC_CarControllerV3> ().minEngineRPM *= 2f;
			GetComponent<RCC_CarControllerV3> ().maxEngineRPM *= 2f;
			GetComponent<RCC_CarControllerV3> ().engineTorque *= 2f;
		} else if (_col.name.Contains ("CircelEntry")) {
			_camScript.UpdateCameraDistanceVal (_cameraVal [1]._fDistance);
			_camScript.UpdateCameraHeightVal (_cameraVal [1]._fHeight);
			_camScript.ChangeModeOfCamera(CameraSmoothFollow.eCameraMode.RotationCamera);
			// The flag is saved before it is forced to true so that CircelExit can hand back the
			// earlier state.
			isSpeedChangedBeforeCircle = isSpeedChanged;
			isSpeedChanged = true;
			GetComponent<RCC_CarControllerV3> ().maxspeed = 500;
			GetComponent<RCC_CarControllerV3> ().minEngineRPM *= 2f;
			GetComponent<RCC_CarControllerV3> ().maxEngineRPM *= 2f;
			GetComponent<RCC_CarControllerV3> ().engineTorque *= 2f;
		} else if (_col.name.Contains ("CircelExit")) {
			_camScript.ChangeModeOfCamera(CameraSmoothFollow.eCameraMode.MoveCamera);
			_camScript.UpdateCameraDistanceVal (_cameraVal [1]._fDistance);
			_camScript.UpdateCameraHeightVal (_cameraVal [1]._fHeight);
			isSpeedChanged = isSpeedChangedBeforeCircle;
			GetComponent<RCC_CarControllerV3> ().maxspeed = 300;
			GetComponent<RCC_CarControllerV3> ().minEngineRPM /= 2f;
			GetComponent<RCC_CarControllerV3> ().maxEngineRPM /= 2f;
			// Halving undoes one doubling from CircelEntry, and the flag goes back to what it was
			// before it. The pair only balances if each exit follows one entry.
			GetComponent<RCC_CarControllerV3> ().engineTorque /= 2f;
		} else if (_col.name.Contains ("JumpEntryCamera")) {
			_camScript.UpdateCameraDistanceVal (_cameraVal [2]._fDistance + 10f);
			_camScript.UpdateCameraHeightVal (_cameraVal [2]._fHeight + 5f);
			// This undoes a boost only partly for RPM: a max RPM of 5000 doubled to 10000 comes
			// back as about 6667, while torque returns from 6000 to 3000.
			if(isSpeedChanged){
				isSpeedChanged = false;
				GetComponent<RCC_CarControllerV3> ().maxspeed = 200;
				GetComponent<RCC_CarControllerV3> ().minEngineRPM /= 1.5f;
				GetComponent<RCC_CarControllerV3> ().maxEngineRPM /= 1.5f;
				GetComponent<RCC_CarControllerV3> ().engineTorque /= 2;
			}
			CheckForCollisionSounds = true;
			AirTimeStart ();
		} else if (_col.name.Contains ("JumpExitCamera")) {
			
			_camScript.UpdateCameraDistanceVal (_cameraVal [2]._fDistance);
			_camScript.UpdateCameraHeightVal (_cameraVal [2]._fHeight);
		} else if (_col.name.Contains ("MyChar")) {
			Debug.Log ("---- Char Triggered");
			InGameUIHandler.Instance.OnTriggerCarEnter (iVehicleNo, this.gameObject);
		} else if (_col.name.Contains ("LevelFail") && StaticVariables.mGameState == eGameState.GamePlay) {
			StaticVariables.mGameState = eGameState.None;
			// Invoke calls ShowRevive by name on the UI handler after 0.5 s.
			InGameUIHandler.Instance.Invoke ("ShowRevive", 0.5f);
			if (obj_Fire) {
				obj_Fire.SetActive (true);
			}
		} else if (_col.name.Contains ("CameraGoAway_Speed_Max_300")) {
			// These zones assign absolute values instead of scaling them, so they replace any
			// earlier doubling or halving.
			GetComponent<RCC_CarControllerV3> ().maxspeed = 300;
			GetComponent<RCC_CarControllerV3> ().minEngineRPM = 2000;
			GetComponent<RCC_CarControllerV3> ().maxEngineRPM = 10000;
			GetComponent<RCC_CarControllerV3> ().engineTorque = 6000;
			GetComponent<RCC_CarControllerV3> ().brakeTorque = 8000;
			isSpeedChanged = true;
			_camScript.UpdateCameraDistanceVal (_cameraVal [3]._fDistance);
			_camScript.UpdateCameraHeightVal (_cameraVal [3]._fHeight);
		}  else if (_col.name.Contains ("CameraGoAway_Speed_Max_400")) {
			GetComponent<RCC_CarControllerV3> ().maxspeed = 400;
			GetComponent<RCC_CarControllerV3> ().minEngineRPM = 2000;
			GetComponent<RCC_CarControllerV3> ().maxEngineRPM = 10000;
			GetComponent<RCC_CarControllerV3> ().engineTorque = 6000;
			GetComponent<RCC_CarControllerV3> ().brakeTorque = 8000;
			isSpeedChanged = true;
			_camScript.UpdateCameraDistanceVal (_cameraVal [4]._fDistance + 2f);
			_camScript.UpdateCameraHeightVal (_cameraVal [4]._fHeight);
		} else if (_col.name.Contains ("CameraGoAway_Speed_Max_350")) {
			isSpeedChanged = true;
			GetComponent<RCC_CarControllerV3> ().maxspeed = 350;
			GetComponent<RCC_CarControllerV3> ().minEngineRPM = 2000;
			GetComponent<RCC_CarControllerV3> ().maxEngineRPM = 10000;
			GetComponent<RCC_CarControllerV3> ().engineTorque = 6000;
			GetComponent<RCC_CarControllerV3> ().brakeTorque = 8000;
			_camScript.UpdateCameraDistanceVal (_cameraVal [6]._fDistance);
			_camScript.UpdateCameraHeightVal (_cameraVal [6]._fHeight);
		}  else if (_col.name.Contains ("ShowVerticalRamp")) {
			// Destroying the trigger makes this zone fire only once.
			Destroy (_col.gameObject);
			isSpeedChanged = true;
			GetComponent<RCC_CarControllerV3> ().maxspeed = 200;
			_camScript.UpdateCameraDistanceVal (_cameraVal [5]._fDistance);
			_camScript.UpdateCameraHeightVal (_cameraVal [5]._fHeight);
		} else if (_col.name.Contains ("Boosters_on")) {
			BoosterActivated ();
		} else if (_col.name.Contains ("HeliTrigger")) {
			// The trigger's parent must carry a HelicopterController.
			_col.transform.parent.gameObject.GetComponent<HelicopterController> ().StartMovement ();
		}

		if (_col.gameObject.tag == "Finish") {
			if (StaticVariables.mGameState == eGameState.GamePlay) {
				Debug.Log("---- Calling LC");
				// The finish effect plays only when the trigger has no TriggerForFinishCamera. The
				// FinishCam lookup runs lazily and is cached in script_finishCam.
				if (_col.gameObject.GetComponent<TriggerForFinishCamera>() == null) {
					if (script_finishCam == null) {
						script_finishCam = GameObject.FindGameObjectWithTag ("FinishCam").GetComponent<FinishCameraHandler> ();
					}
					StartCoroutine (script_finishCam.PlayEffectAnimation ());
				}
				StaticVariables.mGameState = eGameState.None;
				// Setting None first keeps a second finish contact from queuing another
				// level-complete page.
				StartCoroutine (InGameUIHandler.Instance.ShowLCPage (2f));
			}
		}
		if(_col.name.Contains("SavePoint")){
			// Levels are indexed from iCurrentLevel - 1, so iCurrentLevel is 1-based.
			InGameUIHandler.Instance._Levels [StaticVariables.iCurrentLevel - 1].GetComponent<SavePointHandler> ().mg_CurrentSavePoint = _col.gameObject;
		}

		if (_col.transform.tag == "Star") {
			// The star is destroyed after 0.15 s, and the star count never goes above 3.
			GameObject.Destroy (_col.gameObject,0.15f);
			if (!CanCollect) {
				CanCollect = true;
				if(InGameUIHandler.Instance.i_levelStar<3){
					InGameUIHandler.Instance.i_levelStar++;	
				}
				Invoke ("CheckCollect",0.5f);
			}
		}
	}

	void CheckCollect ()
	{
		CanCollect = false;
	}

	void OnTriggerExit (Collider _col)
	{


		// Trigger exits matter only while a vehicle is being chosen.
		if (StaticVariables.mGameState != eGameState.VehicleSelection) {
			return;
		}

		if (_col.name.Contains ("MyChar")) {
			InGameUIHandler.Instance.OnTriggerCarExit ();
		}
	}

	void OnCollisionEnter (Collision _obj)
	{
		// This runs in any game state. It adds a Rigidbody when one is missing and pushes the
		// object at the first contact point with 100 times the car's velocity.
		if (_obj.gameObject.name.Contains ("SoccerBall") || _obj.gameObject.name.Contains ("BowlingPin")) {
			Rigidbody tempRigid = null;
			if (_obj.gameObject.GetComponent<Rigidbody> () == null) {
				tempRigid = _obj.gameObject.AddComponent<Rigidbody> ();
			} else {
				tempRigid = _obj.gameObject.GetComponent<Rigidbody> ();
			}
			if (tempRigid) {
				tempRigid.AddForceAtPosition (this.GetComponent<Rigidbody> ().velocity * 100, _obj.contacts [0].point);
			}
		}
		// Everything below this point applies only during GamePlay.
		if (StaticVariables.mGameState != eGameState.GamePlay) {
			return;
		}
		if (_obj.gameObject.tag == "Finish") {
			if (script_finishCam == null) {
				script_finishCam = GameObject.FindGameObjectWithTag ("FinishCam").GetComponent<FinishCameraHandler> ();
			}
			StartCoroutine (script_finishCam.PlayEffectAnimation ());
			StaticVariables.mGameState = eGameState.None;
			// A finish collision shows the level-complete page after 1.5 s, where the finish
			// trigger waits 2 s.
			StartCoroutine (InGameUIHandler.Instance.ShowLCPage (1.5f));
		}  else if (_obj.gameObject.name.Contains ("Helicopter")) {
			StaticVariables.mGameState = eGameState.None;
			InGameUIHandler.Instance.Invoke ("ShowRevive", 0.5f);
			if (obj_Fire) {
				obj_Fire.SetActive (true);
			}
			Instantiate (obj_CollisionEffect, _obj.contacts [0].point, Quaternion.identity);
			Rigidbody tempRigid;
			if (_obj.gameObject.GetComponent<Rigidbody> () == null) {
				tempRigid = _obj.gameObject.AddComponent<Rigidbody> ();
			} else {
				tempRigid = _obj.gameObject.GetComponent<Rigidbody> ();
			}
			// The helicopter is pushed with 20 times the car's velocity, and the car rebounds at
			// half speed in the reverse direction; for example, a velocity of (0,0,20) becomes
			// (0,0,-10).
			tempRigid.AddForceAtPosition (this.GetComponent<Rigidbody>().velocity * 20, _obj.contacts [0].point);
			this.GetComponent<Rigidbody> ().velocity = this.GetComponent<Rigidbody> ().velocity * -0.5f;
		} else if (_obj.gameObject.name.Contains ("SoccerBall") || _obj.gameObject.name.Contains ("BowlingPin")) {
			if (_obj.gameObject.GetComponent<Rigidbody> () == null) {
				Rigidbody tempRigid = null;
				if (_obj.gameObject.GetComponent<Rigidbody> () == null) {
					tempRigid = _obj.gameObject.AddComponent<Rigidbody> ();
				}
				if (tempRigid) {
					tempRigid.AddForceAtPosition (this.GetComponent<Rigidbody> ().velocity * 300, _obj.contacts [0].point);
				}
				Debug.Log ("COLLISER");
			}
		}

		// A collision ends air time only once more than 0.1 s of it has built up; an earlier
		// contact leaves the timer running and falls through to the sound check.
		if (airTimeVal > 0.1f && isStartAirtime) {
			isStartAirtime = false;
			InGameUIHandler.Instance.DisableAirTime ();
		}else if(CheckForCollisionSounds){
			CheckForCollisionSounds = false;
			if (SoundsHandler.Instance) {
				SoundsHandler.Instance.OnPlayEffect (eEffectSoundSource.ArrowHit);
			}
		}
	}

	/// <summary>
	/// Resets the counter and shows the air-time UI; Update then adds frame time to it until a
	/// qualifying collision.
	/// </summary>
	public void AirTimeStart ()
	{
		InGameUIHandler.Instance.EnableAirTime ();
		airTimeVal = 0;
		isStartAirtime = true;
	}


	void Update ()
	{
		if (StaticVariables.mGameState != eGameState.GamePlay) {
			return;
		}
		if (isStartAirtime) {
			airTimeVal += Time.deltaTime;
			InGameUIHandler.Instance.UpdateAirTime (airTimeVal);
		}
		// After a speed of 10 or below, or more than 5 s on this timer, the level-complete page is
		// started; switching to None makes the early return in Update stop further calls.
		if (isCheckForLevelComplete) {
			timerVal += Time.deltaTime;
			float tempSpeed = GetComponent<RCC_CarControllerV3> ().speed;
			if ((tempSpeed <= 10) || (timerVal > 5f)) {
				StaticVariables.mGameState = eGameState.None;
				StartCoroutine (InGameUIHandler.Instance.ShowLCPage (2f));
			}
		}
	}

	/// <summary>
	/// Starts every booster particle system. BoosterDeactivated stops only the ones that are still
	/// playing.
	/// </summary>
	public void BoosterActivated ()
	{
		for (int i = 0; i < mpart_Booster.Length; i++) {
			mpart_Booster [i].Play ();
		}
	}

	public void BoosterDeactivated ()
	{
		for (int i = 0; i < mpart_Booster.Length; i++) {
			if (mpart_Booster [i].isPlaying) {
				mpart_Booster [i].Stop ();
			}
		}
	}
}
