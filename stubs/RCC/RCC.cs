// Stand-in for the car controller asset: its camera, its settings and the car's handbrake; driving physics is not rebuilt.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
	public Transform playerCar;

	public void GetPlayerCar ()
	{
		playerCar = GameObject.FindWithTag ("Bus").transform;
	}

	public void CameraSwitchCountReset ()
	{
	}
}

public class RCC_Settings
{
	public static RCC_Settings instance = new RCC_Settings ();
	public bool useSteeringWheelForSteering;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
	public float handbrakeInput;

	// The player's input is read each frame; no one holds the handbrake here.
	void Update ()
	{
		handbrakeInput = 0;
	}
}
