using UnityEngine;

public class DisplaySpeed : MonoBehaviour
{
    /// <summary>
    /// Shows the raw CurrentSpeed value every physics step, unformatted.
    /// </summary>
    public CarController car; //the vehicle from which the script gets the speed

    private GUIText text;

    void Start()
    {
        text = GetComponent<GUIText>();
    }

    void FixedUpdate()
    {
        float speed = car.CurrentSpeed;
        text.text = speed.ToString();
    }

}
