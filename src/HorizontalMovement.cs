/*
 * Moves the object along x while Q or D is held, mirroring its scale to face that way; Q wins if
 * both are held.
 */
using UnityEngine;

public class HorizontalMovement : MonoBehaviour
{
    public float moveSpeed = 5f;

    void Update()
    {
        float horizontal = 0;

        if (Input.GetKey(KeyCode.Q))
        {
            horizontal = -1;
            FlipSprite(true);
        }
        else if (Input.GetKey(KeyCode.D))
        {
            horizontal = 1;
            FlipSprite(false);
        }

        Vector3 movement = new Vector3(horizontal, 0, 0) * moveSpeed * Time.deltaTime;
        transform.position += movement;
    }

    void FlipSprite(bool flip)
    {
        Vector3 scale = transform.localScale;
        // Using Abs keeps the magnitude, so repeated calls only set the sign.
        scale.x = flip ? -Mathf.Abs(scale.x) : Mathf.Abs(scale.x);
        transform.localScale = scale;
    }
}
