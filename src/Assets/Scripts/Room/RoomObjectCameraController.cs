/*
 * Turns this object in 90-degree steps about the vertical axis, a fixed amount per frame. Rotate
 * starts a turn, and Update advances it until the target is passed, then corrects the overshoot.
 */
using UnityEngine;

public class RoomObjectCameraController : MonoBehaviour
{
    bool isRotating;
    float targetAngleChange;
    float currentAngleChange;
    const float angleChangeSpeedAbs = 1.5f;
    float angleChangeSpeed;

    // Start is called before the first frame update
    void Start()
    {
        transform.rotation = Quaternion.Euler(0, 270, 0);
    }

    // Update is called once per frame
    void Update()
    {
        if (isRotating)
        {
            AngleUpdate();
        }
    }

    public void Rotate(bool isRight)
    {
        // Requests during a turn are ignored, so turns never stack.
        if (isRotating) return;

        Debug.Log("rotate");
        targetAngleChange = isRight ? 90 : -90;
        angleChangeSpeed = isRight ? angleChangeSpeedAbs : -angleChangeSpeedAbs;

        currentAngleChange = 0;
        isRotating = true;
    }

    void AngleUpdate()
    {
        currentAngleChange += angleChangeSpeed;
        transform.Rotate(0, angleChangeSpeed, 0);
        // At 1.5 degrees per frame, frame 60 reaches exactly 90, which is not greater, so frame 61
        // reaches 91.5 and the correction rotates by -1.5.
        if(System.Math.Abs(currentAngleChange) > System.Math.Abs(targetAngleChange))
        {
            isRotating = false;
            transform.Rotate(0, targetAngleChange - currentAngleChange, 0);
        }
    }

}
