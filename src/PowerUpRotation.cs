using UnityEngine;

public class PowerUpRotation : MonoBehaviour {
    public float rotationSpeed = 99;
    public bool reverse;
    // Update is called once per frame
    private void Update() {

        // Spins about local Z at rotationSpeed degrees per second; reverse flips the direction of
        // spin.
        if (reverse)
        {
            transform.Rotate(new Vector3(0f, 0f, -1f) * Time.deltaTime * rotationSpeed);

        }
        else
        {
            transform.Rotate(new Vector3(0f, 0f, 1f) * Time.deltaTime * rotationSpeed);
        }
    }
    // Various setters to set the speed and respective direction
    public void SetRotationSpeed(float speed)
    {

        rotationSpeed = speed;
    }
    public void SetReverse(bool reverse)
    {

        this.reverse = reverse;
    }

}
