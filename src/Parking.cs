using UnityEngine;

public class Parking : MonoBehaviour
{
	public bool VehicleParked;

	// The bus counts as parked while it stands less than 1 unit from the bay.
	void Update ()
	{
		GameObject bus = GameObject.FindWithTag ("Bus");
		VehicleParked = bus != null && Vector3.Distance (bus.transform.position, transform.position) < 1;
	}

	public void variableResat ()
	{
		VehicleParked = false;
	}
}
