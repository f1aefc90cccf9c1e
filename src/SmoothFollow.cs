/*
 * Keeps the camera a set distance behind and a set height above the object tagged Player. Each
 * frame after movement, it eases its yaw and height toward the target's and then aims at the
 * target.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour {

        public static SmoothFollow Instance;
    public Transform target;
    public float distance = 3.8f;
    public float height = 2.5f;
    public float heightDamping = 25.0f;
    public float rotationDamping = 3.0f;
    
	[AddComponentMenu("Camera-Control/Smooth Follow")]
	void Start(){
        Instance = this;
            target = GameObject.FindGameObjectWithTag("Player").transform;
		}

	void LateUpdate (){
		
		if (!target)return;
		
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		// Damping times frame time is the blend fraction, clamped at 1. Height damping of 25 at 60
		// fps closes about 0.42 of the gap per frame; below 25 fps, height snaps straight to the
		// target.
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
		// Position is rebuilt from the target each frame, so only yaw and height lag while the
		// horizontal distance stays at the set value.
		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;
		transform.position = new Vector3(transform.position.x , currentHeight,transform.position.z);

		transform.LookAt(target);
		
	}
}
