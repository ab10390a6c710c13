/*
 * Trains an ML-Agents agent to aim rays at a target. Start builds a list of candidate target
 * positions once, and each episode places the target at one of them. Each action turns three
 * continuous values into a ray direction and sets reward 1 when a 50-unit raycast hits an object
 * tagged "target". Eleven hits end the episode and leave the agent in place; more than 100 steps
 * end it and flag a position reset. Update adds random horizontal drift and clamps position every
 * frame.
 */
using System.Collections.Generic;
using UnityEngine;
using Unity.MLAgents;
using Unity.MLAgents.Sensors;
using Unity.MLAgents.Actuators;
public class player : Agent
{
    Rigidbody rBody;

    public GameObject target;


    private List<Vector3> targetPositionList = new List<Vector3>();
    public int numOfTargetPosition;

    private int step;
    private int hit_count;

    /// <summary>
    /// OnEpisodeBegin reads this: true moves the agent back to its start point, false keeps it
    /// where the last episode left it.
    /// </summary>
    private bool resetNeed;

    // Start is called before the first frame update
    void Start()
    {
        rBody = GetComponent<Rigidbody>();
        resetNeed = true;
        // Must run before the first episode, since OnEpisodeBegin indexes into this list.
        creatRandomPosition();
        Debug.Log("START");
    }
   
    public override void OnEpisodeBegin(){
        Debug.Log("EPISODE_BEGUN");
        if (resetNeed){
            rBody.velocity = Vector3.zero;
            this.transform.localPosition = new Vector3(20,10,0);
        }
        int pos = Random.Range(0, numOfTargetPosition);
        target.transform.localPosition = targetPositionList[pos];
        step = 0;
        hit_count = 0;
    }

    public override void CollectObservations(VectorSensor sensor){
        sensor.AddObservation(this.transform.localPosition);
        sensor.AddObservation(target.transform.localPosition);
    }
    public override void OnActionReceived(ActionBuffers actionBuffers){
        step += 1;
        Debug.Log("Action");
        Vector3 controlSignal = Vector3.zero;
        // With actions in -1..1, x falls in -2..0 (an action of 0 gives -1), so the ray leans
        // toward -x; y and z span -2..2.
        controlSignal.x = -(actionBuffers.ContinuousActions[0]+1);
        controlSignal.y = actionBuffers.ContinuousActions[1]*2.0f;
        controlSignal.z = actionBuffers.ContinuousActions[2]*2.0f ; 
        RaycastHit hit;
        Ray ray = new Ray(transform.position, controlSignal);
        if (Physics.Raycast(ray, out hit, 50)) {
            if (hit.collider.gameObject.tag == "target") {
                
                Debug.Log("HIT");
                hit_count += 1;
                SetReward(1);
                Debug.DrawRay(ray.origin, ray.direction * 50, Color.red, 5f);
            } else {
                Debug.DrawRay(ray.origin, ray.direction * 50, Color.blue, 1f);
            }
        }
        // This check comes first and returns, so a step that reaches both limits ends the episode
        // only once, without a reset.
        if (hit_count>10)
        {
            resetNeed = false;
            Debug.Log("KILLED");
            ClearAndEndEpisode();
            return;
        }
        if (step > 100)
        {
            resetNeed = true;
            Debug.Log("TIME OUT");
            ClearAndEndEpisode();
        }
       

    }

    private void ClearAndEndEpisode(){
        
        
        EndEpisode();
    }

    private void OnCollisionEnter(Collision collision) {
        
    }

    public override void Heuristic(in ActionBuffers actionsOut){
        var continousActionsOut = actionsOut.ContinuousActions;
        continousActionsOut[0] = Input.GetAxis("Horizontal");
        continousActionsOut[1] = Input.GetAxis("Vertical");
    }

    void creatRandomPosition()
    {
        for (int i = 0; i < numOfTargetPosition; i++) 
        {
            targetPositionList.Add(new Vector3(Random.Range(-10,-25),Random.Range(5,20), Random.Range(-7.5f,7.5f)));
        }
    }

    // Update is called once per frame
    void Update()
    {
        // drone moves
        Vector3 drift = Vector3.zero;
        drift.x = Random.Range(-1.0f,1.0f);
        drift.z = Random.Range(-1.0f,1.0f);
        float forceHere = 15f;
        rBody.AddForce(drift * forceHere);
    
        posClamp();
    }

    void posClamp()
    {
        Vector3 pos = transform.position;
        // This clamps the world position, not the local position, and leaves z free.
        pos.x = Mathf.Clamp(pos.x, 10, 25);
        pos.y = Mathf.Clamp(pos.y, 0.0f, 20);
        transform.position = pos;
    }




}
