/*
 * Wanders a NavMesh agent between random nearby points, or chases a followed object when one is
 * assigned. Each frame Update either retargets toward the followed object or, once the agent is
 * within 1 unit of its goal, has MoveAnimal draw a new point offset from the current position.
 * Targets closer than 5 units on both axes are dropped, and while the agent stays within 1 unit of
 * its goal Update draws again on the next frame.
 */
using System;
using UnityEngine;
using UnityEngine.AI;

public class AnimalAI : MonoBehaviour
{
    private bool needNewPosition = true;
    private bool isWalking = true;
    public GameObject followObject;
    private Animator animator;
    private bool grounded = true;
    /// <summary>
    /// Bounds of the random offset added to the current X position, not world coordinates; Z uses
    /// minZPos and maxZPos the same way.
    /// </summary>
    public float minXPos;
    public float maxXPos;
    public float minZPos;
    public float maxZPos;
    private Vector3 currentDestination;
    private Vector3 destination;
    private NavMeshAgent agent;
    private NavMeshHit hit;
    
    void Start()
    {
        animator = GetComponentInChildren<Animator>();
        agent = GetComponent<NavMeshAgent>();
        MoveAnimal();
        // Snaps the stored destination to the nearest NavMesh point within 1 unit; the field keeps
        // its raw value when no point is found.
        if (NavMesh.SamplePosition(destination, out hit, 1.0f, NavMesh.AllAreas)){
            destination = hit.position;
        }
    }

    private void MoveAnimal()
    {
        var newXPos = transform.position.x + UnityEngine.Random.Range(minXPos, maxXPos);
        var newZPos = transform.position.z + UnityEngine.Random.Range(minZPos, maxZPos);
        destination = new Vector3(newXPos, 0, newZPos);

        // A target within 5 units on both X and Z, in either direction, leaves the animal idle for
        // this pick.
        if (Mathf.Abs(destination.x - transform.position.x) < 5 &&
            Mathf.Abs(destination.z - transform.position.z) < 5)
        {
            isWalking = false;
            return;
        }
        
        if (Vector3.Distance(destination, transform.position) > 1)
        {
            agent.destination = destination;
            isWalking = true;
            needNewPosition = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (followObject)
        {
            FollowAnObject();
        }
        else if (agent.remainingDistance < 1)
        {
            MoveAnimal();
            if (NavMesh.SamplePosition(destination, out hit, 1.0f, NavMesh.AllAreas)){
                destination = hit.position;
            }
        }
    }

    private void FollowAnObject()
    {
        destination = new Vector3(followObject.transform.position.x, 0, followObject.transform.position.z);
        if (Vector3.Distance(destination, transform.position) > 1)
        {
            agent.destination = destination;
        }
    }
}
