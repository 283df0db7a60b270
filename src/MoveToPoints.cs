/*
 * Walks the object through points in order, setting the animator's isWalking flag while moving and
 * pausing stopDuration seconds at each arrival. Start advances the index at once, so the first
 * target is points[1]. Arriving at index 2 turns animator layer 1 fully on; arriving at index 3
 * also starts a descent at dropSpeed until y reaches groundY.
 */
using UnityEngine;

public class MoveToPoints : MonoBehaviour
{
    public Transform[] points;        // Array of 4 destination points
    public float moveSpeed = 2f;      // Movement speed
    public float stopDuration = 1.5f; // Time to stop at each point
    public float dropSpeed = 1f;       // Speed after reaching Point 3
    public float groundY;             // Ground level to stop at

    private Animator animator;
    private int currentTargetIndex = 0;
    private bool isMoving = true;
    private bool isDropping = false;
    private float stopTimer = 0f;

    void Start()
    {
        animator = GetComponent<Animator>();
        MoveToNextPoint();
    }

    void Update()
    {
        // Moving takes precedence, so a drop pauses whenever a later point resumes walking.
        if (isMoving)
        {
            MoveToCurrentPoint();
        }
        else if (isDropping)
        {
            DropDown();
        }
    }

    void MoveToCurrentPoint()
    {
        Transform targetPoint = points[currentTargetIndex];
        float distance = Vector3.Distance(transform.position, targetPoint.position);

        if (distance > 0.1f)
        {
            transform.position = Vector3.MoveTowards(transform.position, targetPoint.position, moveSpeed * Time.deltaTime);
            animator.SetBool("isWalking", true);
        }
        else
        {
            animator.SetBool("isWalking", false);
            isMoving = false;
            stopTimer = stopDuration;

            if (currentTargetIndex == 2) // World Map reached
            {
                animator.SetLayerWeight(1, 1f);
            }
            else if (currentTargetIndex == 3) // Pirate Ship reached
            {
                isDropping = true;
            }

            // At the last point, the invoked call finds no next index and leaves isMoving false,
            // so walking ends there.
            Invoke(nameof(MoveToNextPoint), stopDuration);
        }
    }

    void MoveToNextPoint()
    {
        if (currentTargetIndex < points.Length - 1)
        {
            currentTargetIndex++;
            isMoving = true;
        }
    }

    void DropDown()
    {
        if (transform.position.y > groundY)
        {
            transform.position += Vector3.down * dropSpeed * Time.deltaTime;
        }
        else
        {
            isDropping = false;
        }
    }
}
