/*
 * Moves a grid piece by sliding it over several frames, and drops it when nothing is below. Each
 * frame, a short downward ray checks for ground. Losing ground flags the piece to fall; for the
 * Player, it also plays the falling sound and reloads the level after two seconds.
 * CheckSideAndMove consults the child Bumpers on the requested side: a free side slides one cell,
 * an ice box slides as far as a raycast allows, and a blocked side may push the blocking collider
 * first.
 */
using UnityEngine;
using System.Collections;

public class Slider : MonoBehaviour {

    public Bumper[] bumpers;
    public Rigidbody rb;
    /// <summary>
    /// True while a Slide coroutine is stepping; GameObjectsManager, DetectBox and PlayerMovement
    /// read it to wait for pieces to settle.
    /// </summary>
    public bool moving;
    
    bool makeFall = false;
    float slideSpeed = 7;
    float fallSpeed = 6;

    // Use this for initialization
    void Start () {

        makeFall = false;
        moving = false;
        rb = GetComponent<Rigidbody>();
        bumpers = GetComponentsInChildren<Bumper>();

        // The shared list must already exist, which GameObjectsManager's Awake provides.
        GameObjectsManager.sliders.Add(this);


    }

    // Update is called once per frame
    void Update () {
        Ray ray = new Ray(transform.position, -transform.up);
        RaycastHit hit;

        if (!Physics.Raycast(ray, out hit, 0.2f))
        {
            // Checking !makeFall first makes the sound and reload happen only on the first frame
            // ground is lost.
            if(!makeFall && gameObject.tag == "Player")
            {
                AudioScript.audioScript.PlayFalling();
                Invoke("ReloadLevel", 2);
            }
            makeFall = true;
        }

        // An ice box is flagged but never sinks; the flag still makes it refuse later moves.
        if (makeFall && gameObject.tag != "IceBox")
        {
            // Pieces sink at 6 units per second to y = -10; the Player then stays there until the
            // reload.
            if (transform.position.y > -10)
            {
                transform.position += Vector3.down * Time.deltaTime * fallSpeed;
            }
            else
            {
                // dont destroy player, death takes care of that
                if (gameObject.tag != "Player")
                {
                    Destroy(this.gameObject);
                }
            }
        }
    }

    void ReloadLevel()
    {
        GameState.ReloadLevel();
    }

    public bool CheckSideAndMove(Bumper.Side side, bool allowChain = true)
    {
        if (makeFall)
            return false;

        bool hasMoved = false;

        foreach (Bumper bumper in bumpers)
        {
            if (bumper.side == side)
            {
                if (!bumper.wasHit)
                {
                    // check if ice box
                    if(gameObject.tag == "IceBox")
                    {
                        // Ice slides stop at the first collider ahead; a distance within 0.05
                        // below a whole cell is rounded up to absorb float error.
                        float minInTheWayDistance = 0.95f;
                        
                        Vector3 dir = Vector3.zero;
                        switch (side)
                        {
                            case Bumper.Side.up:
                                dir = Vector3.forward;
                                break;
                            case Bumper.Side.right:
                                dir = Vector3.right;
                                break;
                            case Bumper.Side.down:
                                dir = Vector3.back;
                                break;
                            case Bumper.Side.left:
                                dir = Vector3.left;
                                break;
                        }

                        RaycastHit hit;

                        // The ray starts half a cell out from the centre and has no length limit;
                        // when nothing is hit, the ice box does not move.
                        if (Physics.Raycast(transform.position + dir * 0.5f, dir, out hit))
                        {
                            // if the hit is just past minInTheWayDistance but under 1, move one space
                            if(hit.distance > minInTheWayDistance && hit.distance < 1)
                            {
                                StartCoroutine(Slide(side, 1));
                            }
                            // if the fraction of the hit distance is above minInTheWayDistance, round up
                            else if(hit.distance - (int)hit.distance > minInTheWayDistance)
                            {
                                // For example, a hit at 2.97 has fraction 0.97, so it rounds up to
                                // 3 cells. A hit at 2.4 slides 2 cells. A hit at 0.97 took the
                                // first branch and slides 1 cell.
                                StartCoroutine(Slide(side, Mathf.CeilToInt(hit.distance)));
                            }
                            // otherwise drop the fraction
                            else
                                StartCoroutine(Slide(side, (int)hit.distance));

                            // Below 0.95 the slide is started with 0 cells, which ends at once
                            // without moving, so no move is reported.
                            if(hit.distance >= minInTheWayDistance)
                            {
                                hasMoved = true;
                            }
                        }
                    }
                    else
                    {
                        StartCoroutine(Slide(side));
                        hasMoved = true;
                    }
                }
                else
                {
                    // A blocked side moves only when chaining is allowed and the bumper reports
                    // that its collider was moved; the piece then slides one cell.
                    if (allowChain && bumper.TryMovingCollider(side))
                    {
                        StartCoroutine(Slide(side));
                        hasMoved = true;
                    }
                        
                }   
            }
        }

        return hasMoved;
    }

    IEnumerator Slide(Bumper.Side side, int numSpaces = 1)
    {
        // A slide requested mid-slide is ignored. moving is set on the coroutine's first step,
        // before StartCoroutine returns, so a second call in the same frame stops here too.
        if (moving)
            yield break;

        Vector3 startPosition = transform.position;

        switch(side)
        {
            case Bumper.Side.up:
                // Each frame advances 7 units per second and clamps the final step to exactly
                // numSpaces from the start. At 60 fps, for example, each step is about 0.117, so
                // one cell takes 9 frames.
                while (transform.position.z < startPosition.z + numSpaces)
                {
                    moving = true;
                    Vector3 newPosition = transform.position + Vector3.forward * Time.deltaTime * slideSpeed;

                    if(newPosition.z < startPosition.z + numSpaces)
                    {
                        transform.position = newPosition;
                    }
                    else
                    {
                        transform.position = startPosition + Vector3.forward * numSpaces;
                    }

                    yield return null;
                }
                // moving is cleared only after the loop, so observers see the piece as moving
                // through its final frame.
                moving = false;

                break;
            // The right, down and left cases mirror this on x and z, with the comparisons reversed
            // for negative directions.
            case Bumper.Side.right:
                while (transform.position.x < startPosition.x + numSpaces)
                {
                    moving = true;
                    Vector3 newPosition = transform.position + Vector3.right * Time.deltaTime * slideSpeed;

                    if (newPosition.x < startPosition.x + numSpaces)
                    {
                        transform.position = newPosition;
                    }
                    else
                    {
                        transform.position = startPosition + Vector3.right * numSpaces;
                    }

                    yield return null;
                }
                moving = false;
                break;

            case Bumper.Side.down:
                while (transform.position.z > startPosition.z - numSpaces)
                {
                    moving = true;
                    Vector3 newPosition = transform.position + Vector3.back * Time.deltaTime * slideSpeed;

                    if (newPosition.z > startPosition.z - numSpaces)
                    {
                        transform.position = newPosition;
                    }
                    else
                    {
                        transform.position = startPosition + Vector3.back * numSpaces;
                    }

                    yield return null;
                }
                moving = false;
                break;
            case Bumper.Side.left:
                while (transform.position.x > startPosition.x - numSpaces)
                {
                    moving = true;
                    Vector3 newPosition = transform.position + Vector3.left * Time.deltaTime * slideSpeed;

                    if (newPosition.x > startPosition.x - numSpaces)
                    {
                        transform.position = newPosition;
                    }
                    else
                    {
                        transform.position = startPosition + Vector3.left * numSpaces;
                    }

                    yield return null;
                }
                moving = false;
                break;
        }

    }
}
