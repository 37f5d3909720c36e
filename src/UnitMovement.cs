/*
 * Move shifts x by direction × speed × deltaTime while the component is enabled and controllable.
 * Jump records the takeoff height and an upward velocity, and Update applies gravity each frame
 * until the unit lands back at that height. Success and Failed both end control.
 */
using UnityEngine;

// 角色移动: walks while steered, jumps and falls back to where it left the ground
public class UnitMovement : BaseMovement
{
    public float speed = 3f;
    public float jumpSpeed = 8f;
    public float gravity = 20f;

    public Transform handTsf;

    private bool canControl = true;
    private bool isJumping = false;
    private float jumpVelocity;
    private float groundY;

    public bool CanControl
    {
        get { return canControl; }
        set { canControl = value; }
    }

    public void Move(float direction)
    {
        if (enabled == false || canControl == false)
        {
            return;
        }
        // Example: direction 1, speed 3 and deltaTime 0.02 move 0.06 units.
        transform.position += new Vector3(direction * speed * Time.deltaTime, 0f, 0f);
    }

    public void Jump()
    {
        if (enabled == false || canControl == false || isJumping)
        {
            return;
        }
        isJumping = true;
        // The landing height is this takeoff y, not any surface below.
        groundY = transform.position.y;
        jumpVelocity = jumpSpeed;
    }

    void Update()
    {
        if (isJumping == false)
        {
            return;
        }
        // With jumpSpeed 8 and gravity 20, the velocity reaches zero after 0.4 s at about 1.6
        // units up, and the unit lands near 0.8 s. Update does not run while the component is
        // disabled, so a jump pauses mid-air.
        jumpVelocity -= gravity * Time.deltaTime;
        Vector3 pos = transform.position + new Vector3(0f, jumpVelocity * Time.deltaTime, 0f);
        // The snap ends the jump exactly at groundY and allows the next Jump.
        if (pos.y <= groundY)
        {
            pos.y = groundY;
            isJumping = false;
        }
        transform.position = pos;
    }

    public void Success()
    {
        canControl = false;
    }

    public void Failed()
    {
        canControl = false;
    }
}
