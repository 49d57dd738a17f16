/*
 * Pans the camera without end from its current position to random map points. StartCamPatrol sets
 * isPatrolling and keeps the coroutine handle that StopCamPatrol needs to stop the movement.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Moves the camera between random points of the map while no player is in play.
/// </summary>
public class PatrollingCamera : MonoBehaviour
{
    private static PatrollingCamera instance;
    public static PatrollingCamera Instance => instance;

    [HideInInspector] public bool isPatrolling;
    private Coroutine patrolRoutine;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void StartCamPatrol()
    {
        isPatrolling = true;
        patrolRoutine = StartCoroutine(Patrol());
    }

    public void StopCamPatrol()
    {
        StopCoroutine(patrolRoutine);
        isPatrolling = false;
    }

    private IEnumerator Patrol()
    {
        while (true)
        {
            Vector3 from = transform.position;
            Vector3 to = GameManager.Instance.GetRandomPosition();
            // t grows by deltaTime/5, so each leg lasts about five seconds. The loop exits before
            // t reaches 1, so the camera can stop just short of its target, and the next leg
            // starts from there.
            for (float t = 0; t < 1; t += Time.deltaTime / 5)
            {
                transform.position = Vector3.Lerp(from, to, t);
                yield return null;
            }
        }
    }
}
