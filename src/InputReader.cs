/*
 * Turns keyboard and mouse input into commands for one robot each frame. WASD becomes a
 * camera-relative move direction, horizontal mouse motion turns the camera and the robot's spine,
 * and the number keys fire weapons.
 */
using UnityEngine;


public class InputReader : MonoBehaviour
{
    public Transform CameraTransform;
    public BaseMonoRobotVisualController RobotUnderPlayerControll;
    public static float CAMERA_ROTATION_SPEED = 100;
    
    
    void Update ()
    {
        Move();
        CameraRootRotation();
        
        InputUseWeapon();
        
    }
    
    private void Move()
    {
        float walk = InputWalk;
        float turn = InputTurn;
        Vector3 worldDir = Vector3.zero;
        worldDir += walk * CameraTransform.forward;
        worldDir += turn * CameraTransform.right;
        // Opposite keys cancel to zero, and a zero vector stays zero after normalizing, so the
        // robot gets no direction; W with D gives a diagonal of length one.
        worldDir = worldDir.normalized;
        RobotUnderPlayerControll.MoveInDirection(worldDir);
    }

    private float _currentCameraDeltaRotation;
    private void CameraRootRotation()
    {
        // Each frame turns at most 5 degrees either way. The running total, not the delta, goes to
        // the spine, so three frames at 5 give 15.
        float deltaRotation = Mathf.Clamp(Input.GetAxis("Mouse X"), -5, 5);
        _currentCameraDeltaRotation += deltaRotation;
        CameraTransform.Rotate(Vector3.up, deltaRotation, Space.World);
        RobotUnderPlayerControll.RotateSpineToValue(_currentCameraDeltaRotation);
    }

    private float InputWalk
    {
        get
        {
            float walk = 0;
            walk += Input.GetKey(KeyCode.W) ? 1 : 0;
            walk += Input.GetKey(KeyCode.S) ? -1 : 0;
            return Mathf.Clamp(walk, -1, 1);
        }
    }

    private float InputTurn
    {
        get
        {
            float turn = 0;
            turn += Input.GetKey(KeyCode.D) ? 1 : 0;
            turn += Input.GetKey(KeyCode.A) ? -1 : 0;
            return Mathf.Clamp(turn, -1, 1);
        }
    }

    private void InputUseWeapon()
    {
        // Separate ifs let several weapons fire in the same frame.
        if (Input.GetKeyDown(KeyCode.Alpha0))
        {
            RobotUnderPlayerControll.UseHeadWeapon();
        }
        
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            RobotUnderPlayerControll.UseLeftWeapon();
        }
        
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            RobotUnderPlayerControll.UseRightWeapon();
        }
    }
}
