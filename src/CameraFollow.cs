/*
 * Positions the camera each physics step according to the static camviewvalue, which every
 * instance and any caller of CameraSwitch share: 1 follows a point near the vehicle, 2 orbits the
 * vehicle, and 3 holds a side view at half speed. OnEnable finds the tagged and named rig objects
 * and detaches CAMPOS so it trails on its own. Outside level 1 it also runs a short intro: orbit
 * after 0.2 s, then back to follow 5 s later.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
public float heightDamping;
public float rotationDamping;
public Transform Player1; // Player transform
public Vector3 relCameraPos;
private float relCameraPosMag;
private Vector3 newPos;
public static int camviewvalue ;

public Vector3 camview1;
private GameObject CubeCamara;
private GameObject Back_Camara;
private GameObject FrontCam;
private GameObject CamCentre;
private GameObject SideCam;
public float angle;
public GameObject Campos;
	private float distance = 21f;
	private float height = 16f;
	public float smooth1 = 6f;
	float SlowRotationValue = 0.1f;
	void Awake()
	{
		camviewvalue=1;
	}
	void Start()
	{
	}
	void OnEnable()
	{
		Player1=GameObject.FindGameObjectWithTag("Vehicle").transform;
		Back_Camara=GameObject.Find("BACKCAM");
		Campos=GameObject.Find("CAMPOS");
		CubeCamara=GameObject.Find("CUBECAM");	
		FrontCam=GameObject.Find("FRONTCAM");
		CamCentre=GameObject.Find("PLAYERCAM");
		Campos.transform.parent=null;
		SideCam=GameObject.FindGameObjectWithTag("SideCam");
		
		if(StaticVariables.my_levelSelected!=1)
		{
		StartCoroutine(RotCam(0.2f));
		}
		
	}
	System.Collections.IEnumerator RotCam(float _delay)
	{
		yield return new WaitForSeconds(_delay);
		camviewvalue = 2;
		StartCoroutine(FirstLook(5f));
	}
	System.Collections.IEnumerator FirstLook(float _delay)
	{
		yield return new WaitForSeconds(_delay);
		camviewvalue = 1;
	}
	void Cam()
	{
		// Yaw lags toward the vehicle's yaw minus angle and height lags toward 16 above it; the
		// camera is then placed 21 units back along that yaw, 0.4 lower and 1 further along z.
		float wantedAngle = Player1.eulerAngles.y - angle;
		float playerheight = Player1.position.y + height;

		float myangle = transform.eulerAngles.y;
		float myheight = transform.position.y;
		myangle = Mathf.LerpAngle(myangle, wantedAngle, rotationDamping * Time.deltaTime);
		myheight = Mathf.Lerp(myheight, playerheight, heightDamping * Time.deltaTime);
		Quaternion CamRot = Quaternion.Euler(0, myangle, 0);
		transform.position = Player1.position;
		transform.position -= CamRot * Vector3.forward * distance;
		transform.position = new Vector3(transform.position.x, myheight-0.4f, (transform.position.z) + 1.0f);
	}
	void FixedUpdate()
	{
		
		if (camviewvalue == 1)
		{
			// Time.deltaTime here is the fixed step, so with a 0.02 s step each call closes 20 ×
			// 0.02 = 0.4 of the gap.
			Campos.transform.position = Vector3.Lerp(Campos.transform.position,CubeCamara.transform.position, 20 * Time.deltaTime);
			transform.position = Vector3.Lerp(transform.position, new Vector3(Campos.transform.position.x, Campos.transform.position.y + 2, Campos.transform.position.z), 20 * Time.deltaTime);
			
			
			transform.rotation= Quaternion.Lerp(transform.rotation,Quaternion.Euler(Campos.transform.position), Time.deltaTime);	
			transform.LookAt(CamCentre.transform);
			transform.parent= CubeCamara.transform;
		
		}
		
		else if (camviewvalue== 2) 
		{
			 transform.parent= Back_Camara.transform;
			// Turns 70 degrees per second around the world up axis through the vehicle.
			transform.RotateAround(Player1.position, Vector3.up,  70* Time.deltaTime);
			transform.LookAt(Player1);
		}
		else if(camviewvalue== 3) 
		{
			transform.parent=null;
			transform.parent= SideCam.transform;
				Debug.Log("camchangeherere'sa;fks");
				transform.LookAt(Player1);
			// Mode 3 schedules ChangeTheValue once, and the time scale stays at 0.5 until it fires.
			Time.timeScale=0.5f;
			if (!IsInvoking("ChangeTheValue"))
				Invoke("ChangeTheValue",1);
		}
	}
	public void ChangeTheValue()
	{
		camviewvalue= 1;
			Time.timeScale=1f;
	}
	/// <summary>
	/// Cycles only modes 1 and 2: 1 goes to 2, 2 goes to 1, and from 3 the increment to 4 also
	/// wraps to 1.
	/// </summary>
	public void CameraSwitch()
	{
		camviewvalue++;
		if(camviewvalue>2)
		{
			camviewvalue= 1;
		}
	}
}
