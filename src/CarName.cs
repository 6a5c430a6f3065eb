/*
 * Shows the name of the car's GameObject on a TextMesh and keeps this object's yaw opposite to the
 * car's. The display and hide methods switch the label and fleche renderers on or off together.
 */
using UnityEngine;

public class CarName : MonoBehaviour {

	public Transform carTransform;
	public TextMesh displayCarName;
	public Renderer fleche;
	// Use this for initialization
	void Start () {
		displayCarName.text=carTransform.gameObject.name;
	}
	
	// Update is called once per frame
	void Update () {
		Quaternion newLocalRot=transform.localRotation;
		// Only Y changes. It becomes minus the car's local yaw, so a car at 90 degrees gives -90
		// here, while X and Z keep their current values.
		newLocalRot.eulerAngles=new Vector3(transform.localRotation.eulerAngles.x,-carTransform.localRotation.eulerAngles.y,transform.localRotation.eulerAngles.z);
		transform.localRotation=newLocalRot;
	}

	public void display(){
		fleche.renderer.enabled=true;
		displayCarName.renderer.enabled=true;
	}
	public void hide(){
		fleche.renderer.enabled=false;
		displayCarName.renderer.enabled=false;
	}
}
